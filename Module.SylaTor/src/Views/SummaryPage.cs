/*
 * Shows a list of flight summaries, each row giving airline, flight number and passenger count,
 * with a Close button that pops the page. The list reads from an observable collection held by the
 * page, so adding to or removing from it updates the rows in place. The page starts busy, which
 * disables the list and runs the activity indicator through the shared IsBusy binding.
 */
using System;

using Xamarin.Forms;
using TorsaLin;
using TorsaLin.Data;
using TorsaLin.Views;
using TorsaLin.Data.Objects;
using System.Collections.ObjectModel;
using TorsaLin.ValueConverters;
using TorsaLin.ViewModels;

namespace Module.SylaTor.Views
{
    internal class SummaryPage : BaseView
    {
				private readonly IsBusyViewModel _model;
        private readonly ListView _flightListView;
        /// <summary>
        /// As the ListView's ItemsSource, changes to this collection appear in the list without
        /// ItemsSource being set again.
        /// </summary>
        private readonly ObservableCollection<FlightSummaryModel> _flights = new ObservableCollection<FlightSummaryModel>();

    		public SummaryPage() : base()
    				{
					// IsBusy starts true, so from the first display the list is disabled and the
					// indicator is visible and running.
					_model = new IsBusyViewModel() { Title = "Summary", IsBusy = true };
					BindingContext = _model;

					var layout = new StackLayout();

					_flightListView = new ListView()
					{
						VerticalOptions = LayoutOptions.FillAndExpand,
						ItemTemplate = new DataTemplate(typeof(FlightSummaryCell)),
						HasUnevenRows = true,
						ItemsSource = _flights,
					};
					_flightListView.SetBinding(IsEnabledProperty, nameof(_model.IsBusy), converter: new NegateBooleanConverter());
				layout.Children.Add(_flightListView);

				var activityIndicator = new ActivityIndicator();
					activityIndicator.SetBinding(IsVisibleProperty, nameof(_model.IsBusy));
					activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(_model.IsBusy));
				layout.Children.Add(activityIndicator);

				this.Content = layout;

					// Close pops this page without animation.
					ButtonBar.Add(new Button { Text = "Close", Command = new Command(async () => await Navigation.PopAsync(false)) }, ButtonColor.SecondaryButtonStyle);
    				}

        protected override void OnAppearing()
        {
        	base.OnAppearing();
        }

        /// <summary>
        /// Row data for FlightSummaryCell; the cell binds Airline, FlightNumber and Pax, and Year
        /// and DateOfFlight can only be set from within the assembly.
        /// </summary>
        internal class FlightSummaryModel
        {
        	public string Airline { get; set; }
        	public string FlightNumber { get; set; }
        	public int Pax { get; set; }
        	public int Year { get; internal set; }
        	public int DateOfFlight { get; internal set; }
        }

        internal class FlightSummaryCell : ViewCell
        {
        	public FlightSummaryCell()
        	{
        		var grid = new Grid()
        		{
        			ColumnSpacing = 5,
        			RowSpacing = 5,
        			Padding = 5,
        			HorizontalOptions = LayoutOptions.FillAndExpand,
        			RowDefinitions = {
        				new RowDefinition { Height = GridLength.Auto },
        			},
        			ColumnDefinitions = {
        				new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) },
        				new ColumnDefinition { Width = new GridLength(45, GridUnitType.Star) },
        				new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) },
        			},
        		};

        		// All three labels use one and a half times the Large font size.
        		var airlineLabel = new Label { FontSize = TorsaLin.FontSize.Large * 1.5 };
        		airlineLabel.SetBinding(Label.TextProperty, nameof(FlightSummaryModel.Airline));
        		grid.Children.Add(airlineLabel, 0, 0);

        		var flightNumberLabel = new Label { FontSize = TorsaLin.FontSize.Large * 1.5 };
        		flightNumberLabel.SetBinding(Label.TextProperty, nameof(FlightSummaryModel.FlightNumber));
        		grid.Children.Add(flightNumberLabel, 1, 0);

        		var paxLabel = new Label { FontSize = TorsaLin.FontSize.Large * 1.5 };
        		// Pax is an int, and the Text binding shows it as its string form.
        		paxLabel.SetBinding(Label.TextProperty, nameof(FlightSummaryModel.Pax));
        		grid.Children.Add(paxLabel, 2, 0);

        		View = grid;
        	}
        }
    }
}
