namespace SeltaTro
{
    /// <summary>
    /// The keyboard an EditBox offers on its button: Alpha opens the text keyboard, any other value
    /// but None the numeric one; None draws no button.
    /// </summary>
    public enum KeypoardType
    {
        None,
        Alpha,
        Numeric
    }
}
