/*
 * Relocation order holding dates, reference, info texts, terminal lock, external ID and lines.
 */
using System;
using System.Collections.Generic;

namespace SolviTo.Business.Models
{
	public class RelocationOrder : OrderIdentification
	{
		#region Constructors

		/// <summary>
		/// Fixed at Relocation and Level1. ChangeOrderType throws for Relocation, and Lines is null
		/// until assigned.
		/// </summary>
		public RelocationOrder() : base(OrderType.Relocation, OrderLevel.Level1)
		{
		}

		#endregion
		
		#region Properties

		public DateTime? OrderDate { get; set; }
		public string Reference { get; set; }
		public string Info1 { get; set; }
		public string Info2 { get; set; }
		public string Info3 { get; set; }
		public int? LockTerminalID { get; set; }
		public IEnumerable<OrderLine> Lines { get; set; }
		public DateTime? DeliveryDate { get; set; }
		public string ExternalOrderID { get; set; }

		#endregion
	}
}
