/*
 * Option with an ID, a name and an optional category and option number.
 */
namespace SolviTo.Business.Models
{
	public class OrderLineOption
	{
		public int ID { get; set; }
		public string Name { get; set; }
		public int? Category { get; set; }
		public int? OptionNumber { get; set; }
	}
}
