/*
 * Reports product identity from fixed values and from the assembly's attributes; Version is read
 * once when the type is initialised, and the other attribute properties are read on each access.
 */
using System;
using System.Reflection;

namespace TorsaLin
{
    public static class ProductInformation
    {
        public static string Product { get { return "TorsaLin"; } }
        public static string Company { get { return typeof(ProductInformation).Assembly.GetCustomAttribute<AssemblyCompanyAttribute>().Company; } }
        public static string Copyright { get { return typeof(ProductInformation).Assembly.GetCustomAttribute<AssemblyCopyrightAttribute>().Copyright; } }
        public static string InformationalVersion { get { return typeof(ProductInformation).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion; } }

        public static string Version = typeof(ProductInformation).Assembly.GetCustomAttribute<AssemblyFileVersionAttribute>().Version;
        public static int VersionCode
        {
            get
            {
                var version = System.Version.Parse(Version);
                return version.Build + version.Minor * 1000 + version.Major * 1000000;
            }
        }

        public static int ApplicationID { get { return 8; } }
        public static string ApplicationCode { get { return "LXT1"; } }
    }

}
