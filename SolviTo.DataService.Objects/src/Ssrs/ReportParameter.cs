/*
 * Name and value pair, both text, sent with a report request.
 */
namespace SolviTo.DataService.Ssrs
{
    public class ReportParameter 
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
