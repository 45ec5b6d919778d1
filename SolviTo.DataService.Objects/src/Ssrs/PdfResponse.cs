/*
 * Report result that holds the PDF file as bytes.
 */
namespace SolviTo.DataService.Ssrs
{
    public class PdfResponse
    {
        public byte[] PdfData { get; set; }
    }
}
