/*
 * Record of one IoT reading: byte channel and type, a timestamp, a device ID, optional stock and
 * terminal IDs, and an optional numeric value.
 */
using System;

namespace SolviTo.DataService.Models
{
    public class IotLog
    {
        public byte Channel { get; set; }
        public DateTime Date { get; set; }
        public String DeviceID { get; set; }
        public Int32? StockID { get; set; }
        public Int32? TerminalID { get; set; }
        public byte Type { get; set; }
        public Double? Value { get; set; }
    }
}
