/*
 * Z report parameters, identical in shape to the X report request.
 */
namespace SolviTo.Pos
{
    public class ZReportRequest : Request
    {
        public int? StockID {get; set;}
        public int? TerminalID {get; set;}
        public int? UserID {get; set;}
        
        public int? PaperWidth {get; set;}
    }
}
