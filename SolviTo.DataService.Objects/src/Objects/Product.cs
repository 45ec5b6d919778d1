/*
 * Product keyed by a string ID, so it has no NumericDataObject base and no -1 default.
 */
namespace SolviTo.DataService.Objects
{
    public class Product
    {
        public string ID { get; set; }
        public string Name { get; set; }
    }
}
