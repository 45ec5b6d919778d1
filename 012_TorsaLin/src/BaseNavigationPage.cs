using TorsaLin;
using TorsaLin.DependencyServices;
using TorsaLin.Settings;
using TorsaLin.Utils;
using TabletKit.Pages;
using Xamarin.Forms;

namespace TorsaLin
{
    public enum UserMode
    {
        /// <summary>
        /// First member, so an unset UserMode reads as None.
        /// </summary>
        None,
        Credentials,
        ExternalUser
    }

    public enum BadgeColor
    {
        Transparent,
        Green,
        Orange,
        Red
    }

    public enum ToastPosition
    {
        Top,
        Bottom
    }
}
