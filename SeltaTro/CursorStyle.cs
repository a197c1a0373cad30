namespace SeltaTro
{
    /// <summary>
    /// The blinking cursor of an EditBox: a vertical bar, an underline, a square, or none.
    /// </summary>
    public enum CursorStyle
    {
        None,
        Vertical,
        Horizontal,
        Cube,
        Caret,
        Normal
    }
}
