/*
 * Immutable payload for one tag sighting: its EPC as a string and its RSSI.
 */
namespace TorsaLin.Rfid
{
    public class TagReportedEventArgs
    {
        public string Epc { get; }
        public float Rssi { get; }
        public TagReportedEventArgs(string epc, float rssi)
        {
            Epc = epc;
            Rssi = rssi;
        }
    }
}
