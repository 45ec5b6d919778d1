/*
 * Message type and message names sent through MessagingCenter; TerminalConfiguration.Reload sends
 * ConfigurationChanged, which L10N handles by reloading custom texts.
 */
namespace TorsaLin
{
    public class SyncMessage
    {
        public const string ConfigurationChanged = "ConfigurationChanged";
        public const string AppStart = "AppStart";
        public const string AppSleep = "AppSleep";
        public const string AppResume = "AppResume";
        public const string NotificationReceived = "NotificationReceived";

    }
}
