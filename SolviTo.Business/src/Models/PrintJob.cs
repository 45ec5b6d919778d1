/*
 * Print job: the data to print, number of copies, and the printer, user and terminal involved,
 * with its creation time.
 */
using System;

namespace SolviTo.Business.Models
{
	public class PrintJob
	{
		public int ID { get; set; }
		public DateTime Created { get; set; }
		public string PrintData { get; set; }
		public int Copies { get; set; }
		public Printer Printer { get; set; }
		public User User { get; set; }
		public Terminal Terminal { get; set; }
	}
}
