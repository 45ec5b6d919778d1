/*
 * Image metadata with an integer type code, created and modified times, a description, and an
 * optional category and group.
 */
using System;

namespace SolviTo.Business.Models
{
	public class ImageInfo
	{
		public int ID { get; set; }
		public string Name { get; set; }
		public string Extension { get; set; }
		public int Type { get; set; }
		public DateTime Created { get; set; }
		public DateTime Modified { get; set; }
		public string Description { get; set; }
		public int? Category { get; set; }
		public int? GroupID { get; set; }
	}
}
