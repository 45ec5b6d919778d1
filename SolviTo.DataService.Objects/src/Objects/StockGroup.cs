/*
 * Bare NumericDataObject subtype; a new stock group starts with ID -1.
 */
namespace SolviTo.DataService.Objects
{
    public class StockGroup : NumericDataObject
    {
    }
}
