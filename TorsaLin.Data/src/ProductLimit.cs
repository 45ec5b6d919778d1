/*
 * Holds customer number, product assortment ID and price group ID.
 */
namespace TorsaLin.Data
{
	public class ProductLimit
	{
		public string CustomerNo { get; set; }

        public string ProductAssortmentID { get; set; }

		public string PriceGroupID { get; set; }
	}
}
