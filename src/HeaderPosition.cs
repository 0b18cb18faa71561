namespace PelveRo
{
    /// <summary>
    /// Header position.
    /// </summary>
    public enum HeaderPosition
    {
        /// <summary>
        /// Value zero, so an unset HeaderPosition defaults to Top.
        /// </summary>
        Top,
        Left,
        Right,
        Bottom
    }
}
