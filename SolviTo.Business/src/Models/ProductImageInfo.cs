/*
 * Image metadata for a product, adding default flag, image number, pack and sum levels, and
 * printer main type.
 */
namespace SolviTo.Business.Models
{

	public class ProductImageInfo : ImageInfo
	{
		public bool Default { get; set; }
		public int? ImageNumber { get; set; }
		public byte? PackLevel { get; set; }
		public byte? PackLevelNumber { get; set; }
		public byte? PrinterMainTypeID { get; set; }
		public string ProductID { get; set; }
		public byte? SumLevel { get; set; }
	}

}
