/*
 * Plain ID and name pair; the debugger shows both together.
 */
using System.Diagnostics;

namespace SolviTo.Business.Models
{
	[DebuggerDisplay("ID={ID,nq}, Name={Name}")]
	public class OrderGroup
	{
		public int ID { get; set; }
		public string Name { get; set; }
	}
}
