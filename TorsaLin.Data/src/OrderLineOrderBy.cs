/*
 * Order line sort keys starting at 1; LineNo and LineIndex are aliases of ID.
 */
namespace TorsaLin.Data
{
    public enum OrderLineOrderBy
    {
        ID = 1,
        LineNo = ID,
        LineIndex = ID,
        ProductID = 2,
        ProductName = 3
    }
}
