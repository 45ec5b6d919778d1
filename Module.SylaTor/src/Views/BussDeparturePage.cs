/*
 * Form for registering a bus departure. It shows the bus's fixed details and lets the user pick
 * departure and arrival dates and times. On confirmation it sends a departure event to the
 * business provider and then saves the times locally. An IsBusyViewModel drives the UI, disabling
 * the pickers and button and showing a spinner while the request runs. After success the page pops
 * itself, first removing a BussScanPage beneath it so navigation returns past the scan screen.
 */
namespace Module.SylaTor.Views
{
	using TorsaLin;
	using TorsaLin.ValueConverters;
	using TorsaLin.ViewModels;
	using TorsaLin.Views;
	using System;
	using System.Text;
	using Xamarin.Forms;

	class BussDeparturePage : BaseView
	{
		private readonly DatePicker _departureDate;
		private readonly TimePicker _departureTime;
		private readonly DatePicker _arrivalDate;
		private readonly TimePicker _arrivalTime;

		public BussDeparturePage(Buss buss)
		{
			var model = new IsBusyViewModel()
			{
				Title = Module.Current.Title
			};

			BindingContext = model;

			var layout = new StackLayout();

			var grid = new Grid()
			{
				HorizontalOptions = LayoutOptions.Fill,
				ColumnSpacing = 10,
				RowSpacing = 5,
				Padding = new Thickness(10),
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Auto },
					new ColumnDefinition { Width = GridLength.Star },
				},
			};
			layout.Children.Add(grid);

			grid.AddInfo("Buss number", $"{buss.BussNr}");
			grid.AddInfo("Phone", buss.Phone);
			grid.AddInfo("Departure", buss.Source);
			grid.AddInfo("Delay reason", buss.DelayReason?.Name);
			grid.AddSpacer(7);

			// Both pickers start at the current date and time, and their values are read only when
			// the button is pressed.
			_departureDate = new DatePicker()
			{
				Date = DateTime.Now
			};

			_departureTime = new TimePicker()
			{
				Time = DateTime.Now.TimeOfDay
			};

			// The converter negates IsBusy, so the pickers can be edited only while no request is
			// running.
			_departureDate.SetBinding(VisualElement.IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
			_departureTime.SetBinding(VisualElement.IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());

			grid.AddHeader("Departure");
			grid.AddView("Date", _departureDate);
			grid.AddView("Time", _departureTime);

			_arrivalDate = new DatePicker()
			{
				Date = DateTime.Now
			};

			_arrivalTime = new TimePicker()
			{
				Time = DateTime.Now.TimeOfDay
			};

			_arrivalDate.SetBinding(VisualElement.IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
			_arrivalTime.SetBinding(VisualElement.IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());

			grid.AddHeader("Arrival");
			grid.AddView("Date", _arrivalDate);
			grid.AddView("Time", _arrivalTime);

			var busy = new ActivityIndicator();
			busy.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
			busy.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
			layout.Children.Add(busy);

			Content = layout;

			var button = new Button()
			{
				Text = "Departure",
				Command = new Command(async () =>
				{
					var question = "Do you want to register departure for this bus?";
					// Declining returns before IsBusy is set, so nothing changes.
					if (!await DisplayAlert(Module.Current.Title, question, T("Button.Yes"), T("Button.No")))
						return;

					model.IsBusy = true;

					try
					{
						// Date holds midnight of the chosen day, so adding the picked TimeSpan
						// gives the full moment; for example, the 5th plus 14:30 yields the 5th at
						// 14:30.
						var departure = _departureDate.Date + _departureTime.Time;
						var arrival = _arrivalDate.Date + _arrivalTime.Time;

						// Convert.ToInt32 turns a null DelayReasonID into 0, while int.Parse
						// throws on an empty or non-numeric DepartmentID. Any such exception lands
						// in the catch and is shown to the user.
						var transaction = new SolviTo.Business.Models.Transaction
						{
							Type = SolviTo.Business.TransactionType.Event,
							Operation = new SolviTo.Business.Models.Operation()
							{
								ID = Module.OPERATION_ID_GROUND_TRANSPORT_DEPARTURE
							},
							Option = new SolviTo.Business.Models.TransactionOption() { ID = Convert.ToInt32( buss.DelayReasonID ) },
							Department = new SolviTo.Business.Models.Department()
							{
								ID = int.Parse(Module.Current.Configuration.GetString("DepartmentID", ""))
							},
							ParentID = buss.ID,
							TrackingNumber1 = buss.BussNr,
							TrackingNumber2 = buss.Seats,
							TrackingNumber3 = buss.ChildSeats,
							TrackingText1 = buss.Phone,
							TrackingText2 = buss.Source,
							TrackingText3 = buss.Destination,
							TrackingText4 = buss.RegNr,
							TrackingText5 = buss.Comment,
							Time = departure,
							DurabilityDate = arrival
						};

						await Module.Current.BusinessProvider.CreateTransaction(transaction);

						// The times are stored only after CreateTransaction completes without
						// throwing, so a failed request leaves the Buss row unchanged.
						buss.Departure = departure;
						buss.Arrival = arrival;

						Database.Update(buss);

						// Count - 2 is the page beneath this one. Removing it when it is a
						// BussScanPage makes the pop land on the page before the scan.
						var prevPage = Navigation.NavigationStack[Navigation.NavigationStack.Count - 2];
						if (prevPage is BussScanPage)
							Navigation.RemovePage(prevPage);

						await Navigation.PopAsync(false);
					}
					catch (Exception ex)
					{
						await DisplayAlert(T("Title.Error message"), ex.Message, T("Button.Ok"));
					}
					finally
					{
						// Re-enables the controls after both success and error.
						model.IsBusy = false;
					}
				}),
			};
			button.SetBinding(VisualElement.IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
			ButtonBar.Add(button, TorsaLin.ButtonColor.Color.Green);
		}
	}
}
