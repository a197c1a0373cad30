namespace SeltaTro
{
    /// <summary>
    /// What an EditBox accepts from the keys: Integer takes digits and a leading minus, Double also
    /// one point; the other types take any character.
    /// </summary>
    public enum EditValueType
    {
        String,
        Integer,
        Double,
        Float,
        Decimal
    }
}
