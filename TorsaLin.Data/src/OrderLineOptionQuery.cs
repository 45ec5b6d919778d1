/*
 * Holds order line option criteria by option number and name; the constructor defaults both
 * conditions to exact equality.
 */
namespace TorsaLin.Data
{
	public class OrderLineOptionQuery
	{
		public OrderLineOptionQuery()
		{
            this.OptionNumberCondition = QueryStringCondition.Equals;
            this.NameCondition = QueryStringCondition.Equals;
		}

		public string OptionNumber { get; set; }

        public QueryStringCondition OptionNumberCondition { get; set; }

		public string Name { get; set; }

        public QueryStringCondition NameCondition { get; set; }
	}
}
