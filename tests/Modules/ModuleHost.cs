using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrinoRix.Tests.Common;
using Newtonsoft.Json.Linq;
using TorsaLin;
using TorsaLin.DataService;
using TorsaLin.DataService.Views;
using TorsaLin.Helpers;
using TorsaLin.Sync;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace BrinoRix.Tests.Modules
{
    /// <summary>
    /// The app around a module: local data and terminal settings synced from the replacement server,
    /// a logged-in provider, the [System] settings, alerts and action sheets answered as a user would.
    /// </summary>
    sealed class ModuleHost : DialogHost, IApplication, IDisposable
    {
        public const string OneLeg = "M1DOE/JOHN            EABC123 OSLCPHSK 0012 032Y012A0025 100\r\n";

        public TestApp App { get; } = new TestApp();
        public BusinessProvider Provider { get; private set; }

        public static async Task<ModuleHost> Start()
        {
            var host = new ModuleHost();
            using (var sync = SyncAdapter.Create(host.App.Configuration()))
                await sync.UpdateLocalData();
            // As the app's login page leaves it: user 1 signed in.
            var configuration = host.App.Configuration();
            configuration.SetUserId(1);
            Settings.AppConfiguration = configuration;
            TerminalConfiguration.Reload();
            host.Provider = new BusinessProvider(host.App.Configuration());
            Assert.True(await host.Provider.LoginUser("test", "test"));
            global::TorsaLin.Application.Instance = host;
            host.AnswerDialogs();
            return host;
        }

        /// <summary>The module's page after the SolviTo login, on a navigation stack, with network printer 1 chosen.</summary>
        public Page Login(BaseModule module, string moduleNamespace)
        {
            var config = GetLocalModuleConfiguration(moduleNamespace);
            config.SetInteger("Print.PrinterType", (int)global::TorsaLin.Pages.PrinterType.Network);
            config.SetInteger("Print.PrinterID", 1);
            var page = ((BusinessProviderLoginPage)module.RootPage).Connected(Provider, null);
            Show(page);
            return page;
        }

        /// <summary>Pages shown; they stop taking scans when the host ends.</summary>
        static readonly List<Page> Shown = new List<Page>();

        /// <summary>Shows a page as the platform does; on a new navigation stack when it has none.</summary>
        public static void Show(Page page)
        {
            Shown.Add(page);
            if (page.Parent == null)
            {
                var navigation = new NavigationPage(page);
                // The page pushed over another is shown and the other hidden, and back again on a pop.
                navigation.Pushed += (s, e) =>
                {
                    var stack = navigation.Navigation.NavigationStack;
                    stack[stack.Count - 2].SendDisappearing();
                    Show(e.Page);
                };
                navigation.Popped += (s, e) =>
                {
                    e.Page.SendDisappearing();
                    (e.Page as global::TorsaLin.Views.BaseView)?.SendPopped();
                    navigation.CurrentPage.SendAppearing();
                };
                navigation.PoppedToRoot += (s, e) =>
                {
                    foreach (var popped in ((PoppedToRootEventArgs)e).PoppedPages)
                        popped.SendDisappearing();
                    navigation.CurrentPage.SendAppearing();
                };
            }
            page.IsPlatformEnabled = true;
            page.SendAppearing();
        }

        public static Task Push(Page over, Page page) => over.Navigation.PushAsync(page);

        public static Page Top(Page page) => page.Navigation.NavigationStack.Last();

        public static async Task<T> UntilTop<T>(Page page) where T : Page
        {
            await TestApp.Until(() => Task.FromResult(Top(page) is T));
            return (T)Top(page);
        }

        /// <summary>Waits until the page is no longer busy, e.g. choosing its printer; a busy page drops scans.</summary>
        public static Task UntilIdle(Page page) => TestApp.Until(() => Task.FromResult((page.BindingContext as global::TorsaLin.ViewModels.IsBusyViewModel)?.IsBusy != true));

        public static void Scan(string data) => TestApp.Scan(data);

        public static IEnumerable<T> Find<T>(Element root) where T : Element => TestApp.Find<T>(root);

        public static void Tap(Page page, string text) => Find<Button>(page).Single(x => x.Text == text).Command.Execute(null);

        public async Task<JArray> State(string name) => (JArray)(await App.State())[name];

        /// <summary>Waits until the server holds the given number of rows of a kind.</summary>
        public async Task<JArray> Until(string name, int count)
        {
            await TestApp.Until(async () => (await State(name)).Count >= count);
            return await State(name);
        }

        public void Dispose()
        {
            // A page that appeared again on a pop may still be loading on a worker thread: let it finish
            // before its data folder goes.
            Shown.ForEach(x => UntilIdle(x).GetAwaiter().GetResult());
            System.Threading.Thread.Sleep(300);
            Shown.ForEach(x => x.SendDisappearing());
            Shown.Clear();
            StopAnswering();
            App.Dispose();
        }

        public void ShowMainPage() { }
        public IConfigurationCollection Configuration => TerminalConfiguration.System;
        public ILocalConfiguration LocalConfiguration => App.LocalConfiguration;
        public ILocalConfiguration GetLocalModuleConfiguration(string context) => App.GetLocalModuleConfiguration(context);
    }
}
