/*
 * Carries the values a page fills in for one voucher to the print callback.
 */
using System;

namespace Module.VelvoTro.Views
{
	internal class PrintInfo
	{
		public string Airport { get; internal set; }
		public double Price { get; internal set; }
		public string Currency { get; internal set; }
		public DateTime Date { get; internal set; }
		public string PNR { get; internal set; }
		public string Flight { get; internal set; }
		/// <summary>
		/// Validity as preformatted text, unlike Date, which stays a DateTime.
		/// </summary>
		public string Valid { get; internal set; }
		public string Rules { get; internal set; }
		public string Serial { get; internal set; }
		public string ExtraText { get; internal set; }
		public string Station { get; internal set; }
	}
}
