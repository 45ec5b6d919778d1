/*
 * Persists app state as key/value pairs through the cross-platform settings plugin, and each
 * property returns a fixed default when its key is absent. Most keys come from property names via
 * nameof, so renaming such a property changes its stored key and earlier values are no longer
 * found; IsDemo and AppConfiguration use fixed strings. AppConfiguration is stored as INI text and
 * reparsed on every read, and IsConfigured depends on that parse. TerminalConfiguration is kept in
 * a local file on UWP instead of the settings store. ApproxUpdateTime keeps a rolling history of
 * three update durations plus a spread value.
 */
namespace TorsaLin.Helpers
{
    using System;

    using Xamarin.Forms;

    using Plugin.Settings;
    using Plugin.Settings.Abstractions;

    using Syvidex.Data;
    using TorsaLin.DependencyServices;

    public static class Settings
    {
        /// <summary>
        /// Number of past update durations kept, stored under UpdateTimeKey0 through
        /// UpdateTimeKey2; it is also the divisor for their average.
        /// </summary>
        private static readonly int MaxUpdatesHistory = 3;

        #region Setting Constants

        private const string IsActivatedKey = nameof(IsActivated);
        private const string IsDemoKey = "IsDemoMode";
        private const string IsLoggedInKey = nameof(IsLoggedIn);
        private const string LastFullUpdateKey = nameof(LastFullUpdate);
        private const string AppConfigurationKey = "SyncAdapter";
        private const string TerminalConfigurationKey = nameof(TerminalConfiguration);
        private const string BrandImageModifiedKey = nameof(BrandImageModified);
        private const string LicenseKeyKey = nameof(LicenseKey);
        private const string LicenseAgreementDateKey = nameof(LicenseAgreementDate);
        private const string LicenseNextCheckKey = nameof(LicenseNextCheck);
        private const string LicenseUnitNameKey = nameof(LicenseUnitName);
        private const string LanguageKey = nameof(Language);
        private const string VersionCodeKey = nameof(VersionCode);
        /// <summary>
        /// nameof here yields the constant's own name, which then prefixes the indexed slot keys.
        /// </summary>
        private const string UpdateTimeKey = nameof(UpdateTimeKey);
        private const string UpdateErrorKey = nameof(UpdateErrorKey);

        private static ISettings AppSettings => CrossSettings.Current;

        #endregion Setting Constants

        public static bool IsActivated
        {
            get => AppSettings.GetValueOrDefault(IsActivatedKey, false);
            set => AppSettings.AddOrUpdateValue(IsActivatedKey, value);
        }

        public static bool IsDemo
        {
            get => AppSettings.GetValueOrDefault(IsDemoKey, false);
            set => AppSettings.AddOrUpdateValue(IsDemoKey, value);
        }

        public static bool IsLoggedIn
        {
            get => AppSettings.GetValueOrDefault(IsLoggedInKey, false);
            set => AppSettings.AddOrUpdateValue(IsLoggedInKey, value);
        }

        public static DateTime LastFullUpdate
        {
            get => AppSettings.GetValueOrDefault(LastFullUpdateKey, DateTime.MinValue);
            set => AppSettings.AddOrUpdateValue(LastFullUpdateKey, value);
        }

        public static bool IsConfigured => AppConfiguration != null;

        public static IAppConfiguration AppConfiguration
        {
            // Each read parses the stored INI text again, so callers get a new object every time;
            // text with neither recognized section gives null.
            get => AppConfigurationHelper.Parse(AppSettings.GetValueOrDefault(AppConfigurationKey, string.Empty));
            // A null configuration is passed on as a null string.
            set => AppSettings.AddOrUpdateValue(AppConfigurationKey, value?.ToIni());
        }

        public static string TerminalConfiguration
        {
            get
            {
                // On UWP the value lives in a local file reached through the IFileHelper
                // dependency service, and a null file result becomes an empty string to match the
                // settings default.
                if (Device.RuntimePlatform == "UWP")
                {
                    return DependencyService.Get<IFileHelper>().GetLocalFileAsString("TerminalConfiguration.txt") ?? string.Empty;
                }

                return AppSettings.GetValueOrDefault(TerminalConfigurationKey, string.Empty);
            }
            set
            {
                if (Device.RuntimePlatform == "UWP")
                {
                    DependencyService.Get<IFileHelper>().WriteLocalFile("TerminalConfiguration.txt", value);
                }
                else
                {
                    AppSettings.AddOrUpdateValue(TerminalConfigurationKey, value);
                }
            }
        }

        public static DateTime BrandImageModified
        {
            get => AppSettings.GetValueOrDefault(BrandImageModifiedKey, DateTime.MinValue);
            set => AppSettings.AddOrUpdateValue(BrandImageModifiedKey, value);
        }

        public static string LicenseKey
        {
            get => AppSettings.GetValueOrDefault(LicenseKeyKey, "");
            set => AppSettings.AddOrUpdateValue(LicenseKeyKey, value);
        }

        public static DateTime LicenseAgreementDate
        {
            get => AppSettings.GetValueOrDefault(LicenseAgreementDateKey, DateTime.MinValue);
            set => AppSettings.AddOrUpdateValue(LicenseAgreementDateKey, value);
        }

        public static DateTime LicenseNextCheck
        {
            get => AppSettings.GetValueOrDefault(LicenseNextCheckKey, DateTime.MinValue);
            set => AppSettings.AddOrUpdateValue(LicenseNextCheckKey, value);
        }

        public static string LicenseUnitName
        {
            get => AppSettings.GetValueOrDefault(LicenseUnitNameKey, string.Empty);
            set => AppSettings.AddOrUpdateValue(LicenseUnitNameKey, value);
        }

        public static string Language
        {
            get => AppSettings.GetValueOrDefault(LanguageKey, string.Empty);
            set => AppSettings.AddOrUpdateValue(LanguageKey, value);
        }

        public static int VersionCode
        {
            get => AppSettings.GetValueOrDefault(VersionCodeKey, 0);
            set => AppSettings.AddOrUpdateValue(VersionCodeKey, value);
        }

        public static string FirebaseToken
        {
            // The default is null rather than an empty string, so a missing token can be told
            // apart from an empty one.
            get => AppSettings.GetValueOrDefault(nameof(FirebaseToken), null as string);
            set => AppSettings.AddOrUpdateValue(nameof(FirebaseToken), value);
        }

        public static DateTime FirebaseTokenUpdatedDate
        {
            get => AppSettings.GetValueOrDefault(nameof(FirebaseTokenUpdatedDate), DateTime.MinValue);
            set => AppSettings.AddOrUpdateValue(nameof(FirebaseTokenUpdatedDate), value);
        }

        public static TimeSpan ApproxUpdateTime
        {
            get
            {
                // Averages the three stored durations and adds the stored spread. If any slot is
                // still 0, as when fewer than three updates have been recorded or one lasted under
                // a second, the result is zero. With 90, 120 and 150 seconds and a spread of 30,
                // it returns 120 + 30 = 150 seconds.
                int totalSecondsSum = 0;
                for (int i = 0; i < MaxUpdatesHistory; i++)
                {
                    int seconds = AppSettings.GetValueOrDefault($"{UpdateTimeKey}{i}", 0);
                    if (seconds == 0) return new TimeSpan(0);
                    else totalSecondsSum += seconds;
                }
                totalSecondsSum /= MaxUpdatesHistory;

                int errorDeviation = AppSettings.GetValueOrDefault(UpdateErrorKey, 0);
                totalSecondsSum += errorDeviation;

                return TimeSpan.FromSeconds(totalSecondsSum);
            }
            set
            {
                // Shifts the history down one slot, dropping slot 0, and puts the new duration in
                // the last slot, with fractional seconds truncated. Example: slots 60, 90, 120 and
                // a new 150 give slots 90, 120, 150 and an integer average of 120. The squared
                // deviations are 900 + 0 + 900, so the stored spread is sqrt(1800 / 2) = 30.
                int totalSeconds = 0;
                int[] prevs = new int[MaxUpdatesHistory];

                for (int i = 1; i < MaxUpdatesHistory; i++)
                {
                    int prev = AppSettings.GetValueOrDefault($"{UpdateTimeKey}{i}", 0);
                    prevs[i - 1] = prev;

                    totalSeconds += prev;
                }

                int seconds = (int)value.TotalSeconds;
                prevs[MaxUpdatesHistory - 1] = seconds;

                totalSeconds += seconds;

                double deviationSum = 0;

                int avg = totalSeconds / MaxUpdatesHistory;
                for (int i = 0; i < MaxUpdatesHistory; i++)
                {
                    AppSettings.AddOrUpdateValue($"{UpdateTimeKey}{i}", prevs[i]);

                    deviationSum += Math.Pow(avg - prevs[i], 2);
                }

                // Divides by one less than the count, the sample form, and truncates the result to
                // whole seconds.
                AppSettings.AddOrUpdateValue(UpdateErrorKey, (int)Math.Sqrt(deviationSum / (MaxUpdatesHistory - 1)));
            }
        }
    }
}
