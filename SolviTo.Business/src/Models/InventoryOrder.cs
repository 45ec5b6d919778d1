/*
 * Inventory order with header data, customer and delivery details, routing and free-text fields,
 * and its lines.
 */
using System;
using System.Collections.Generic;

namespace SolviTo.Business.Models
{
	public class InventoryOrder : OrderIdentification
	{
		#region Constructors

		/// <summary>
		/// Type and level are fixed at Inventory and Level0 here. Level has no setter, and
		/// ChangeOrderType throws for every change away from Inventory, so both stay fixed for the
		/// life of the object.
		/// </summary>
		public InventoryOrder() : base(OrderType.Inventory, OrderLevel.Level0)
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
		/// Lines has no initializer, so it is null until it is assigned.
		/// </summary>
		public IEnumerable<OrderLine> Lines { get; set; }

		#endregion
	}
}
