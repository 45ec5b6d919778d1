/*
 * Holds a group name, customer number and project ID as plain criteria.
 */
namespace TorsaLin.Data
{
	public class CustomerProjectLinkQuery
	{
		public string GroupName { get; set; }

		public string CustomerNo { get; set; }

		public string ProjectID { get; set; }

	}
}
