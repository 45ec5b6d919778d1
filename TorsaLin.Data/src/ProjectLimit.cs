/*
 * Holds customer number, project group ID and whether a project number is required.
 */
namespace TorsaLin.Data
{
	public class ProjectLimit
	{
		public string CustomerNo { get; set; }

		public string ProjectGroupID { get; set; }

		public bool RequireProjectNumber { get; set; }

	}
}
