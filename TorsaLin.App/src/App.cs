/*
 * Runs the app shell: the constructor sets up licensing keys, the business layer, the registered
 * modules, logging, localisation and settings migration. It then picks the first screen through
 * ShowMainPage. ShowMainPage walks a fixed chain of gates (activation, configuration, login, first
 * full update) and only reaches the module menu when all of them pass. The lifecycle overrides
 * start and stop the background updater, recheck the licence about once a day and push the
 * push-notification token. They also broadcast AppStart, AppSleep and AppResume over
 * MessagingCenter. SolviToTools and ModuleManager are static helpers that share Settings,
 * TerminalConfiguration and Application.Instance with the App class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using TorsaLin.DependencyServices;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.Helpers;
using TorsaLin.Sync;
using TorsaLin.Utils;
using TorsaLin.Views;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using static Xamarin.Forms.PlatformConfiguration.AndroidSpecific.AppCompat.Application;
using TorsaLin.SoftwareManagement;
using ScanditUnified = Scandit.BarcodePicker.Unified;
using Log = TorsaLin.Utils.Log;

namespace TorsaLin
{
	public class App : Xamarin.Forms.Application, IApplication
	{
        public App(ApplicationOptions applicationOptions)
		{
            // Options are stored before anything else because the license, log, configuration and
            // page-choice code below all read Application.Options.
            Application.Options = applicationOptions ?? throw new ArgumentNullException(nameof(applicationOptions));

            // Android pause and resume are not turned into page Appearing and Disappearing events;
            // lifecycle work is done in OnResume and OnSleep instead.
            On<Xamarin.Forms.PlatformConfiguration.Android>().SendAppearingEventOnResume(false);
            On<Xamarin.Forms.PlatformConfiguration.Android>().SendDisappearingEventOnPause(false);

            if (!string.IsNullOrEmpty(Application.Options.ScanditLicense))
            {
                ScanditUnified.ScanditService.ScanditLicense.AppKey = Application.Options.ScanditLicense;
            }

            // The business layer is initialised before PurgeLog, the Log hook and
            // L10N.Load(BusinessLayer.GetLanguage()), which all go through it.
            BusinessLayer.Initialize();
            BusinessLayer.PurgeLog();

            // Reset clears the static module list, so a second App instance does not register each
            // module twice.
            ModuleManager.Reset();
            foreach (var module in applicationOptions.Modules)
            {
                ModuleManager.Register(module);
            }

            // Every log entry is written to the local log store and also passed to the host's
            // optional OnLog callback.
            Log.OnLog = e =>
            {
                BusinessLayer.AddLog(new Data.Objects.Log()
                {
                    Level = e.Level,
                    Date = e.LogDate,
                    Message = e.Message,
                    Exception = e.Exception
                });

                applicationOptions.OnLog?.Invoke(e);
            };

            // Language texts are loaded in a fixed order: the app assembly, the optional custom
            // assembly, each module assembly, the custom language, and then the language held by
            // the business layer.
            L10N.OnDebug = s => Log.Debug(s);
            L10N.Initialize();
            L10N.Load(typeof(App).GetTypeInfo().Assembly);
            if (applicationOptions.CustomLanguageAssembly != null)
            {
                L10N.Load(applicationOptions.CustomLanguageAssembly);
            }
            foreach (var t in ModuleManager.GetModules()) 
            {
                L10N.Load(t.GetTypeInfo().Assembly);
            }
            L10N.LoadCustomLanguage();
            L10N.Load(BusinessLayer.GetLanguage());

            // With license checking turned off, the device counts as activated with an empty key,
            // so the activation gate in ShowMainPage is skipped.
            if (!Application.Options.LicenseCheck)
            {
                Settings.IsActivated = true;
                Settings.LicenseKey = "";
            }

            if (!Settings.IsLoggedIn)
            {
                // A SolviTo configuration with UserMode.None, or any RalveNix configuration, has
                // no login step, so the user is marked logged in here.
                if ((Settings.AppConfiguration as SolviToConfiguration)?.UserMode == UserMode.None || Settings.AppConfiguration is RalveNixConfiguration)
                {
                    Settings.IsLoggedIn = true;
                }
            }

            // Upgrade runs before the first page is chosen, because a reset LastFullUpdate sends
            // ShowMainPage to UpdateLocalDataPage.
            Upgrade();

            LocalConfiguration = new LocalConfiguration("System");

            // The subscriber token is static, so the ConfigurationChanged subscription is made
            // only once per process, even when App is built again. Each message forces a token
            // push.
            if (_configurationChangedSubscriber == null) 
            {
                _configurationChangedSubscriber = new Object();
                MessagingCenter.Subscribe<SyncMessage>(_configurationChangedSubscriber, "ConfigurationChanged", (message) =>
                {
                    SolviToTools.UpdateFirebaseToken(true);
                });
            } 

            // Set before ShowMainPage so that code reaching the app through Application.Instance,
            // such as CheckLicense and SolviToTools, finds this object.
            Application.Instance = this;

			ShowMainPage();
		}

        /// <summary>
        /// Runs a one-time migration keyed on the stored version code. For example, a stored code
        /// of 1000029 is below both thresholds, so LastFullUpdate is reset and a full data update
        /// is forced. The current code is then saved, so the migration does not repeat on the next
        /// start.
        /// </summary>
        void Upgrade() 
        {
            int oldVersionCode = Settings.VersionCode;
            if (oldVersionCode < 1000030)
            {
                Settings.LastFullUpdate = DateTime.MinValue;
            }
            if (oldVersionCode < 1000036) 
            {
                Settings.LastFullUpdate = DateTime.MinValue;
            }

            Settings.VersionCode = ProductInformation.VersionCode;
        }

		protected override void OnStart()
		{
            base.OnStart();

            // The background updater runs only between start or resume and sleep; OnSleep stops
            // it.
            Sync.BackgroundDataUpdater.Start();

            CheckLicense();

            // The terminal configuration fetch waits 2.5 s, checks the activation, configuration
            // and login gates, then waits another 2.5 s. Without the wait it would run while the
            // startup page is still loading.
            Task.Run(async () =>
            {
                await Task.Delay(2500);
                if (Settings.IsActivated && Settings.IsConfigured && Settings.IsLoggedIn)
                {
                    await Task.Delay(2500);
                    if (Settings.AppConfiguration is SolviToConfiguration)
                    {
                        await SolviToTools.UpdateTerminalConfiguration();
                    }
                }
            });

            SolviToTools.UpdateFirebaseToken(false);
            MessagingCenter.Send(new SyncMessage(), "AppStart");
        }

		protected override void OnSleep()
		{
            // AppSleep is broadcast before the updater stops, so listeners can still act while
            // background sync is running.
            MessagingCenter.Send(new SyncMessage(), "AppSleep");
            Sync.BackgroundDataUpdater.Stop();

            base.OnSleep();
        }

		protected override void OnResume()
		{
            base.OnResume();

            Sync.BackgroundDataUpdater.Start();

            CheckLicense();

            SolviToTools.UpdateFirebaseToken(false);
            MessagingCenter.Send(new SyncMessage(), "AppResume");
        }

        /// <summary>
        /// Contacts the software management service at most about once a day, on a background task.
        /// It clears activation only when the service answers InvalidLicenseKey or NotActivated.
        /// Any other status leaves the device activated.
        /// </summary>
        void CheckLicense()
        {
            if (!Application.Options.LicenseCheck)
            {
                return;
            }

            if (!Settings.IsActivated)
            {
                return;
            }

            var nextCheckInDays = Settings.LicenseNextCheck.ToLocalTime() - DateTime.Now;
            // The check runs when the due time has passed, or when it is more than a day ahead.
            // For example, if LicenseNextCheck lies 30 hours ahead, TotalDays is 1.25, which is
            // above 1, so the check runs anyway.
            if (nextCheckInDays.TotalDays <= 0 || nextCheckInDays.TotalDays > 1)
            {
                Task.Run(async () =>
                {
                    try
                    {
                        await Task.Delay(2500);

                        // Starts as true, so a status not handled by the switch below does not
                        // deactivate the device.
                        var activated = true;

                        var di = DependencyService.Get<IDeviceInfo>();
                        var i = new Identification();
                        i.LicenseKey = Settings.LicenseKey;
                        i.ComputerID = di.DeviceID;
                        var d = new SoftwareManagement.DeviceInfo()
                        {
                            Name = di.Name,
                            Address = di.IPAddress,
                            OSVersion = di.OSVersion,
                            HWVersion = di.HWVersion,
                            Version = ProductInformation.InformationalVersion,
                            Description = Settings.LicenseUnitName
                        };

                        var synchronization = Settings.AppConfiguration as SolviToConfiguration;
                        if (synchronization != null)
                        {
                            // For SolviTo setups, the device report carries the user, client and
                            // terminal number; for RalveNix setups it carries only a marker
                            // string.
                            d.Configuration = string.Format("UserID={0}", synchronization.UserID);
                            d.Client = synchronization.ClientName;
                            d.TerminalNo = synchronization.TerminalID?.ToString();
                        }
                        else if (Settings.AppConfiguration is RalveNixConfiguration)
                        {
                            d.Configuration = "RalveNixConfiguration";
                        }

                        var ac = await SoftwareManagementClient.CheckDevice(i, d);

                        switch (ac.Status)
                        {
                            case ActivationStatus.Activated:
                                Settings.LicenseAgreementDate = ac.LicenseAgreementEndDate ?? DateTime.MinValue;
                                activated = true;
                                break;
                            case ActivationStatus.InvalidLicenseKey:
                                Log.Warn("Invalid license key");
                                activated = false;
                                break;
                            case ActivationStatus.NotActivated:
                                activated = false;
                                break;
                        }

                        if (!activated)
                        {
                            // The Settings change and page swap are marshalled to the main thread,
                            // because MainPage can only be replaced on the UI thread.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                Settings.IsActivated = false;
                                ((IApplication)Application.Instance).ShowMainPage();
                            });
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Error(e, "Unable to check activation");
                    }
                    finally
                    {
                        // The next check is scheduled a day ahead whether the call succeeded or
                        // threw, so a failing server is not polled on every resume.
                        Settings.LicenseNextCheck = DateTime.Now.AddDays(1);
                    }
                });
            }
        }

        /// <summary>
        /// Each gate that fails sets MainPage to a single setup page and returns, so later gates
        /// are only reached when the earlier ones pass.
        /// </summary>
        public void ShowMainPage()
		{
            if (!Settings.IsActivated)
            {
                MainPage = new HamburgerPage(false)
                {
                    Detail = WithPopped(new NavigationPage(new ActivatePage()))
                };
                return;
            }

            // When the host supplies a preset configuration string, it is compared with the stored
            // SolviTo configuration.
            if (Settings.IsConfigured && !string.IsNullOrEmpty(Application.Options.AppConfiguration))
            {
                var optionsConfiguration = Helpers.AppConfigurationHelper.Parse(Application.Options.AppConfiguration);
                if (Settings.AppConfiguration is SolviToConfiguration existingConfiguration)
                {
                    var clear = false;
                    if (optionsConfiguration is SolviToConfiguration newConfiguration)
                    {
                        // A change to the Uri, client password, client name or user mode clears
                        // the stored configuration. The three string fields are compared without
                        // regard to case.
                        if (!string.Equals(newConfiguration.Uri, existingConfiguration.Uri, StringComparison.OrdinalIgnoreCase))
                        {
                            clear = true;
                        }
                        if (!string.Equals(newConfiguration.ClientPassword, existingConfiguration.ClientPassword, StringComparison.OrdinalIgnoreCase))
                        {
                            clear = true;
                        }
                        if (!string.Equals(newConfiguration.ClientName, existingConfiguration.ClientName, StringComparison.OrdinalIgnoreCase))
                        {
                            clear = true;
                        }
                        if (newConfiguration.UserMode != existingConfiguration.UserMode)
                        {
                            clear = true;
                        }
                    }

                    if (clear)
                    {
                        Settings.AppConfiguration = null;
                    }
                }
            }

            HamburgerPage mainPage;

			if (!Settings.IsConfigured)
			{
                mainPage = new HamburgerPage(false);
                // While unconfigured, a host-supplied configuration page is used only when there
                // is no preset string. Without either, the built-in ServerConfigurationPage is
                // shown. With a preset string, AutoConfigurePage is shown instead.
                if (Application.Options.ServerConfigurationPage != null && string.IsNullOrEmpty(Application.Options.AppConfiguration))
                {
                    mainPage.Detail = WithPopped(new NavigationPage(Application.Options.ServerConfigurationPage()));
                }
                else if (string.IsNullOrEmpty(Application.Options.AppConfiguration))
                {
                    mainPage.Detail = WithPopped(new NavigationPage(new ServerConfigurationPage()));
                }
                else 
                {
                    mainPage.Detail = WithPopped(new NavigationPage(new AutoConfigurePage()));
                }
                MainPage = mainPage;
                return;
			}

            if (!Settings.IsLoggedIn)
            {
                MainPage = new HamburgerPage(false)
                {
                    Detail = WithPopped(new NavigationPage(new LoginPage()))
                };
                return;
            }

            // DateTime.MinValue marks that no full data download has finished, for example after
            // Upgrade. The update page is shown before any module.
            if (Settings.LastFullUpdate == DateTime.MinValue)
            {
                MainPage = new HamburgerPage(true)
                {
                    Detail = WithPopped(new NavigationPage(new UpdateLocalDataPage()))
                };
                return;
            }

            // A host-supplied main page replaces the hamburger menu entirely, but pops are still
            // forwarded to SendPopped.
            if (Application.Options.CustomMainPage != null)
            {
                ImageFilePathProvider.Implementation = SyncAdapter.Create(null);

                var page = Application.Options.CustomMainPage();
                MainPage = new NavigationPage(page);
                ((NavigationPage)MainPage).Popped += (s, e) =>
                {
                    (e.Page as BaseView)?.SendPopped();
                };
                return;
            }

            ImageFilePathProvider.Implementation = SyncAdapter.Create(null);

			mainPage = new HamburgerPage(true);
            // With exactly one enabled module and Menu.ShowWhenOneModule false (the default), that
            // module's root page is shown directly. Otherwise the module menu RootPage is shown.
            if (ModuleManager.GetEnabledModules().Count == 1 && !TerminalConfiguration.System.GetBoolean("Menu.ShowWhenOneModule", false))
            {
                // Module types are built through Activator with this App as the only constructor
                // argument, so each registered module needs such a constructor.
                var module = ModuleManager.GetEnabledModules().Select(x => Activator.CreateInstance(x, this)).Cast<BaseModule>().First();
                mainPage.Detail = new NavigationPage(module.RootPage);
            }
            else
            {
                mainPage.Detail = new NavigationPage(new RootPage());
            }
            ((NavigationPage)mainPage.Detail).Popped += (s, e) =>
            {
                (e.Page as BaseView)?.SendPopped();
            };
            MainPage = mainPage;
		}

        /// <summary>
        /// Passes pops on to the page's SendPopped, as for the main page, so pages that hand back
        /// a result when popped (SelectRfidReaderPage) also finish on the setup screens.
        /// </summary>
        static NavigationPage WithPopped(NavigationPage navigationPage)
        {
            navigationPage.Popped += (s, e) =>
            {
                (e.Page as BaseView)?.SendPopped();
            };
            return navigationPage;
        }

        public IConfigurationCollection Configuration
        {
            get 
            {
                return TerminalConfiguration.System;
            }
        }

        static object _configurationChangedSubscriber;

        /// <summary>
        /// Holds local settings under the System context; SolviToTools stores the terminal
        /// configuration ID, name and modified date here.
        /// </summary>
        public ILocalConfiguration LocalConfiguration { get; private set; }

        /// <summary>
        /// Returns a new LocalConfiguration for each call, scoped by the given context name.
        /// </summary>
        public ILocalConfiguration GetLocalModuleConfiguration(string context)
        {
            return new LocalConfiguration(context);
        }

    }

    public static class SolviToTools 
    {
        /// <summary>
        /// Applies the server's terminal configuration only when it belongs to this application. It
        /// is applied when the server copy is newer than the stored modified date, when its ID
        /// differs from the stored ID, or when force is set. Any exception is logged as a warning,
        /// not rethrown.
        /// </summary>
        public static async Task UpdateTerminalConfiguration(bool force = false) 
        {
            try
            {
                if (Settings.AppConfiguration is SolviToConfiguration solviToConfiguration)
                {
                    var tc = await SolviToClient.GetTerminalConfiguration(solviToConfiguration, null);
                    if (tc != null)
                    {
                        if (tc.ApplicationID == ProductInformation.ApplicationID)
                        {
                            // Application.Instance must already be set, because the stored ID and
                            // date come from its LocalConfiguration.
                            var id = Application.Instance.LocalConfiguration.GetInteger("TerminalConfiguration.ID", 0);
                            if ((Application.Instance.LocalConfiguration.GetDateTime("TerminalConfiguration.Modified", DateTime.MinValue) < tc.Modified ||
                                id != tc.ID) || force)
                            {
                                // The config data, modified date, name and ID are stored before
                                // Reload, so the reloaded configuration and the stored markers
                                // agree.
                                Settings.TerminalConfiguration = tc.ConfigData;
                                Application.Instance.LocalConfiguration.SetDateTime("TerminalConfiguration.Modified", tc.Modified);
                                Application.Instance.LocalConfiguration.SetString("TerminalConfiguration.Name", tc.Name);
                                Application.Instance.LocalConfiguration.SetInteger("TerminalConfiguration.ID", tc.ID);
                                Log.Info(string.Format(L10N.GetText("Text.FoundTerminalConfiguration"), tc.Name));
                                TerminalConfiguration.Reload();
                            }
                        }
                        else
                        {
                            Toast.Error(L10N.GetText("Text.InvalidTerminalConfiguration"), ToastPosition.Bottom);
                        }
                    }
                    else
                    {
                        Toast.Error(L10N.GetText("Text.TerminalConfigurationNotFound"), ToastPosition.Bottom);
                    }
                }
            }	
            catch (Exception e)
            {
                Log.Warn(e, L10N.GetText("Error.Unable to download terminal configuration"));
            }
        }

		/// <summary>
		/// Pushes the token when more than 12 hours have passed since the last push, or when force
		/// is set. The device must also be activated, configured and logged in. For example, a push
		/// 13 hours ago gives 13 &gt; 12, so a new push runs.
		/// </summary>
		internal static void UpdateFirebaseToken(bool force)
		{
            var sinceLastTokenUpdate = DateTime.Now - Settings.FirebaseTokenUpdatedDate.ToLocalTime();
            if ((sinceLastTokenUpdate.TotalHours > 12 || force) && Settings.IsActivated && Settings.IsConfigured && Settings.IsLoggedIn)
            {
                var token = Settings.FirebaseToken;
                if (!string.IsNullOrWhiteSpace(token))
                {
                    Task.Run(async () =>
                    {
                        await Task.Delay(1000);

                        try
                        {
                            // The second argument reports whether a module in the Module.Alerting
                            // namespace is enabled. The timestamp is saved only on success, so a
                            // failed push is retried on the next call.
                            await SolviToClient.UpdateFirebaseToken(token, ModuleManager.GetEnabledModules().Any(x => x.Namespace == "Module.Alerting"));
                            Settings.FirebaseTokenUpdatedDate = DateTime.Now;
                        }
                        catch (Exception e)
                        {
                            Log.Warn(e, L10N.GetText("Error.Unable to update firebase token"));
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Removes the token on the server with no interval check and no delay. It also updates the
        /// timestamp, which holds back the next regular push for 12 hours.
        /// </summary>
        internal static void ClearFirebaseToken()
        {
            if (Settings.IsActivated && Settings.IsConfigured && Settings.IsLoggedIn)
            {
                var token = Settings.FirebaseToken;
                if (!string.IsNullOrWhiteSpace(token))
                {
                    Task.Run(async () =>
                    {
                        try
                        {
                            await SolviToClient.ClearFirebaseToken(token);
                            Settings.FirebaseTokenUpdatedDate = DateTime.Now;
                        }
                        catch (Exception e)
                        {
                            Log.Warn(e, L10N.GetText("Error.Unable to update firebase token"));
                        }
                    });
                }
            }
        }
    }
    /// <summary>
    /// Keeps the module types registered by the constructor in a static list that is shared by the
    /// whole process.
    /// </summary>
    static class ModuleManager 
    {
        static IList<Type> modules = new List<Type>();

        internal static void Register(Type t) 
        {
            modules.Add(t);
        }

        /// <summary>
        /// Keeps only modules switched on in TerminalConfiguration.Modules, keyed by namespace, and
        /// sorts them by "&lt;namespace&gt;.Order", which defaults to 100. For example, orders 5,
        /// unset and 20 give the sequence 5, 20, 100.
        /// </summary>
        internal static IList<Type> GetEnabledModules()
        {
            var config = TerminalConfiguration.Modules;
            return modules.Where(x => config.GetBoolean(x.Namespace, false)).
                OrderBy(x => config.GetInteger(x.Namespace + ".Order", 100)).ToList();
        }

        /// <summary>
        /// Returns the live list, not a copy, whether or not each module is enabled.
        /// </summary>
        internal static IList<Type> GetModules() 
        {
            return modules;
        }

        internal static void Reset() 
        {
            modules = new List<Type>();
        }
    }
}
