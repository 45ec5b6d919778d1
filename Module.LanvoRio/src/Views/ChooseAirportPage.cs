/*
 * Provides a search-and-pick page for an airport. The caller awaits the TaskCompletionSource,
 * which OnPopped completes with the tapped airport or with null. The list loads on the first
 * appearance and again on each search-button press. It queries Database.GetAirports on a
 * background task, while a thin bar bound to IsBusy shows that loading is in progress.
 */
using TorsaLin;
using TorsaLin.Elements;
using TorsaLin.ValueConverters;
using TorsaLin.Views;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Module.LanvoRio.Views
{
    class ChooseAirportPage : BaseView
    {
        private readonly TaskCompletionSource<Airport> _tcs;
        private readonly TorsaLin.ViewModels.IsBusyViewModel _model;
        private Airport _selectedAirport;
        /// <summary>
        /// Limits focusing and the first load to the first appearance, so showing the page again
        /// does not reload the list.
        /// </summary>
        private bool _appeared;
        private readonly ExtendedSearchBar _searchBar;
        private readonly ListView _listViewAirports;

        public ChooseAirportPage(TaskCompletionSource<Airport> tcs)
        {
            _tcs = tcs;

            _model = new TorsaLin.ViewModels.IsBusyViewModel
            {
                Title = "Choose destination airport",
            };
            BindingContext = _model;

            _searchBar = new ExtendedSearchBar();
            _searchBar.SearchButtonPressed += async (s, e) => await LoadAirports();

            _listViewAirports = new ListView();
            _listViewAirports.ItemTemplate = new DataTemplate(typeof(TextCell));
            _listViewAirports.ItemTemplate.SetBinding(TextCell.TextProperty, nameof(Airport.ID));
            _listViewAirports.ItemTemplate.SetBinding(TextCell.DetailProperty, nameof(Airport.Name));
            _listViewAirports.ItemTemplate.SetValue(TextCell.TextColorProperty, Color.Black);
            _listViewAirports.HasUnevenRows = true;
            _listViewAirports.ItemTapped += AirportTapped;

            var busyIndicator = new BoxView { HeightRequest = 3, Color = Color.Blue };
            // This binding replaces the Blue set above and converts IsBusy to one of the two
            // colours.
            busyIndicator.SetBinding(BoxView.ColorProperty, nameof(TorsaLin.ViewModels.IsBusyViewModel.IsBusy), BindingMode.Default, new BooleanToColorConverter(Color.FromHex("CCCCCC"), Color.Blue));

            var layout = new StackLayout
            {
                Spacing = 0,
                Children = {
                    _searchBar,
                    busyIndicator,
                    _listViewAirports
                }
            };

            Content = layout;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if(!_appeared)
            {
                _appeared = true;
                _searchBar.Focus();
                await LoadAirports();
            }
        }

        private async void AirportTapped(object sender, ItemTappedEventArgs e)
        {
            // Any tapped item that is not an Airport leaves the selection null and keeps the page
            // open.
            _selectedAirport = e.Item as Airport;
            if(_selectedAirport != null)
            {
                await Navigation.PopAsync(false);
            }
            // Clearing the selection removes the row highlight and lets the same row be tapped
            // again.
            _listViewAirports.SelectedItem = null;
        }

        private async Task LoadAirports()
        {
            _model.IsBusy = true;
            // The query runs off the UI thread, and the await resumes on the UI context before
            // ItemsSource is set. Empty search text returns every airport, ordered by name.
            var airports = await Task.Run(() => Database.GetAirports(_searchBar.Text));
            _listViewAirports.ItemsSource = airports;
            _model.IsBusy = false;
        }

        protected override void OnPopped()
        {
            // The result is null when the page is left without tapping an airport.
            _tcs.SetResult(_selectedAirport);
        }
    }
}
