/*
 * Sort direction; Asc and Desc are aliases with the same values.
 */
namespace TorsaLin.Data
{
    public enum OrderByDirection
    {
        Ascending,

        Descending,

        Asc = Ascending,

        Desc = Descending
    }
}
