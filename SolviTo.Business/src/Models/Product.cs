/*
 * Product with an optional weight range, default stock location, unit, and flags for serial, batch
 * and durability-date tracking.
 */
using System.Diagnostics;

namespace SolviTo.Business.Models
{
	[DebuggerDisplay("ID={ID}, Name={Name}")]
	public class Product
	{
		public string ID { get; set; }
		public string Name { get; set; }
		public double? LowerWeight { get; set; }
		public double? UpperWeight { get; set; }
		public string StockLocation { get; set; }
		public Unit Unit { get; set; }
		public bool TrackSerial { get; set; }
		public bool TrackBatch { get; set; }
		public bool TrackDurabilityDate { get; set; }
	}
}
