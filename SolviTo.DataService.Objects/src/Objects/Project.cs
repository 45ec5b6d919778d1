/*
 * Project with a description and a text ProjectNumber alongside the integer ID.
 */
namespace SolviTo.DataService.Objects
{
    public class Project : NumericDataObject
    {
        public string Description { get; set; }
        public string ProjectNumber { get; set; }
    }
}
