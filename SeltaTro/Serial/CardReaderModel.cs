namespace SeltaTro.Serial
{
    /// <summary>
    /// Card reader models: Chinese sends the card number in decimal, HID sends 14 hex digits.
    /// </summary>
    public enum CardReaderModel
    {
        Chinese, HID
    }
}
