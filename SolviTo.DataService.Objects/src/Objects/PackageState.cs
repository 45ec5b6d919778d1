/*
 * A package is either Open (0) or Closed (1); the enum's default value is Open.
 */
namespace SolviTo.DataService.Objects
{
    public enum PackageState
    {
        Open = 0,
        Closed = 1
    }
}
