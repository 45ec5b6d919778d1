/*
 * Gives the shared code SQLite connections through the Xamarin.Forms dependency service. The
 * database file lives in the app's personal folder, and DateTime values are stored as ticks.
 */
using System;
using System.IO;
using TorsaLin.DependencyServices;
using TorsaLin.Helpers;
using Environment = System.Environment;

[assembly: Xamarin.Forms.Dependency(typeof(TorsaLin.Android.DependencyServices.SQLite_Android))]

namespace TorsaLin.Android.DependencyServices
{
  public class SQLite_Android : ISQLite
	{
		public SQLite.SQLiteConnection GetConnection()
		{
			// Demo mode uses its own database file, so demo data and real data stay apart.
			var fileName = Settings.IsDemo ? "TorsaLinDemo.db3" : "TorsaLin.db3";
			return GetConnection( fileName );
		}
		
		public SQLite.SQLiteConnection GetConnection( string fileName )
		{
			var path = Path.Combine(	Environment.GetFolderPath( System.Environment.SpecialFolder.Personal ), fileName );
			return new SQLite.SQLiteConnection( path, storeDateTimeAsTicks: true );
		}
	}
}
