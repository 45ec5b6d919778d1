/*
 * Immutable flag telling whether a button event was a key down.
 */
namespace TorsaLin.RfidSled
{
    public class ButtonClickEventArgs
    {
        public ButtonClickEventArgs(bool keyDown)
        {
            KeyDown = keyDown;
        }
        public bool KeyDown { get; }
    }
}
