/*
 * Holds a customer number and whether a project group number is required.
 */
namespace TorsaLin.Data
{
	public class ProjectGroupLimit
	{
		public string CustomerNo { get; set; }

		public bool RequireProjectGroupNumber { get; set; }

	}
}
