/*
 * Three ways of choosing a user, numbered 0 to 2 in declaration order.
 */
namespace TorsaLin.Pages.Views
{
    internal enum ChooseUserType
    {
        SelectUser,
        BarcodeChipID,
        NFCChipID
    }
}
