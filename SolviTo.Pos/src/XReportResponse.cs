/*
 * Holds the X report text and an error message string.
 */
namespace SolviTo.Pos
{
    public class XReportResponse
    {
        public string Report {get; set;}
        public string ErrorMsg {get; set;}
    }
}
