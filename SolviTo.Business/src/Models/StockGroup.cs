using System.Diagnostics;

namespace SolviTo.Business.Models
{
	/// <summary>
	/// Stock group identified by numeric ID and name.
	/// </summary>
	[DebuggerDisplay("ID={ID}, Name={Name}")]
	public class StockGroup
	{
		public int ID { get; set; }
		public string Name { get; set; }
	}
}
