namespace SeltaTro.Data
{
    /// <summary>
    /// One column of a Transport.
    /// </summary>
    [Exportable(false, "")]
    public class TransportColumn
    {
    }
}
