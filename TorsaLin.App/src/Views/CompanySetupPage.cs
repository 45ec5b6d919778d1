/*
 * Lists firms for setup and opens an edit page for one of them. The list is refilled from
 * Data.BusinessLayer.GetFirms() each time the page appears, so changes made on CompanyEditPage
 * show after navigating back. Tapping a row pushes CompanyEditPage with that firm's ID, while the
 * New button pushes it with 0. Each row is drawn by TestContextActionsCell, which binds to a
 * firm's Default, CustomerNo and Name.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TorsaLin.ViewModels;
using TorsaLin.Data.Objects;

namespace TorsaLin.Views
{
    internal class CompanySetupPage : BaseView
    {
        private ListView _listView;

        public CompanySetupPage()
        {
            BindingContext = new BaseViewModel { Title = T("Company setup") };

            _listView = new ListView();
            // The DataTemplate creates one cell per row, and each cell's bindings resolve against
            // one Firm from ItemsSource.
            _listView.ItemTemplate = new DataTemplate(typeof(TestContextActionsCell));

            _listView.ItemTapped += async (s, e) =>
            {
                var firm = e.Item as Firm;

                await Navigation.PushAsync(new CompanyEditPage(firm.ID), false);
            };

            var layout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            layout.Children.Add(_listView);
            Content = layout;

            ButtonGrid.IsVisible = true;
            ButtonGrid.Button4.Text = L10N.GetText("New");
        }

        protected override async System.Threading.Tasks.Task Button4Clicked()
        {
            await Navigation.PushAsync(new CompanyEditPage(0), false);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The list is loaded here rather than in the constructor so that it also picks up
            // firms added or edited on CompanyEditPage when that page is popped.
            _listView.ItemsSource = Data.BusinessLayer.GetFirms();
        }

        private async void _listView_ItemTapped(object s, ItemTappedEventArgs e)
        {
            var firm = e.Item as Firm;

            await Navigation.PushAsync(new CompanyEditPage(firm.ID), false);
        }

        public class TestContextActionsCell : ViewCell
        {
            public TestContextActionsCell()
            {
                var grid = new Grid();
                grid.HorizontalOptions = LayoutOptions.Fill;
                grid.ColumnSpacing = 10;
                grid.RowSpacing = 0;
                grid.Padding = new Thickness(10);

                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // The first column is fixed at 35 units for the check mark. The rest is split
                // 30:60 between CustomerNo and Name. On a 375-wide cell that leaves 375 - 20
                // padding - 35 - 20 column spacing = 300, so the two columns get 100 and 200.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(35, GridUnitType.Absolute) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60, GridUnitType.Star) });

                var labelDefault = new Label { Text = "✔", FontSize = FontSize.Medium, HorizontalOptions = LayoutOptions.Start };
                // The check mark is visible only on rows whose Default property binds to true.
                labelDefault.SetBinding(IsVisibleProperty, "Default");
                grid.Children.Add(labelDefault, 0, 0);

                var labelCustomerID = new Label { FontSize = FontSize.Medium };
                labelCustomerID.SetBinding(Label.TextProperty, "CustomerNo");
                grid.Children.Add(labelCustomerID, 1, 0);

                var labelName = new Label { FontSize = FontSize.Medium };
                labelName.SetBinding(Label.TextProperty, "Name");
                grid.Children.Add(labelName, 2, 0);
                
                View = grid;
            }
        }
    }
}
