using Syvidex.IO;

namespace TorsaLin.Helpers
{
    public class AppConfigurationHelper
    {
        /// <summary>
        /// Picks the configuration type by which INI section has entries. SolviTo is checked
        /// first, so it wins when both are present. Returns null when neither is present, and
        /// IsConfigured relies on that.
        /// </summary>
        public static IAppConfiguration Parse(string configuration)
        {
            IniReader iniFile = IniReader.FromString(configuration);

            if (iniFile.ReadSection("SolviTo").Length > 0)
                return new SolviToConfiguration(iniFile);

            if (iniFile.ReadSection("RalveNix").Length > 0)
                return new RalveNixConfiguration(iniFile);

            return null;
        }
    }
}
