/*
 * Order reference that adds nullable Level and Status, both null until set.
 */
namespace SolviTo.DataService.Objects
{
    public class OrderIdentification : NumericDataObject
    {
        public OrderLevel? Level { get; set; }
        public OrderStatus? Status { get; set; }
    }
}
