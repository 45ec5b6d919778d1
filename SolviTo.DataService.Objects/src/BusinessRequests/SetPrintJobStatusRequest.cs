/*
 * Sets the status of the print job with the given JobID, along with a free-text status message.
 */
using SolviTo.Business;

namespace SolviTo.DataService.BusinessRequests
{
    public class SetPrintJobStatusRequest
    {
        public int JobID { get; set; }
        public PrintJobStatus Status { get; set; }
        public string StatusMessage { get; set; }
    }
}
