/*
 * Plain ID and name pair, shown without a debugger display.
 */
namespace SolviTo.Business.Models
{
	public class Operator
	{
		public int ID { get; set; }
		public string Name { get; set; }
	}
}
