/*
 * Picking order holding customer, delivery, routing and contact data, its lines and its packages.
 */
using System;
using System.Collections.Generic;

namespace SolviTo.Business.Models
{
	public class PickingOrder : OrderIdentification
	{
		#region Constructors

		/// <summary>
		/// The object starts as Sale at Level1, not as Picking. ChangeOrderType allows Sale to
		/// Picking, so the type can be switched after creation; Level1 stays fixed.
		/// </summary>
		public PickingOrder() : base(OrderType.Sale, OrderLevel.Level1)
		{
		}

		#endregion

		#region Properties

		public DateTime? OrderDate { get; set; }
		public DateTime? DeliveryDate { get; set; }
		public OrderGroup OrderGroup { get; set; }
		public OrderGroup OrderGroup2 { get; set; }
		public OrderDeliveryType OrderDeliveryType { get; set; }
		public District District { get; set; }
		public int? CustomerNumber { get; set; }
		public string CustomerName { get; set; }
		public string CustomerGln { get; set; }
		public Address DeliveryAddress { get; set; }
		public string DeliveryReference { get; set; }
		public string Reference { get; set; }
		public int? LayoutNumber { get; set; }
		public string RouteNumber { get; set; }
		public int? RoutePosition { get; set; }
		public string Info1 { get; set; }
		public string Info2 { get; set; }
		public string Info3 { get; set; }
		public string Contact { get; set; }
		public string Phone { get; set; }
		public string Email { get; set; }
		public int? LockTerminalID { get; set; }
		public byte? Priority { get; set; }
		public string ExternalOrderID { get; set; }
		/// <summary>
		/// Neither Lines nor Packages has an initializer, so both are null until assigned; code
		/// that reads them must check for null.
		/// </summary>
		public IEnumerable<OrderLine> Lines { get; set; }
		public IList<Package> Packages { get; set; }

		#endregion
	}
}
