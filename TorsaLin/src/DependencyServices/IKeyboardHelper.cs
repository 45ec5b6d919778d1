/*
 * Platform hook with a single call that hides the on-screen keyboard.
 */
namespace TorsaLin.DependencyServices
{
    public interface IKeyboardHelper
    {
        void HideKeyboard();
    }
}
