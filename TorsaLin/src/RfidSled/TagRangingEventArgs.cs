/*
 * Immutable pair of a tag's EPC string and its RSSI reading.
 */
namespace TorsaLin.RfidSled
{
    public class TagRangingEventArgs
    {
        public string Epc { get; }
        public float Rssi { get; }

        public TagRangingEventArgs(string epc, float rssi)
        {
            Epc = epc;
            Rssi = rssi;
        }
    }
}
