/*
 * Filter subclass with an optional target stock ID and location, a flag, and a second optional
 * stock ID.
 */
namespace SolviTo.Business
{
	public class CreateRelocationOrderSettings : Filter.Filter
	{
		#region Properties

		public int? MoveToStockID { get; set; }
		public string MoveToStockLocation { get; set; }
		public bool MoveFromAutomaticFill { get; set; }
		public int? MoveFromAutomaticFillStockID { get; set; }

		#endregion
	}
}
