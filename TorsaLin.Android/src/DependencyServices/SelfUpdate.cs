/*
 * Writes a downloaded Android package into the external cache directory, then hands it to the
 * system installer. Callers write through the stream from OpenFile, then call DoUpdate with the
 * same file name, because both methods find the path through GetFile.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.Content;
using TorsaLin.DependencyServices;
using System;
using System.IO;

[assembly: Xamarin.Forms.Dependency(typeof(TorsaLin.Android.DependencyServices.SelfUpdate))]

namespace TorsaLin.Android.DependencyServices
{
	class SelfUpdate : ISelfUpdate
	{
		public Stream OpenFile( string filename )
		{
			var f = GetFile( filename );
			
			// File.OpenWrite does not truncate, so deleting first keeps a shorter download from
			// ending with bytes from an older file.
			if( f.Exists() )
				f.Delete();

			return File.OpenWrite( f.AbsolutePath );
		}

		public void DoUpdate( string filename )
		{
			var f = GetFile( filename );

			var i = new Intent(Intent.ActionView);
			i.SetFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);

			string type = "application/vnd.android.package-archive";

			if( (int)Build.VERSION.SdkInt <= 23 )
			{
				i.SetDataAndType( global::Android.Net.Uri.FromFile(f), type );
			}
			else
			{
				var uri = FileProvider.GetUriForFile(global::Android.App.Application.Context, global::Android.App.Application.Context.ApplicationContext.PackageName + ".fileprovider", f);
				i.SetDataAndType(uri, type);
				i.AddFlags( ActivityFlags.GrantReadUriPermission );
			}

			global::Android.App.Application.Context.StartActivity(i);
		}

		Java.IO.File GetFile( string filename )
		{
			return new Java.IO.File( global::Android.App.Application.Context.ExternalCacheDir, filename );
		}
	}
}
