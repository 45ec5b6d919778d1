/*
 * Sort keys for stock lists, by ID or by name.
 */
namespace TorsaLin.Data
{
    public enum StockOrderBy
    {
        ID,

        Name
    }
}
