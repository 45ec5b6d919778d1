/*
 * Package record with a type, the product it holds, quantity, gross weight and volume, and an
 * optional row GUID.
 */
using System;

namespace SolviTo.Business.Models
{
	public class Package
	{
		#region Properties

		public int ID { get; set; }
		public int TypeID { get; set; }
		public string Name { get; set; }
		public string ProductID { get; set; }
		public double Quantity { get; set; }
		public double GrossWeight { get; set; }
		public double GrossVolume { get; set; }
		public Guid? RowID { get; set; }

		#endregion Properties
	}
}
