/*
 * Report listing entry giving a report's path and its name.
 */
namespace SolviTo.DataService.Ssrs
{
    public class ReportItem
    {
        public string Path { get; set; }
        public string Name { get; set; }
    }
}
