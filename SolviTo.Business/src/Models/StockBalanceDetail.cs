/*
 * Stock balance entry: the stock, location and product, with optional tracking values and amounts
 * such as quantity, pieces and net weight.
 */
using System;

namespace SolviTo.Business.Models
{
	public class StockBalanceDetail
	{
		public int ID { get; set; }
		public DateTime Date { get; set; }
		public Stock Stock { get; set; }
		public string StockLocation { get; set; }
		public Product Product { get; set; }
		public string Serial { get; set; }
		public string Batch { get; set; }
		public DateTime? DurabilityDate { get; set; }
		public DateTime? DueDate { get; set; }
		public string PalletNo { get; set; }
		public string Grai { get; set; }
		/// <summary>
		/// Quantity, pieces and net weight are nullable, so a missing amount differs from zero.
		/// </summary>
		public double? Quantity { get; set; }
		public int? Pieces { get; set; }
		public double? NetWeight { get; set; }
		public string CarcaseID { get; set; }
		public string CarcaseNo { get; set; }
	}
}
