/*
 * Terminal with three info texts, a device ID, and its department and factory.
 */
using System.Diagnostics;

namespace SolviTo.Business.Models
{
	[DebuggerDisplay("ID={ID}, Name={Name}")]
	public class Terminal
	{
		public int ID { get; set; }
		public string Name { get; set; }
		public string Info1 { get; set; }
		public string Info2 { get; set; }
		public string Info3 { get; set; }
		public string DeviceID { get; set; }
		public Department Department { get; set; }
		public Factory Factory { get; set; }
	}
}
