/*
 * Postal address record whose ID is nullable. The debugger display joins the name, both address
 * lines, postcode, city and country without quotes.
 */
using System.Diagnostics;

namespace SolviTo.Business.Models
{
	[DebuggerDisplay("ID={ID}: {Name,nq}, {Address1,nq}, {Address2,nq}, {Postcode,nq} {City,nq}, {Country,nq}")]
	public class Address
	{
		#region Properties

		public int? ID { get; set; }
		public string Name { get; set; }
		public string Address1 { get; set; }
		public string Address2 { get; set; }
		public string Postcode { get; set; }
		public string City { get; set; }
		public string Country { get; set; }

		#endregion
	}
}
