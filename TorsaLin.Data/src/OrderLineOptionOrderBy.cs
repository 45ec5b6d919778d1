/*
 * Sort keys for order line options, by option number or by name.
 */
namespace TorsaLin.Data
{
    public enum OrderLineOptionOrderBy
    {
        OptionNumber,

        Name
    }
}
