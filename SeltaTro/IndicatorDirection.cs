namespace SeltaTro
{
    /// <summary>
    /// The way an Indicator's arrow points.
    /// </summary>
    public enum IndicatorDirection
    {
        Left,
        Right,
        Up,
        Down
    }
}
