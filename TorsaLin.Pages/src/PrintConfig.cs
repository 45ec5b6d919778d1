/*
 * Describes a print job: which printer and report, how many copies (one by default), a Bluetooth
 * socket flag, an order and product, and free-form string parameters.
 */
using System.Collections.Generic;
using TorsaLin.Data.Objects;

namespace TorsaLin.Pages {
	public class PrintConfig {
		public PrinterType PrinterType { get; set; }
		public int PrinterID { get; set; }
		public int ReportID { get; set; } 
		public int Copies { get; set; } = 1;
		public bool InsecureBluetoothSocket { get; set; }

		public PrintParameters Parameters { get; } = new PrintParameters();
		public Dictionary<string,string> CustomParameters { get; } = new Dictionary<string, string>();
		public class PrintParameters {
			public Order Order { get; set; }
			public Product Product { get; set; }
		}
	}
}
