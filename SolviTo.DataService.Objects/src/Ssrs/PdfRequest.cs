/*
 * Report request naming a report path plus a parameter list, which starts empty.
 */
using System.Collections.Generic;

namespace SolviTo.DataService.Ssrs
{
    public class PdfRequest
    {
        public PdfRequest()
        {
            Parameters = new List<ReportParameter>();
        }

        public string ReportPath { get; set; }
        public List<ReportParameter> Parameters { get; set; }
    }
}
