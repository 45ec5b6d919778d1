/*
 * Settable record for one asset: ID, name, soft-delete flag and created and modified stamps. It
 * also holds an optional supplier number, standard stock location and ID, serial, purchase date,
 * product ID and external asset ID.
 */
using System;

namespace SolviTo.DataService.Models
{
    public class Asset
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public Boolean Deleted { get; set; }
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
        public Int32? SupplierNumber { get; set; }
        public string StandardStockLococation { get; set; }
        public Int32? StandardStockID { get; set; }
        public string Serial { get; set; }
        public DateTime? PurchaseDate { get; set; }
        public string ProductID { get; set; }
        public string ExternalAssetID { get; set; }
    }
}
