/*
 * One order line: product, units, ordered and delivered amounts, price, stock placement, tracking
 * flags and the transactions recorded against it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace SolviTo.Business.Models
{
	[DebuggerDisplay("LineNo={LineNo}, Status={Status}, Product={Product.ID}, Quantity={Quantity}, DeliveredQuantity={DeliveredQuantity}")]
	public class OrderLine
	{
		public int LineNo { get; set; }
		public OrderLineStatus Status { get; set; }
		public Product Product { get; set; }
		public Unit Unit { get; set; }
		public Unit XUnit { get; set; }
		public Unit BaseUnit { get; set; }
		/// <summary>
		/// Amounts are nullable doubles. Ordered and delivered values exist both plain and in the X
		/// variant, and each may be null when not set.
		/// </summary>
		public double? Quantity { get; set; }
		public double? XQuantity { get; set; }
		public double? DeliveredQuantity { get; set; }
		public double? DeliveredXQuantity { get; set; }
		public string Gtin { get; set; }
		public double? GrossWeightPieces { get; set; }
		public double? Price1 { get; set; }
		public double? DiscountPercentage { get; set; }
		public OrderLineOption OrderLineOption { get; set; }
		public Stock Stock { get; set; }
		public string Location { get; set; }
		public string Info1 { get; set; }
		public string Info2 { get; set; }
		public string Info3 { get; set; }
		public string CheckDigit { get; set; }
		public double? DeliveredNetWeight { get; set; }
		public int? DeliveredBoxPieces { get; set; }
		public int? DeliveredPieces { get; set; }
		/// <summary>
		/// ParentLineNo can point at another line's LineNo, which lets lines nest; together with
		/// OrderLineLevel it gives the position of this line in that nesting.
		/// </summary>
		public int? ParentLineNo { get; set; }
		/// <summary>
		/// Stored as a raw byte here, not as the OrderLineLevel enum type used in
		/// BallanceTransaction.
		/// </summary>
		public byte OrderLineLevel { get; set; }
		public int? LayoutNumber { get; set; }
		public bool TrackSerial { get; set; }
		public bool TrackBatch { get; set; }
		public VatGroup VatGroup { get; set; }
		public Guid? RowID { get; set; }
		/// <summary>
		/// Starts as an empty list, so code can add transactions without a null check unless the
		/// list is replaced with null.
		/// </summary>
		public IList<Transaction> Transactions { get; set; } = new List<Transaction>();
	}
}
