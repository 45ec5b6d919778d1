/*
 * Two-value sort direction for the query builder, ascending or descending.
 */
namespace TorsaLin.Data.QueryBuilder
{
    public enum SortOrder
    {
        Asc,
        Desc
    }
}
