/*
 * Option with a number and category, the same shape as OrderLineOption in this namespace.
 */
namespace SolviTo.DataService.Objects
{
    public class TransactionOption : NumericDataObject
    {
        public int No { get; set; }
        public int Category { get; set; }
    }
}
