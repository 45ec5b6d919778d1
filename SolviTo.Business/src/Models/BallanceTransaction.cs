/*
 * Stock transaction record that pairs an order type with a transaction type and holds stock,
 * location, product and tracking fields.
 */
using System;

namespace SolviTo.Business.Models
{
	public class BallanceTransaction
	{
		#region Properties

		public OrderType OrderType { get; set; }
		public TransactionType TransType { get; set; }
		public OrderLineLevel? OrdLnLv { get; set; }
		/// <summary>
		/// Strings default to empty and numbers to zero, so unset fields are never null here; only
		/// OrdLnLv, Pcs and NWgt can be null.
		/// </summary>
		public int StockID { get; set; } = 0;
		public string StockLocation { get; set; } = string.Empty;
		public string ProductID { get; set; } = string.Empty;
		public string Serial { get; set; } = string.Empty;
		public string Batch { get; set; } = string.Empty;
		public double Quantity { get; set; } = 0;
		public int? Pcs { get; set; }
		public double? NWgt { get; set; }
		/// <summary>
		/// Zero ticks is the same as DateTime.MinValue and stands in for "no date", because this
		/// property is not nullable.
		/// </summary>
		public DateTime DurabilityDate { get; set; } = new DateTime(0);
		public string PalletNo { get; set; } = string.Empty;
		public string Grai { get; set; } = string.Empty;
		public string CarcaseID { get; set; } = string.Empty;
		public string CarcaseNo { get; set; } = string.Empty;
		public string Sscc { get; set; } = string.Empty;

		#endregion

		/// <summary>
		/// Shows only the two type fields and leaves out stock and product data.
		/// </summary>
		public override string ToString()
		{
			return $"[ OrderType={this.OrderType}, TransType={this.TransType} ]";
		}
	}
}
