namespace SeltaTro
{
    /// <summary>
    /// How GraphicsExtension.Draw3DText draws a string. Shadow adds a copy offset by the depth in
    /// the shadow colour; Raised and Recessed add highlight and shadow copies at plus and minus the
    /// depth. The other styles draw the plain text.
    /// </summary>
    public enum TextStyle
    {
        Flat,
        Shadow,
        Raised,
        Recessed,
        Bold,
        Umbra,
        Gradient,
        Windows,
        Normal,
        ThinnedCharacter
    }
}
