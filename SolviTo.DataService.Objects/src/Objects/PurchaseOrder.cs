/*
 * OrderWithInfo extended with a supplier, signature bytes and an optional estimated delivery date.
 */
using System;

namespace SolviTo.DataService.Objects
{
    public class PurchaseOrder : OrderWithInfo
    {
        public Supplier Supplier { get; set; }
        public byte[] Signature { get; set; }
        public DateTime? EstimatedDeliveryDate { get; set; }
    }
}
