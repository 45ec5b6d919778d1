/*
 * Printer models. A printer has an address, an optional port, a department and factory, and links
 * to its queue type, application and printer type; each printer type points to an OS record.
 */
using System.Diagnostics;

namespace SolviTo.Business.Models
{
	[DebuggerDisplay("ID={ID}, Name={Name}")]
	public class Printer
    {
		public int ID { get; set; }
		public string Name { get; set; }
		public string Address { get; set; }
		/// <summary>
		/// The port is nullable, so a printer can be defined by its address alone.
		/// </summary>
		public int? Port { get; set; }
		public Department Department { get; set; }
		public Factory Factory { get; set; }
		public PrinterQueueType QueueType { get; set; }
		public PrinterApplication PrinterApplication { get; set; }
		public PrinterType PrinterType { get; set; }
	}

	[DebuggerDisplay("ID={ID}, Name={Name}")]
	public class PrinterApplication
	{
		public int ID { get; set; }
		public string Name { get; set; }
	}

	[DebuggerDisplay("ID={ID}, Name={Name}")]
	public class PrinterOs
	{
		public int ID { get; set; }
		public string Name { get; set; }
	}

	[DebuggerDisplay("ID={ID}, Name={Name}")]
	public class PrinterType
	{
		public int ID { get; set; }
		public string Name { get; set; }
		/// <summary>
		/// The OS is reached through the printer type, not stored on Printer itself.
		/// </summary>
		public PrinterOs PrinterOs { get; set; }
	}
}
