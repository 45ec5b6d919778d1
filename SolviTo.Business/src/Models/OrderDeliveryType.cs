/*
 * Plain ID and name pair; the debugger shows both together.
 */
using System.Diagnostics;

namespace SolviTo.Business.Models
{
	[DebuggerDisplay("ID={ID}, Name={Name}")]
	public class OrderDeliveryType
	{
		public int ID { get; set; }
		public string Name { get; set; }
	}
}
