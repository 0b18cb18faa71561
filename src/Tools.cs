/*
 * Static helpers that read a number from a TextBox, map a position to a colour along a red-to-red
 * hue ramp, format a Color as a hex string and convert between Color and HSV. ToHSV yields hue in
 * degrees with saturation and value in 0..1, which is the scale ToColor reads back.
 */
using System;
using System.Windows.Media;

namespace PelveRo
{
    public static class Tools
    {
        public static double GetDoubleValue(System.Windows.Controls.TextBox box)
        {
            double value;
            // Null or empty text returns 0 without parsing; text that fails to parse in the
            // current culture also returns 0.
            if (string.IsNullOrEmpty(box.Text))
                return 0;

            if (double.TryParse(box.Text, out value))
                return value;
            else
                return 0;
        }

        public static Color GetColorFromPosition(double position)
        {
            // Positions 0..255 scale to 0..1530, six 255-wide segments. For example, 100 becomes
            // 600, giving 90 within segment 2 and the colour (0,255,90).
            position *= 6;

            byte inPos = (byte)(position % 255);
            byte inNeg = (byte)(255 - inPos);
            switch ((int)(position / 255))
            {
                case 0:
                    return Color.FromArgb(255, 255, inPos, 0);
                case 1:
                    return Color.FromArgb(255, inNeg, 255, 0);
                case 2:
                    return Color.FromArgb(255, 0, 255, inPos);
                case 3:
                    return Color.FromArgb(255, 0, inNeg, 255);
                case 4:
                    return Color.FromArgb(255, inPos, 0, 255);
                case 5:
                    return Color.FromArgb(255, 255, 0, inNeg);
                case 6:
                    // Only reached at position 255 (1530 / 255 = 6 with remainder 0), so the ramp
                    // ends on pure red like it starts; larger positions fall to black.
                    return Color.FromArgb(255, 255, inPos, 0);
                default:
                    return Colors.Black;
            }
        }

        public static string GetHexadecimalValue(this Color c)
        {
            // Alpha is dropped, so (255,128,0) formats as "#FF8000" whatever its opacity.
            return String.Format("#{0}{1}{2}", 
                c.R.ToString("X2"), 
                c.G.ToString("X2"), 
                c.B.ToString("X2"));
        }

        public static Color ToColor(this HSV hsv)
        {
            double hue = hsv.Hue / 360f;

            if (hsv.Saturation > 0)
            {
                // Any hue of 360 or more resets to red rather than wrapping.
                if (hue >= 1)
                    hue = 0.0;
                // The integer part picks one of six 60-degree sectors and the fraction drives the
                // rising or falling channel. For example, hue 90 at full saturation and value
                // gives sector 1, fraction 0.5, fall 128, so (128,255,0).
                hue = 6 * hue;
                int hueIndex = (int)Math.Floor(hue);
                byte lowValue = (byte)Math.Round(255f * hsv.Value * (1 - hsv.Saturation));
                byte midFallValue = (byte)Math.Round(255f * hsv.Value * (1 - hsv.Saturation * (hue - hueIndex)));
                byte midRiseValue = (byte)Math.Round(255f * hsv.Value * (1 - hsv.Saturation * (1 - (hue - hueIndex))));
                byte highValue = (byte)Math.Round(255f * hsv.Value);

                switch (hueIndex)
                {
                    case 0:
                        return Color.FromArgb(255, highValue, midRiseValue, lowValue);
                    case 1:
                        return Color.FromArgb(255, midFallValue, highValue, lowValue);
                    case 2:
                        return Color.FromArgb(255, lowValue, highValue, midRiseValue);
                    case 3:
                        return Color.FromArgb(255, lowValue, midFallValue, highValue);
                    case 4:
                        return Color.FromArgb(255, midRiseValue, lowValue, highValue);
                    case 5:
                        return Color.FromArgb(255, highValue, lowValue, midFallValue);
                    default:
                        // A negative hue gives a negative sector and ends here as transparent
                        // black.
                        return Color.FromArgb(0, 0, 0, 0);
                }
            }
            // Saturation of zero or less yields a gray from Value, truncated rather than rounded.
            byte byteV = (byte)(hsv.Value * 255);
            return Color.FromArgb(255, byteV, byteV, byteV);
        }

        public static HSV ToHSV(this Color c)
        {
            double red   = c.R / 255.0;
            double green = c.G / 255.0;
            double blue  = c.B / 255.0;

            double max = Math.Max(red, Math.Max(green, blue));
            double min = Math.Min(red, Math.Min(green, blue));

            double hue = 0.0;
            if ((max == red) && (green >= blue))
            {
                hue = 60.0 * (green - blue) / (max - min);

            }
            else if ((max == red) && (green < blue))
            {
                hue = 60.0 * (green - blue) / (max - min) + 360;
            }
            else if (max == green)
            {
                hue = 60.0 * (blue - red) / (max - min) + 120;
            }
            else if (max == blue)
            {
                hue = 60.0 * (red - green) / (max - min) + 240;
            }
            // A gray, where max equals min, divides 0 by 0 in the first branch and is set to hue 0
            // here.
            if (double.IsNaN(hue))
                hue = 0.0;

            double saturation = 0.0;
            // Black keeps saturation 0, avoiding a division by zero.
            if (max != 0)
                saturation = 1.0 - min / max;

            return new HSV(hue, saturation, max);
        }
    }
}
