// Stands in for the NuGet package Plugin.Permissions (namespaces Plugin.Permissions and
// Plugin.Permissions.Abstractions): CrossPermissions.Current, which finds every permission
// granted. Its Android part (PermissionsImplementation) is in Android/Plugin.Permissions.cs.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission
    {
        Location
    }

    public enum PermissionStatus
    {
        Unknown,
        Granted
    }

    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission);
        Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions);
    }
}

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        public static IPermissions Current { get; } = new GrantedPermissions();

        private class GrantedPermissions : IPermissions
        {
            /// <summary>
            /// Every permission is Granted with no prompt; the plugin reports the device's real
            /// status.
            /// </summary>
            public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission) => Task.FromResult(PermissionStatus.Granted);

            public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions) =>
                Task.FromResult(permissions.Distinct().ToDictionary(x => x, x => PermissionStatus.Granted));
        }
    }
}
