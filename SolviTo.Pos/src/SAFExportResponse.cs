/*
 * Holds an export's report text and an error message string.
 */
namespace SolviTo.Pos
{
    public class SAFExportResponse
    {
        public string Report { get; set; }
        public string ErrorMsg { get; set; }
    }
}
