/*
 * Stock (warehouse) record with a group, a country, address lines, postcode, city, region and
 * three info texts.
 */
using System.Diagnostics;

namespace SolviTo.Business.Models
{
	[DebuggerDisplay("ID={ID}, Name={Name}")]
	public class Stock
	{
		public int ID { get; set; }
		public string Name { get; set; }
		public StockGroup Group { get; set; }
		public Country Country { get; set; }
		public string Address1 { get; set; }
		public string Address2 { get; set; }
		public string Postcode { get; set; }
		public string City { get; set; }
		public string Region { get; set; }
		public string Info1 { get; set; }
		public string Info2 { get; set; }
		public string Info3 { get; set; }
	}
}
