/*
 * Project with an ID, name, project number and description.
 */
using System.Diagnostics;

namespace SolviTo.Business.Models
{
	[DebuggerDisplay("ID={ID}, Name={Name}")]
	public class Project
	{
		public int ID { get; set; }
		public string Name { get; set; }
		public string ProjectNumber { get; set; }
		public string Description { get; set; }
	}
}
