using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrinoRix.Tests.Common;
using TorsaLin;
using TorsaLin.Helpers;
using TorsaLin.Sync;
using TorsaLin.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace BrinoRix.Tests.Pages
{
    /// <summary>
    /// A first run's local data (synced from the replacement server) and a navigation stack that
    /// shows pages as the app's NavigationPage does: Appearing on the page on top, SendPopped on a pop.
    /// Alerts and action sheets are answered with Answer / Choice.
    /// </summary>
    sealed class PagesHost : DialogHost, IDisposable
    {
        private Page _current;
        private readonly List<Page> _shown = new List<Page>();

        public TestApp App { get; } = new TestApp();
        public NavigationPage Stack { get; } = new NavigationPage(new ContentPage());
        public INavigation Navigation => Stack.RootPage.Navigation;

        /// <summary>Extra [System] terminal settings, e.g. "ChooseUser.Type=1".</summary>
        public static async Task<PagesHost> Start(params string[] system)
        {
            var host = new PagesHost { Answer = true };
            using (var sync = SyncAdapter.Create(host.App.Configuration()))
                await sync.UpdateLocalData();
            // Product images count as downloaded, so no page starts a download that could outlast its test.
            using (var db = host.App.GetConnection())
                db.Execute("UPDATE ProductImageInfo SET ThumbnailLoaded = ?, LargeImageLoaded = ?", true, true);
            Settings.AppConfiguration = host.App.Configuration();
            Configure(system);
            host._current = host.Stack.RootPage;
            host.Stack.Pushed += (s, e) => host.Switch();
            host.Stack.Popped += (s, e) => { (e.Page as BaseView)?.SendPopped(); host.Switch(); };
            host.AnswerDialogs();
            return host;
        }

        /// <summary>Adds [System] terminal settings, as a new terminal configuration from the server would.</summary>
        public static void Configure(params string[] system)
        {
            Settings.TerminalConfiguration = Settings.TerminalConfiguration.Replace("[System]", string.Join("\r\n", new[] { "[System]" }.Concat(system)));
            TerminalConfiguration.Reload();
        }

        public static void Scan(string data) => TestApp.Scan(data);

        private void Switch()
        {
            _current.SendDisappearing();
            _current = Stack.CurrentPage;
            _shown.Add(_current);
            _current.IsPlatformEnabled = true;
            _current.SendAppearing();
        }

        public Page Top => Stack.CurrentPage;

        /// <summary>Shows a page as the first one over the root (as a module's own page would be).</summary>
        public async Task<T> Show<T>(T page) where T : Page
        {
            await Navigation.PushAsync(page);
            return page;
        }

        public void Back() => Stack.SendBackButtonPressed();

        public static IEnumerable<T> Find<T>(Element root) where T : Element => TestApp.Find<T>(root);

        public static void Tap(Page page, string text) => Find<Button>(page).Single(x => x.Text == text && x.IsVisible).SendClicked();

        public static void Menu(Page page, string text) => ((IMenuItemController)page.ToolbarItems.Single(x => x.Text == text)).Activate();

        public static ListView List(Page page, int index = 0) => Find<ListView>(page).ElementAt(index);

        /// <summary>Taps the row showing the given item.</summary>
        public static void TapRow(ListView list, Func<object, bool> item)
        {
            var rows = list.ItemsSource.Cast<object>().ToList();
            list.NotifyRowTapped(rows.IndexOf(rows.First(item)), null);
        }

        public static Task Until(Func<bool> condition) => TestApp.Until(() => Task.FromResult(condition()));

        public void Dispose()
        {
            // A page shown may still be loading on a worker thread: let it finish before the data folder goes.
            _shown.ForEach(x => Modules.ModuleHost.UntilIdle(x).GetAwaiter().GetResult());
            _current.SendDisappearing();
            StopAnswering();
            App.Dispose();
        }
    }
}
