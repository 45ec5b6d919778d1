// Stands in for the Android part of the NuGet package Plugin.Permissions (namespace
// Plugin.Permissions): PermissionsImplementation.Current, which takes the activity's permission
// results. The shared part, CrossPermissions, is in ../Plugin.Permissions.cs and grants every
// permission, so there is nothing to take here.
namespace Plugin.Permissions
{
    public class PermissionsImplementation
    {
        public static PermissionsImplementation Current { get; } = new PermissionsImplementation();

        public void OnRequestPermissionsResult(int requestCode, string[] permissions, global::Android.Content.PM.Permission[] grantResults)
        {
        }
    }
}
