/*
 * Purchase receive order holding supplier, dates, references, info texts, terminal lock, lines and
 * district.
 */
using System;
using System.Collections.Generic;

namespace SolviTo.Business.Models
{
	public class ReceiveOrder : OrderIdentification
	{
		#region Constructors

		/// <summary>
		/// Fixed at Purchase and Level1. ChangeOrderType has no transition from Purchase, so this
		/// type cannot be changed; Lines starts as null.
		/// </summary>
		public ReceiveOrder() : base(OrderType.Purchase, OrderLevel.Level1)
		{
		}

		#endregion

		#region Properties

		public DateTime? OrderDate { get; set; }
		public DateTime? DeliveryDate { get; set; }
		public int? SupplierNumber { get; set; }
		public string SupplierName { get; set; }
		public string ExternalOrderID { get; set; }
		public string Ginc { get; set; }
		public string Info1 { get; set; }
		public string Info2 { get; set; }
		public string Info3 { get; set; }
		public int? LockTerminalID { get; set; }
		public string Reference { get; set; }
		public IEnumerable<OrderLine> Lines { get; set; }
		public District District { get; set; }

		#endregion
	}
}
