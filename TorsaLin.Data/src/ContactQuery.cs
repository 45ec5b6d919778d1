/*
 * Holds contact search criteria, with the operator fixed at construction and the name, email,
 * phone and customer values settable.
 */
namespace TorsaLin.Data
{
	public class ContactQuery
	{
		public ContactQuery(QueryOperator queryOperator)
		{
			this.QueryOperator = queryOperator;
		}

		public QueryOperator QueryOperator { get; }

		public string Name { get; set; }

		public string Email { get; set; }

		public string Phone { get; set; }

		public string Customer { get; set; }
	}
}
