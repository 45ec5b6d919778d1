/*
 * Bare NumericDataObject subtype; a new order group starts with ID -1.
 */
namespace SolviTo.DataService.Objects
{
    public class OrderGroup : NumericDataObject
    {
    }
}
