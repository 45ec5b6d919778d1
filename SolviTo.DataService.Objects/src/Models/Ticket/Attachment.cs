/*
 * Describes one ticket attachment by ID, file name, MIME type and a URL string.
 */
namespace SolviTo.DataService.Models.Ticket
{
    public class Attachment
    {
        public string FileName { get; set; }
        public int ID { get; set; }
        public string MimeType { get; set; }
        public string Url { get; set; }
    }
}
