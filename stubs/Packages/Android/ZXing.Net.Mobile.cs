// Stands in for the Android part of the NuGet packages ZXing.Net.Mobile and ZXing.Net.Mobile.Forms
// (namespaces ZXing.Net.Mobile.Android and ZXing.Net.Mobile.Forms.Android): the platform Init and
// the permission-result hook. There is no camera, so both do nothing. The scanner page is in
// ../ZXing.Net.Mobile.cs.
namespace ZXing.Net.Mobile.Android
{
    public static class PermissionsHandler
    {
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, global::Android.Content.PM.Permission[] grantResults)
        {
        }
    }
}

namespace ZXing.Net.Mobile.Forms.Android
{
    public static class Platform
    {
        public static void Init()
        {
        }
    }
}
