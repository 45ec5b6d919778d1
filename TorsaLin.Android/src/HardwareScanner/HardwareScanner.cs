using Android.Content;
using TorsaLin.Android.HardwareScanner.Implementations;

namespace TorsaLin.Android.HardwareScanner
{
	/// <summary>
	/// Holds the Honeywell and the Zebra DataWedge scanner; both are enabled, and a device answers
	/// only the one it has. Pause and Resume follow the activities' lifecycle.
	/// </summary>
	public static class HardwareScanner
	{
		private static IHardwareScanner[] _scanners = new IHardwareScanner[0];

		public static void Initialize( Context context )
		{
			foreach( var scanner in _scanners )
				scanner.SetEnabled( false );

			_scanners = new IHardwareScanner[] { new HoneywellScanner( context ), new ZebraDataWedgeScanner( context ) };

			foreach( var scanner in _scanners )
				scanner.SetEnabled( true );
		}

		public static void Pause()
		{
			foreach( var scanner in _scanners )
				scanner.Pause();
		}

		public static void Resume()
		{
			foreach( var scanner in _scanners )
				scanner.Resume();
		}
	}
}
