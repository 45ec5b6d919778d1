/*
 * Shows a list of bus transports that the user picks from to open a scan page, or adds a new one
 * to through an edit page. Each time the page appears the list is reloaded from the database. The
 * airport and country of the configured department are shown below the list. One IsBusy flag is
 * shared by the list, the activity indicator and the add button, so while the next page is being
 * built the controls are disabled and the spinner runs.
 */
using System;
using System.Text;

using Xamarin.Forms;

using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.Views;
using System.Threading.Tasks;
using TorsaLin.ValueConverters;
using TorsaLin.ViewModels;
using TorsaLin;

namespace Module.SylaTor.Views
{
    internal class RootPage : BaseView
    {
        private readonly IsBusyViewModel _model;
        private readonly Department _department;
			private readonly ListView _bussListView;

		public RootPage() : base()
        {
        	// On Android the back arrow is hidden, so leaving the page goes through the back
        	// button override below and its confirmation dialog.
        	if (Device.RuntimePlatform == Device.Android) NavigationPage.SetHasBackButton(this, false);

					_model = new IsBusyViewModel { Title = Module.Current.Title };
					BindingContext = _model;

					var layout = new StackLayout();

					_bussListView = new ListView() { VerticalOptions = LayoutOptions.FillAndExpand, ItemTemplate = new DataTemplate(typeof(BussCell)), HasUnevenRows = true };
					_bussListView.ItemTemplate.SetBinding(BussCell.HeaderProperty, nameof(Buss.Header));
					_bussListView.ItemTemplate.SetBinding(BussCell.DetailsProperty, nameof(Buss.Details));
					_bussListView.ItemTemplate.SetBinding(BussCell.DepartureProperty, nameof(Buss.Departure));
					_bussListView.ItemTemplate.SetBinding(BussCell.ArrivalProperty, nameof(Buss.Arrival));
					// While IsBusy is true the negated binding disables the list, so a second tap
					// can't start another page push before the first finishes.
					_bussListView.SetBinding(IsEnabledProperty, nameof(_model.IsBusy), converter: new NegateBooleanConverter());
					_bussListView.ItemSelected += async (s, e) =>
					{
						var item = e.SelectedItem as Buss;

						if (item == null) return;

						// Clearing the selection raises ItemSelected again with a null item, which
						// the check above ends early; it also lets the same row be tapped again
						// later.
						_bussListView.SelectedItem = null;
						_model.IsBusy = true;

						// The scan page is built on a thread-pool thread through Task.Run while
						// the spinner shows, then pushed without animation.
						var newPage = await Task.Run(() =>
						{
							return new BussScanPage(item.ID);
						});

						await this.Navigation.PushAsync(newPage, false);
						_model.IsBusy = false;
					};
						layout.Children.Add(_bussListView);

						var activityIndicator = new ActivityIndicator();
						activityIndicator.SetBinding(IsVisibleProperty, nameof(_model.IsBusy));
						activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(_model.IsBusy));
					layout.Children.Add(activityIndicator);

					var grid = new Grid()
					{
						HorizontalOptions = LayoutOptions.Fill,
						ColumnSpacing = 10,
						RowSpacing = 5,
						Padding = new Thickness(10),
						ColumnDefinitions = {
							new ColumnDefinition { Width = GridLength.Auto },
							new ColumnDefinition { Width = GridLength.Star },
						},

					};
				layout.Children.Add(grid);
				// The department ID comes from the module configuration with an empty-string
				// default; the null-conditional reads leave the Airport and Country values null
				// when no department or country is found.
				_department = BusinessLayer.GetDepartmentByID(Module.Current.Configuration.GetString("DepartmentID", ""));
					grid.AddInfo("Airport", _department?.Name);
					grid.AddInfo("Country", _department?.Country?.Name);
					grid.AddSpacer(7);

					this.Content = layout;

					var addButton = new Button { Text = "Add buss transport", Command = new Command(AddBussTransport) };
					addButton.SetBinding(IsEnabledProperty, nameof(_model.IsBusy), converter: new NegateBooleanConverter());
					ButtonBar.Add(addButton, ButtonColor.SecondaryButtonStyle);
        }
        protected override bool OnBackButtonPressed()
        {
        	Device.BeginInvokeOnMainThread(async () =>
        	{
        		var message = $"Do you want to exit {Module.Current.Title}";
        		var exit = await DisplayAlert(Module.Current.Title, message, T("Button.Yes"), T("Button.No"));
        		if (exit)
	        		await Navigation.PopAsync(false);
	        });
        	// Returning true blocks the default back navigation; the page is popped only after the
        	// user answers Yes.
        	return true;
        }
        protected override void OnAppearing()
        {
        	base.OnAppearing();

        	// The list is reloaded on every appearance, so buses added or changed on pushed pages
        	// show after navigating back.
        	_bussListView.ItemsSource = Database.GetBusses();
        }

		/// <summary>
		/// Same busy-flag pattern as the selection handler, but builds the edit page with null for
		/// a new entry; async void because it runs as a Command callback.
		/// </summary>
		async void AddBussTransport()
        {
					_model.IsBusy = true;

					var newPage = await Task.Run(() =>
					{
						return new BussEditPage(null);
					});

					await Navigation.PushAsync(newPage, false);
					_model.IsBusy = false;
        }
    }
}
