/*
 * Settable record for one alert: numeric icon, priority and type codes, a full and a short
 * message, a stock name with an optional stock ID, and a time.
 */
using System;

namespace SolviTo.DataService.Models
{
    public class Alert
    {
        public Int32 AlertIcon { get; set; }
        public Int32 AlertPriority { get; set; }
        public Int32 AlertType { get; set; }
        public int ID { get; set; }
        public String Message { get; set; }
        public String ShortMessage { get; set; }
        public String Stock { get; set; }
        public Int32? StockID { get; set; }
        public DateTime Time { get; set; }

        /// <summary>
        /// Leaves every property at its default, so Time is DateTime.MinValue until it is assigned.
        /// </summary>
        public Alert()
        {
        }
    }
}
