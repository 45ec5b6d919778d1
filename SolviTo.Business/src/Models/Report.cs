/*
 * Report with an ID, a name and an optional printer ID.
 */
using System.Diagnostics;

namespace SolviTo.Business.Models
{
	[DebuggerDisplay("ID={ID}, Name={Name}")]
	public class Report
	{
		public int ID { get; set; }
		public string Name { get; set; }
		public int? PrinterID { get; set; }
	}
}
