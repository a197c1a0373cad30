namespace SeltaTro
{
    /// <summary>
    /// Where GraphicsExtension.DrawPNGImage places an image in its rectangle.
    /// </summary>
    public enum ImageAlignmant
    {
        Center,
        Top,
        Bottom,
        Left,
        Right
    }
}
