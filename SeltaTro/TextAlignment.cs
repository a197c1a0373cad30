namespace SeltaTro
{
    /// <summary>
    /// Where GraphicsExtension.Draw3DText places a string in its rectangle.
    /// </summary>
    public enum TextAlignment
    {
        Center,
        CenterLeft,
        CenterRight,
        TopLeft,
        TopCenter,
        TopRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }
}
