/*
 * Export request fields: optional stock, terminal, user and paper width, a start and end date, a
 * header comment and software details.
 */
using System;

namespace SolviTo.Pos
{
    public class SAFExportRequest : Request
    {
        public int? StockID { get; set; }
        public int? TerminalID { get; set; }
        public int? UserID { get; set; }
        /// <summary>
        /// The dates are non-nullable, so ToString always lists them.
        /// </summary>
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string HeaderComment { get; set; }
        
        public string SoftwareDesc { get; set; }
        
        public string SoftwareVersion { get; set; }
        
        public int? PaperWidth { get; set; }
        
        
    }
}
