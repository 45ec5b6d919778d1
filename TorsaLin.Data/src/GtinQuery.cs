/*
 * Holds GTIN lookup criteria by product ID and GTIN number; the constructor defaults both
 * conditions to exact equality.
 */
namespace TorsaLin.Data
{
	public class GtinQuery
	{
		public GtinQuery()
		{
            this.ProductIDCondition = QueryStringCondition.Equals;
            this.GtinNoCondition = QueryStringCondition.Equals;
		}

		public string ProductID { get; set; }

        public QueryStringCondition ProductIDCondition { get; set; }

        public string GtinNo { get; set; }

        public QueryStringCondition GtinNoCondition { get; set; }
	}
}
