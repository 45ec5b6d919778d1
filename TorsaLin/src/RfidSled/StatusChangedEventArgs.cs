/*
 * Mutable holder for a sled status with its headline text and detail text; it does not derive from
 * EventArgs.
 */
namespace TorsaLin.RfidSled
{
    public class StatusChangedEventArgs
    {
        public StatusChangedEventArgs(RfidSledStatus status, string text, string detail)
        {
            Status = status;
            StatusText = text;
            StatusDetail = detail;
        }

        public RfidSledStatus Status { get; set; }
        public string StatusText { get; set; }
        public string StatusDetail { get; set; }
    }
}
