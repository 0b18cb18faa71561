namespace PelveRo
{
    /// <summary>
    /// A colour as hue in degrees (0 to 360), saturation and value (each 0 to 1).
    /// </summary>
    public struct HSV
    {
        public double Hue;
        public double Saturation;
        public double Value;

        public HSV(double hue, double saturation, double value)
        {
            Hue = hue;
            Saturation = saturation;
            Value = value;
        }

        /// <summary>
        /// True when all three parts are exactly equal.
        /// </summary>
        public static bool operator ==(HSV a, HSV b)
        {
            return a.Hue == b.Hue && a.Saturation == b.Saturation && a.Value == b.Value;
        }

        public static bool operator !=(HSV a, HSV b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is HSV && this == (HSV)obj;
        }

        public override int GetHashCode()
        {
            return Hue.GetHashCode() ^ Saturation.GetHashCode() ^ Value.GetHashCode();
        }
    }
}
