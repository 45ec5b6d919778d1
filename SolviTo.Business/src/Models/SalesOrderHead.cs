/*
 * Header data of a sales order: dates, operator, customer, delivery, contact, grouping, routing,
 * info texts, signature, project numbers and receipt.
 */
using System;

namespace SolviTo.Business.Models
{
	public class SalesOrderHead : OrderIdentification
	{
		#region Constructors

		/// <summary>
		/// Starts as Sale at Level0. ChangeOrderType can switch it to Picking, and SalesOrder
		/// inherits this constructor and adds the lines.
		/// </summary>
		public SalesOrderHead() : base(OrderType.Sale, OrderLevel.Level0)
		{
		}

		#endregion
		
		#region Properties

		#region Head Part

		public DateTime? OrderDate { get; set; }
		public DateTime? DeliveryDate { get; set; }
		public Operator Operator { get; set; }
		public string Reference { get; set; }
		public OrderGroup OrderGroup { get; set; }
		public OrderGroup OrderGroup2 { get; set; }
		public Stock Stock { get; set; }
		/// <summary>
		/// The customer is a plain Actor, while the contact is a Contact that also has email and
		/// phone.
		/// </summary>
		public Actor Customer { get; set; }
		public Address DeliveryAddress { get; set; }
		public string DeliveryReference { get; set; }
		public Contact Contact { get; set; }
		public District District { get; set; }
		public Department Department { get; set; }
		public OrderDeliveryType OrderDeliveryType { get; set; }
		public string RouteNo { get; set; }
		public string Info1 { get; set; }
		public string Info2 { get; set; }
		public string Info3 { get; set; }
		public string Info4 { get; set; }
		public string Info5 { get; set; }
		/// <summary>
		/// The signature is kept as raw bytes and may be null.
		/// </summary>
		public byte[] Signature { get; set; }
		public string ProjectNumber { get; set; }
		public string ProjectGroupNumber { get; set; }
		public string ReceiptNo { get; set; }
		public Guid? RowID { get; set; }
		#endregion

		#endregion Properties
	}
}
