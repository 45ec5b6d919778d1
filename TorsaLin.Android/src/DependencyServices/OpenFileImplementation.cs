/*
 * Opens files in a TorsaLin folder, with an optional subfolder, under the public Documents
 * directory. When that directory is null, the activity's app-specific Documents directory is used
 * instead. The output side creates the folders and the file on demand; the input side expects them
 * to exist already.
 */
using IO = global::System.IO;
using TorsaLin.Sync;
using Plugin.CurrentActivity;
using Android.OS;
using Java.IO;
using Xamarin.Forms.Internals;

[assembly: Xamarin.Forms.Dependency(typeof(TorsaLin.Android.DependencyServices.OpenFileImplementation))]

namespace TorsaLin.Android.DependencyServices
{
    public class OpenFileImplementation : IFilePicker
    {
        public IO.Stream GetFileOutputStream(string fileName, string subfolder = null)
        {
            File external = Environment.GetExternalStoragePublicDirectory(Environment.DirectoryDocuments) ?? CrossCurrentActivity.Current.Activity.GetExternalFilesDir(Environment.DirectoryDocuments);

            external = new File(external, "TorsaLin");
            if (subfolder != null)
            {
                external = new File(external, subfolder);
            }
            external.Mkdirs();

            File file = new File(external, fileName);
            // CreateNewFile does nothing if the file exists, and Append mode keeps existing
            // content, so repeated calls with the same name add to the same file.
            file.CreateNewFile();

            return new IO.FileStream(file.AbsolutePath, IO.FileMode.Append, IO.FileAccess.Write);
        }

        public IO.Stream GetFileInputStream(string fileName, string subfolder = null)
        {
            File external = Environment.GetExternalStoragePublicDirectory(Environment.DirectoryDocuments) ?? CrossCurrentActivity.Current.Activity.GetExternalFilesDir(Environment.DirectoryDocuments);

            external = new File(external, "TorsaLin");
            if (subfolder != null)
            {
                external = new File(external, subfolder);
            }

            File file = new File(external, fileName);

            // Open mode throws if the file or its folders are missing, because nothing is created
            // here.
            return new IO.FileStream(file.AbsolutePath, IO.FileMode.Open, IO.FileAccess.Read);
        }
    }
}
