/*
 * Price matrix row for a price group and a product, optionally narrowed by batch. It holds up to
 * four nullable prices, optional minimum and maximum quantities, and an optional start and stop
 * date.
 */
using System;
using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("PriceMatrix")]
    public class PriceMatrix
    {
        [PrimaryKey]
        public string ID { get; set; }
        public string Name { get; set; }
        public string PriceGroupID { get; set; }
        public string ProductID { get; set; }
        public string Batch { get; set; }
        public double? MinQty { get; set; }
        public double? MaxQty { get; set; }
        public double? Price1 { get; set; }
        public double? Price2 { get; set; }
        public double? Price3 { get; set; }
        public double? Price4 { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? StopDate { get; set; }
    }
}
