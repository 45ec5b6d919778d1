/*
 * Project group with an ID, name, group number and description.
 */
using System.Diagnostics;

namespace SolviTo.Business.Models
{
	[DebuggerDisplay("ID={ID}, Name={Name}")]
	public class ProjectGroup
	{
		public int ID { get; set; }
		public string Name { get; set; }
		public string ProjectGroupNumber { get; set; }
		public string Description { get; set; }
	}
}
