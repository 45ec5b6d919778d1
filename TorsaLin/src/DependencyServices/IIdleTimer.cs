/*
 * Platform idle timer with calls that switch it on and off.
 */
namespace TorsaLin.DependencyServices
{
    public interface IIdleTimer
    {
        void Enable();
        void Disable();
    }
}
