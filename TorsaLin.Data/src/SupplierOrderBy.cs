/*
 * Supplier sort keys; ID_ASC is an alias with ID's value.
 */
namespace TorsaLin.Data
{
    public enum SupplierOrderBy
    {
        ID,

        Name,

        ID_ASC = ID
    }
}
