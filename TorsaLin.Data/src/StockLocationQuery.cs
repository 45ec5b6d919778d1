/*
 * Holds stock location criteria by ID and name, both defaulting to exact equality.
 */
namespace TorsaLin.Data
{
	public class StockLocationQuery
	{
		public StockLocationQuery()
		{
            this.IDCondition = QueryStringCondition.Equals;
            this.NameCondition = QueryStringCondition.Equals;
		}

		public string ID { get; set; }

        public QueryStringCondition IDCondition { get; set; }

		public string Name { get; set; }

        public QueryStringCondition NameCondition { get; set; }
	}
}
