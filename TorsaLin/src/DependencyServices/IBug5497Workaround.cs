/*
 * Platform workaround hook with calls to bind and unbind an activity.
 */
namespace TorsaLin.DependencyServices
{
    public interface IBug5497Workaround
    {
        void BindActivity();
        void UnbindActivity();
    }
}
