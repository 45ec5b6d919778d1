/*
 * Holds the Z report text and an error message string.
 */
namespace SolviTo.Pos
{
    public class ZReportResponse
    {
        public string Report {get; set;}
        public string ErrorMsg {get; set;}
    }
}
