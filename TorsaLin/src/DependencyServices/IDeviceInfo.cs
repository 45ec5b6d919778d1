/*
 * Platform device details as read-only strings: ID, versions, IP address, name.
 */
namespace TorsaLin.DependencyServices
{
  public interface IDeviceInfo
  {
    string DeviceID { get; }
    string HWVersion { get; }
    string IPAddress { get; }
    string Name { get; }
    string OSVersion { get; }
  }
}
