/*
 * Shared font sizes in points, each read returning its iOS, Android or UWP value through
 * PlatformTools.OnPlatform; other platforms get the Android value, so Large is 24 there.
 */
namespace TorsaLin
{
    public static class FontSize
    {
        public static double Large { get { return PlatformTools.OnPlatform(22, 24, 30); } }
        public static double Medium { get { return PlatformTools.OnPlatform(18, 20, 24); } }
        public static double Normal { get { return PlatformTools.OnPlatform(16, 18, 20); } }
        public static double Small { get { return PlatformTools.OnPlatform(14, 16, 16); } }
        public static double XtraSmall { get { return PlatformTools.OnPlatform(10, 12, 12); } }
    }
}
