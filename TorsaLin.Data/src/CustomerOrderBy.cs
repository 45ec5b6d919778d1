/*
 * Sort keys for customer queries; AccountNo is an alias with ID's value.
 */
namespace TorsaLin.Data
{
    public enum CustomerOrderBy
    {
        ID,

        Name,

        Address1,

        Address2,

        AccountNo = ID
    }
}
