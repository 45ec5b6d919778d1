/*
 * Unit whose IsVariable flag defaults to false.
 */
namespace SolviTo.DataService.Objects
{
    public class Unit : NumericDataObject
    {
        public bool IsVariable { get; set; }
    }
}
