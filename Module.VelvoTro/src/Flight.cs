/*
 * Maps one row of the Flight table, keyed by the string ID, with the delay and report fields
 * stored as columns. Properties marked Ignore are not stored: they are filled at run time or
 * computed for display.
 */
using TorsaLin.Data.Objects;
using SQLite;

namespace Module.VelvoTro
{
    [Table("Flight")]
    public class Flight
    {
        [PrimaryKey]
        public string ID { get; set; }
        public string Delay1 { get; set; }
        public string Delay2 { get; set; }
        public string DelayReasonID { get; set; }
        public string Products { get; set; }
        public string ReportName { get; set; }
        public int ReportLocalId { get; set; }
        public int ReportRemoteId { get; set; }

        /// <summary>
        /// Database.GetFlights fills this from DelayReasonID.
        /// </summary>
        [Ignore]
        public TransactionOption DelayReason { get; set; }
        [Ignore]
        public string Header { get { return $"{ID} - {DelayReason?.Name}"; } }
        [Ignore]
        public string Details { get { return $"{Delay1} / {Delay2}"; } }
        /// <summary>
        /// When true, FlightCell paints the row red.
        /// </summary>
        [Ignore]
        public bool Error { get; set; }

        public override string ToString()
        {
            return $"{ID}, {Delay1}, {Delay2}, {DelayReason?.Name}, {Products}";
        }

        public class ProductPrice
        {
            public string ID { get; set; }
            public double? Price { get; set; }
        }
    }
}
