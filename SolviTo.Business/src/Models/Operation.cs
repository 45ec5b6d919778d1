/*
 * ID and name pair whose ID is a string, not an int.
 */
namespace SolviTo.Business.Models
{
	public class Operation
	{
		public string ID { get; set; }
		public string Name { get; set; }
	}

}
