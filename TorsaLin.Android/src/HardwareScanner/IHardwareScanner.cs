/*
 * Contract for pausing, resuming and enabling or disabling a hardware scanner.
 */
namespace TorsaLin.Android.HardwareScanner
{
	interface IHardwareScanner
	{
		void Pause();
		void Resume();
		void SetEnabled( bool enabled );
	}
}
