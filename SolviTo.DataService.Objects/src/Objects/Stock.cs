/*
 * Stock with an optional StockGroup, which is itself a NumericDataObject.
 */
namespace SolviTo.DataService.Objects
{
    public class Stock : NumericDataObject
    {
        public StockGroup Group { get; set; }
    }
}
