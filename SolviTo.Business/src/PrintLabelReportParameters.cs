/*
 * Filter carrying the inputs for printing a label report: report and printer, copies, and optional
 * order, product, stock, tracking, date and weight values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolviTo.Business.Models;

namespace SolviTo.Business
{
	public class PrintLabelReportParameters : Filter.Filter
	{
		#region Properties


		/// <summary>
		/// Copies is optional, and PrinterHandlesCopies records whether the printer itself repeats
		/// the output. ReturnParsedReportData asks for the parsed report data to be returned.
		/// </summary>
		public int? ReportID { get; set; }
		public int? Copies { get; set; }
		public bool PrinterHandlesCopies { get; set; }
		public bool ReturnParsedReportData { get; set; }


		public int? PrinterID { get; set; }
		/// <summary>
		/// The order is held as its base type, so any order subclass can be passed.
		/// </summary>
		public OrderIdentification Order { get; set; }
		public int? LineNo { get; set; }
		public string ProductID { get; set; }
		public int? CustomerNumber { get; set; }
		public int? SupplierNumber { get; set; }
		public int? TransactionID { get; set; }
		public int? StockID { get; set; }
		public string StockLocation { get; set; }
		public string PalletNo { get; set; }
		public string Sscc { get; set; }
		public string SsccEx { get; set; }
		public double? Price { get; set; }
		public string Batch { get; set; }
		public string Serial { get; set; }
		public double? Quantity { get; set; }
		public double? XQuantity { get; set; }
		public int? Pieces { get; set; }
		public DateTime? ReceivedDate { get; set; }
		public DateTime? SlaughterDate { get; set; }
		public DateTime? PackDate { get; set; }
		public DateTime? FrozenDate { get; set; }
		public DateTime? DueDate { get; set; }
		public DateTime? DurabilityDate { get; set; }
		public DateTime? ProductionDate { get; set; }
		public int? LayoutNo { get; set; }
		public int? BoxPieces { get; set; }
		public double? Tare { get; set; }
		public double? GrossWeight { get; set; }
		public double? NetWeight { get; set; }

		/// <summary>
		/// Get-only and created with the object, so the collection is never null; callers add
		/// entries to it but cannot replace it.
		/// </summary>
		public CustomParameterCollection CustomParameters { get; } = new CustomParameterCollection();

		#endregion

		#region Child Entities

		/// <summary>
		/// String-to-string dictionary for extra named parameters, with a readable ToString for
		/// logging.
		/// </summary>
		public class CustomParameterCollection : Dictionary<string, string>
		{
			public override string ToString()
			{
				// Entries are joined as key=value. For example, x to 1 and y to 2 gives "[ x=1,
				// y=2 ]", and an empty collection gives "[  ]". A null value prints as nothing
				// after the equals sign.
				return "[ " + string.Join(", ", this.Select(x => x.Key + "=" + x.Value)) + " ]";
			}
		}

		#endregion
	}
}
