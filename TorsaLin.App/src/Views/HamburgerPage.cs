/*
 * Builds the app's side menu: a master pane holding a banner, a list of menu items and a logout
 * entry, next to a detail page whose navigation stack receives the pages the menu opens.
 * UpdateMenu fills the list from terminal configuration flags and the showRestricted flag, and
 * sets whether logout is shown. It runs once in the constructor and again on each
 * "ConfigurationChanged" message while the page is visible. Selecting an item pushes the matching
 * page onto Detail, then clears the selection and closes the pane. Tapping logout asks for
 * confirmation, then logs out, stops background updates and returns to the main page.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TorsaLin.Helpers;
using TorsaLin.Sync;
using static TorsaLin.Icons;

namespace TorsaLin.Views
{
    internal class HamburgerPage : MasterDetailPage
    {
        private ListView _listView;
        private LogoutView _logoutView;
        private bool _showRestrictedMenu;

        public HamburgerPage(bool showRestricedMenu)
        {
            // On UWP the menu pane is shown beside the detail page instead of sliding over it.
            if (Device.RuntimePlatform == "UWP") MasterBehavior = MasterBehavior.Split;

            _listView = new ListView
            {
                SeparatorColor = Color.Transparent,
                ItemTemplate = new DataTemplate(typeof(MasterMenuViewCell)),
                HasUnevenRows = true
            };
            _listView.ItemSelected += MenuItemSelected;

            _logoutView = new LogoutView();
            _logoutView.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () =>
                {
                    // Nothing changes unless the user answers Yes.
                    bool answer = await DisplayAlert(Application.Options.Product, L10N.GetText("Text.Confirm logout"), L10N.GetText("Button.Yes"), L10N.GetText("Button.No"));

                    if (answer)
                    {
                        // Clearing the selection raises ItemSelected with null, which
                        // MenuItemSelected ignores.
                        _listView.SelectedItem = null;

                        IsPresented = false;

                        Settings.IsLoggedIn = false;

                        BackgroundDataUpdater.Stop();

                        Application.Instance.ShowMainPage();
                    }
                })
            });


            Master = new ContentPage
            {
                Padding = new Thickness(0, 10, 0, 0),
                Title = L10N.GetText("Title.Menu"),
                Content = new StackLayout
                {
                    Children =
                    {
                        new ContentView
                        {
                            Padding = 15,
                            Content = new Image{ Source = ImageSource.FromFile(Device.RuntimePlatform == "UWP" ? "Assets/menu_banner.png" : "menu_banner.png") }
                        },
                        _listView,
                        _logoutView
                    }
                }
            };

            // The constructor argument decides the first build and is kept for any later
            // "ConfigurationChanged" rebuild.
            _showRestrictedMenu = showRestricedMenu;
            UpdateMenu(showRestricedMenu);
        }

        private async void MenuItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // The null check skips the event raised when the selection is cleared below.
            if (e.SelectedItem != null)
            {
                // Item holds one of the MENU_ constants set by UpdateMenu. Any other value opens
                // nothing, but the selection is still cleared.
                switch(((MasterMenuItem)e.SelectedItem).Item)
                {
                    case MENU_SETTINGS: await Detail.Navigation.PushAsync(new SettingsPage()); break;
                    case MENU_UPDATE:   await Detail.Navigation.PushAsync(new UpdateLocalDataPage()); break;
                    case MENU_LOGVIEWER: await Detail.Navigation.PushAsync(new LogViewer()); break;
                    case MENU_ABOUT:    await Detail.Navigation.PushAsync(new AboutPage()); break;
                }

                // ListView raises ItemSelected only when the selection changes, so clearing it
                // lets the same entry be chosen again.
                _listView.SelectedItem = null;
                IsPresented = false;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            
            // This pairs with the Unsubscribe in OnDisappearing, so the menu is rebuilt from
            // messages only while the page is shown, using the flag stored by the constructor.
            MessagingCenter.Subscribe<SyncMessage>(this, "ConfigurationChanged", (s) =>
            {
                UpdateMenu(_showRestrictedMenu);
            });
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            MessagingCenter.Unsubscribe<SyncMessage>(this, "ConfigurationChanged");
        }

        /// <summary>
        /// These identifiers are stored in MasterMenuItem.Item and matched in MenuItemSelected;
        /// they only need to be distinct.
        /// </summary>
        const int MENU_SETTINGS = 1;
        const int MENU_UPDATE = 2;
        const int MENU_ABOUT = 3;
        const int MENU_LOGVIEWER = 4;

        private void UpdateMenu(bool showRestricted)
        {
            List<MasterMenuItem> menu = new List<MasterMenuItem>();

            // Settings and Update need both their flag, read with true as the default, and
            // showRestricted; the single & evaluates both operands. LogViewer and About depend
            // only on their flags. With showRestricted false and all four flags true, the menu
            // holds LogViewer then About.
            if (TerminalConfiguration.System.GetBoolean("Toolbar.Settings", true) & showRestricted) menu.Add(new MasterMenuItem { Item = MENU_SETTINGS, Title = L10N.GetText("Button.Settings"), Icon = MasterDetailMenu.Settings });
            if (TerminalConfiguration.System.GetBoolean("Toolbar.Update", true) & showRestricted) menu.Add(new MasterMenuItem { Item = MENU_UPDATE, Title = L10N.GetText("Button.Update"), Icon = MasterDetailMenu.Refresh });
            if (TerminalConfiguration.System.GetBoolean("Toolbar.LogViewer", true))  menu.Add(new MasterMenuItem { Item = MENU_LOGVIEWER, Title = L10N.GetText("Button.LogViewer"), Icon = MasterDetailMenu.LogViewer });
            if (TerminalConfiguration.System.GetBoolean("Toolbar.About", true)) menu.Add(new MasterMenuItem { Item = MENU_ABOUT, Title = L10N.GetText("Button.About"), Icon = MasterDetailMenu.Info });

            // Logout is offered only for a logged-in SolviTo configuration not in
            // service-account mode; any other configuration type hides it.
            _logoutView.IsVisible = Settings.IsLoggedIn && Settings.AppConfiguration is SolviToConfiguration configuration && configuration.UserMode != UserMode.None;
            _listView.ItemsSource = menu;
        }
    }

    /// <summary>
    /// Plain data for one menu row. MasterMenuViewCell binds Title and Icon by name and
    /// MenuItemSelected reads Item, so renaming a property breaks the string bindings.
    /// </summary>
    internal class MasterMenuItem
    {
        public string Title { get; set; }
        public string Icon { get; set; }
        public int Item { get; set; }
    }

    /// <summary>
    /// Provides only the look of the logout entry: a 1-unit grey divider above an icon and label.
    /// Tap handling and visibility are set by HamburgerPage.
    /// </summary>
    internal class LogoutView : ContentView
    {
        public LogoutView()
        {
            var icon = new Image { HeightRequest = 30, WidthRequest = 30, VerticalOptions = LayoutOptions.Center, Source = MasterDetailMenu.Logout };

            var label = new Label { FontSize = FontSize.Large, Text = L10N.GetText("Button.Logout") };

            Content = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    new BoxView { HeightRequest = 1, Color = Color.FromHex("cccccc") },
                    new StackLayout
                    {
                        Padding = 10,
                        Spacing = 10,
                        Orientation = StackOrientation.Horizontal,
                        Children =
                        {
                            icon,
                            label
                        }
                    }
                }
            };

        }
    }

    /// <summary>
    /// Row template for the menu list; its bindings resolve against each MasterMenuItem.
    /// </summary>
    internal class MasterMenuViewCell : ViewCell
    {
        public MasterMenuViewCell()
        {
            var icon = new Image { HeightRequest = 30, WidthRequest = 30, VerticalOptions = LayoutOptions.Center };
            icon.SetBinding(Image.SourceProperty, "Icon");

            var label = new Label { VerticalTextAlignment = TextAlignment.Center, FontSize = FontSize.Large };
            label.SetBinding(Label.TextProperty, "Title");
            label.HorizontalOptions = LayoutOptions.FillAndExpand;

            View = new StackLayout
            {
                Padding = 10,
                Spacing = 10,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    icon,
                    label
                }
            };
        }
    }
}
