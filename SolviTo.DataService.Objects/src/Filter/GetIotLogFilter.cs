/*
 * Optional criteria for reading IoT log entries: a From/To time span plus terminal, stock, device,
 * type and channel values, each of which can be left null.
 */
using System;

namespace SolviTo.DataService.Filter
{
    public class GetIotLogFilter
    {
        public DateTime? From { get; set; }

        public DateTime? To { get; set; }

        public int? TerminalID { get; set; }

        public int? StockID { get; set; }

        public string DeviceID { get; set; }

        public byte? Type { get; set; }

        public byte? Channel { get; set; }
    }
}
