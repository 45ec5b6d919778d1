/*
 * Printer connection kinds. NotSet and UserSelect share the default value zero.
 */
namespace TorsaLin.Pages
{
    public enum PrinterType
    {
        UserSelect = 0,
        NotSet = UserSelect,
        Network = 1,
        Bluetooth = 2
    }
}
