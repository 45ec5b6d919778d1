/*
 * Actor that adds email and phone and inherits ID and Name.
 */
namespace SolviTo.Business.Models
{
	public class Contact : Actor
	{
		public string EMail { get; set; }
		public string Phone { get; set; }
	}
}
