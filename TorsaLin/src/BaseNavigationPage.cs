/*
 * Declares three shared enums: user mode (none, credentials, external user), badge colour, and
 * toast position (top or bottom).
 */
using TorsaLin;
using TorsaLin.DependencyServices;
using TorsaLin.Utils;
using Xamarin.Forms;

namespace TorsaLin
{
    public enum UserMode
    {
        None,
        Credentials,
        ExternalUser
    }

    public enum BadgeColor
    {
        Transparent,
        Green,
        Orange,
        Red,
        Blue
    }

    public enum ToastPosition
    {
        Top,
        Bottom
    }
}
