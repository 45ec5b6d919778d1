/*
 * Exposes the System and Modules sections of the stored terminal configuration as lazily built
 * collections. Each property parses Helpers.Settings.TerminalConfiguration on first use and caches
 * the result. Reload drops both caches and announces ConfigurationChanged, so the next read parses
 * the current settings again.
 */
using Syvidex.IO;
using TorsaLin.Helpers;
using Xamarin.Forms;

namespace TorsaLin
{
    public static class TerminalConfiguration
    {
        #region Configuration sections

        private static IConfigurationCollection _system;
        private static IConfigurationCollection _modules;

        /// <summary>
        /// Sample configuration text with a SolviTo section holding connection and identity keys.
        /// </summary>
        public const string DemoConfiguration = "\r\n" +
                                                "[SolviTo]\r\n" +
                                                "URL=https://demo.example/SolviTo/DataService\r\n" +
                                                "Client=Test AS\r\n" +
                                                "Password=PASSWORD_PLACEHOLDER\r\n" +
                                                "UserID=1\r\n" +
                                                "TerminalID=1";

        public static void Reload()
        {
            _system = null;
            _modules = null;
            // The caches are cleared before the message is posted, so handlers that read System or
            // Modules see the new settings; the send runs on the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                MessagingCenter.Send(new SyncMessage(), SyncMessage.ConfigurationChanged);
            });
        }

        public static IConfigurationCollection System
        {
            get
            {
                if (_system == null)
                {
                    var systemlines = IniReader.FromString(Helpers.Settings.TerminalConfiguration).ReadSection("System");
                    // The section's lines are rewrapped under a single [System] header so
                    // ConfigurationCollection sees only that section.
                    _system = new ConfigurationCollection(IniReader.FromString($"[System]\r\n{string.Join("\r\n", systemlines)}"), "System");
                }
                return _system;
            }
        }

        public static IConfigurationCollection Modules
        {
            get
            {
                if (_modules == null)
                {
                    var modulelines = IniReader.FromString(Helpers.Settings.TerminalConfiguration).ReadSection("Modules");
                    _modules = new ConfigurationCollection(IniReader.FromString($"[Modules]\r\n{string.Join("\r\n", modulelines)}"), "Modules");
                }
                return _modules;
            }
        }

        #endregion
    }
}
