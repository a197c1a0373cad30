namespace SeltaTro
{
    /// <summary>
    /// Which settings menu shows an admin panel or item: the one the user password opens, the one
    /// the tech password opens, or both. Both comes first, so a panel that sets no group shows in
    /// either menu.
    /// </summary>
    public enum AdminGroup
    {
        Both,
        User,
        Technician
    }
}
