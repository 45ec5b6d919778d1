/*
 * Holds price matrix criteria: price group, product, and optional quantity and date.
 */
using System;
namespace TorsaLin.Data
{
	public class PriceMatrixQuery
	{
		public PriceMatrixQuery()
		{
		}

		public string PriceGroupID { get; set; }
		public string ProductID { get; set; }
		public double? Quantity { get; set; }
		public DateTime? Date { get; set; }
	}
}
