namespace TorsaLin.Rfid
{
    /// <summary>
    /// Marks the platform's RFR900 reader, fetched from DependencyService by RfidReaderFactory.
    /// </summary>
    public interface IRFR900 : IRfidReader
    {
    }
}
