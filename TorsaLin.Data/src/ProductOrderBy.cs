/*
 * Product sort keys; Default is an alias of ID, so default sorting is by ID.
 */
namespace TorsaLin.Data
{
    public enum ProductOrderBy
    {
        ID,

        Name,

        Default = ID
    }
}
