/*
 * OrderWithInfo extended with a customer, delivery and invoice addresses, a contact, district and
 * department. It also holds a delivery type, packages, a route number, signature bytes and an
 * estimated delivery date.
 */
using System;
using System.Collections.Generic;

namespace SolviTo.DataService.Objects
{
    public class SalesOrder : OrderWithInfo
    {
        public Customer Customer { get; set; }
        public Address DeliveryAddress { get; set; }
        public string DeliveryReference { get; set; }
        public Address InvoiceAddress { get; set; }
        public Contact Contact { get; set; }
        public District District { get; set; }
        public Department Department { get; set; }
        public OrderDeliveryType OrderDeliveryType { get; set; }
        /// <summary>
        /// Unlike Lines, no constructor creates this list, so it stays null until assigned.
        /// </summary>
        public List<Package> Packages { get; set; }
        public string RouteNo { get; set; }
        public byte[] Signature { get; set; }
        public DateTime? EstimatedDeliveryDate { get; set; }
    }
}
