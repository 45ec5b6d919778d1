/*
 * Settable record for one price rule. It ties a product and optional batch to an optional quantity
 * band, up to four price levels and an optional start and stop date. It also holds an optional
 * price group, country, currency and VAT group ID, plus a soft-delete flag and created and
 * modified stamps.
 */
using System;

namespace SolviTo.DataService.Models
{
    public class PriceMatrix
    {
        public int ID { get; set; }
        public Boolean Deleted { get; set; }
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
        public string Name { get; set; }
        public Int32? PriceGroupID { get; set; }
        public string ProductID { get; set; }
        public string Batch { get; set; }
        /// <summary>
        /// MinQty and MaxQty are separate nullables, so either end of the quantity band can be left
        /// open by staying null.
        /// </summary>
        public Double? MinQty { get; set; }
        public Double? MaxQty { get; set; }
        public Double? Price { get; set; }
        public Double? Price2 { get; set; }
        public Double? Price3 { get; set; }
        public Double? Price4 { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? StopDate { get; set; }
        public Int32? CountryID { get; set; }
        public string Currency { get; set; }
        public string VatGroupID { get; set; }
    }
}
