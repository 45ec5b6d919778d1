/*
 * VAT group keyed only by a string ID, without a NumericDataObject base.
 */
namespace SolviTo.DataService.Objects
{
    public class VatGroup
    {
        public string ID { get; set; }
    }
}
