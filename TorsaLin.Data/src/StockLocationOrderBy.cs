/*
 * Sort keys for stock location lists, by ID or by name.
 */
namespace TorsaLin.Data
{
    public enum StockLocationOrderBy
    {
        ID,

        Name
    }
}
