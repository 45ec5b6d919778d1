/*
 * Builds the app's start page: a list of enabled modules, each opening its own page when tapped.
 * An optional synchronize row, the brand image and the advertisement slideshow are stacked beneath
 * the list. The module list is rebuilt from fresh module instances each time the page appears.
 * While the page is shown, it is also rebuilt whenever configuration-changed or
 * notification-received messages arrive. These subscriptions are taken in OnAppearing and dropped
 * in OnDisappearing, so they are active only while the page is visible.
 */
using System;
using System.Linq;
using Xamarin.Forms;

namespace TorsaLin.Views
{
    class RootPage : BaseView
    {
        ListView listView;

        public RootPage()
        {
            BindingContext = new ViewModels.BaseViewModel {Title = Application.Options.Product};

            listView = new ListView { SeparatorColor = Color.Transparent, HasUnevenRows = true, ItemTemplate = new DataTemplate(typeof(MenuViewCell)) };


            listView.ItemSelected += async (s, e) =>
            {
                if (e.SelectedItem != null)
                {
                    await Navigation.PushAsync(((BaseModule)e.SelectedItem).RootPage, false);
                    // Clearing the selection lets the same module be opened again, since
                    // ItemSelected fires only when the selection changes; the null check skips the
                    // event that this reset raises.
                    listView.SelectedItem = null;
                }
            };
            
            var listStack = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, Spacing = 0 };
            listStack.Children.Add(listView);
            // The sync row, brand image and advertisements are stacked below the module list.


            //Batchsync
            if (TerminalConfiguration.System.GetBoolean("BatchSync.Enabled", false))
            {
                // Shown only when the BatchSync.Enabled setting is true; a tap anywhere on the row
                // opens the synchronize page without animation.
                var batchSyncRow = new StackLayout();
                batchSyncRow.Padding = 10;
                batchSyncRow.Spacing = 10;
                batchSyncRow.Orientation = StackOrientation.Horizontal;

                batchSyncRow.Children.Add(new Image { HeightRequest = 30, WidthRequest = 30, Source = Icons.Button.Refresh });
                batchSyncRow.Children.Add(new Label { VerticalTextAlignment = TextAlignment.Center, HorizontalOptions = LayoutOptions.FillAndExpand, FontSize = FontSize.Large, Text = T("Synchronize") });

                batchSyncRow.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(async () =>
                    {
                        var page = new Synchronize.SynchronizePage();
                        await Navigation.PushAsync(page,false);
                    })
                });

                listStack.Children.Add(new BoxView {HeightRequest = 1, Color = Color.FromHex("cccccc")});
                listStack.Children.Add(batchSyncRow);
            }


            //Add branding image
            listStack.Children.Add(new BrandImageManager(this));

            // Like the brand image, the advertisement view takes this page so it can hook the
            // page's Appearing and Disappearing events.
            listStack.Children.Add(new AdvertisementImagesManager(this));
            Content = listStack;
        }
        


        protected override void OnAppearing()
        {
            base.OnAppearing();

            UpdateMenu();


            // Subscribed on each appearance and removed on disappearance, so repeated appearances
            // do not stack handlers and the menu is not rebuilt while the page is hidden.
            MessagingCenter.Subscribe<SyncMessage>(this, "ConfigurationChanged", s => UpdateMenu());
            MessagingCenter.Subscribe<SyncMessage>(this, "NotificationReceived", s => UpdateMenu());
        }

        protected override void OnDisappearing()
        {
            MessagingCenter.Unsubscribe<SyncMessage>(this, "ConfigurationChanged");
            MessagingCenter.Unsubscribe<SyncMessage>(this, "NotificationReceived");
            base.OnDisappearing();
        }




        void UpdateMenu()
        {
            // Each call creates new module instances, passing Application.Instance as the only
            // constructor argument; an enabled type that is not a BaseModule makes Cast throw.
            var items = ModuleManager.GetEnabledModules().Select<Type, object>(x => Activator.CreateInstance(x, new object[] { Application.Instance })).Cast<BaseModule>().ToList();

            foreach (var module in items)
            {
                module.UpdateBadge();
            }

            listView.ItemsSource = items;
        }




        /// <summary>
        /// Menu row bound to a module's Icon, Title, IsBusy, BadgeColor, BadgeCount and ShowBadge
        /// properties, laid out left to right as icon, title, busy spinner and badge.
        /// </summary>
        class MenuViewCell : ViewCell
        {
            public MenuViewCell()
            {
                var icon = new Image { HeightRequest = 30, WidthRequest = 30 };
                icon.SetBinding(Image.SourceProperty, "Icon");
                
                var label = new Label() { VerticalTextAlignment = TextAlignment.Center, FontSize = FontSize.Large};
                
                label.SetBinding(Label.TextProperty, "Title");
                label.HorizontalOptions = LayoutOptions.FillAndExpand;

                var progressIndicator = new ActivityIndicator() { WidthRequest = 30, HeightRequest = 30, IsRunning = true };
                progressIndicator.SetBinding(ActivityIndicator.IsVisibleProperty, "IsBusy");

                var badge = new Grid();

                var badgeBox = new BoxView { HeightRequest = 30, WidthRequest = 30 };
                badgeBox.SetBinding(BoxView.ColorProperty, "BadgeColor", converter: new ValueConverters.BadgeColorToColor());
                badge.Children.Add(badgeBox, 0, 0);

                var badgeCount = new Label() { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center, FontSize = FontSize.Medium, TextColor = Color.White };
                badgeCount.SetBinding(Label.TextProperty, "BadgeCount");
                // This binding's converted colour replaces the White set above once a binding
                // context is present.
                badgeCount.SetBinding(Label.TextColorProperty, "BadgeColor", converter: new ValueConverters.BadgeColorToTextColor());
                // Added without a row or column, the count lands in the same grid cell as the box
                // and is drawn centred over it.
                badge.Children.Add(badgeCount);

                badge.SetBinding(VisualElement.IsVisibleProperty, "ShowBadge");

                var stack = new StackLayout();
                stack.Padding = 10;
                stack.Spacing = 10;
                stack.Orientation = StackOrientation.Horizontal;
                stack.Children.Add(icon);
                stack.Children.Add(label);
                stack.Children.Add(progressIndicator);
                stack.Children.Add(badge);
                View = stack;
            }
        }




    }
}
