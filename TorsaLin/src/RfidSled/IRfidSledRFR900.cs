namespace TorsaLin.RfidSled
{
    /// <summary>
    /// Marks the platform's RFR900 sled, fetched from DependencyService by RfidSledFactory.
    /// </summary>
    public interface IRfidSledRFR900 : IRfidSled
    {
    }
}
