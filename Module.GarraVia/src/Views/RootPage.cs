/*
 * Builds a page where an operator picks an airline, flight number, ticket type, station and copy
 * count, then prints ticket labels. The constructor loads the department, the airlines and the
 * priced stations into readonly lists whose order matches the picker items, shifted by one for the
 * leading "none selected" entry. The Print button sets IsBusy, which disables the inputs through
 * bindings, and then calls Print. Print validates the inputs and runs PrintReceipt on a worker
 * thread, which prints each copy with a retry prompt and queues one transaction per printed copy.
 * Worker code changes UI state only through Device.BeginInvokeOnMainThread.
 */
using SolviTo.Business;
using TorsaLin;
using TorsaLin.Data;
using TorsaLin.Elements;
using TorsaLin.ValueConverters;
using Syvidex;
using Syvidex.Barcodes;
using BRIRIVO.Common;
using BRIRIVO.Common.Print;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Module.GarraVia.Views
{
	class RootPage : TorsaLin.Views.BaseView<RootPageViewModel>
	{
		/// <summary>
		/// Used as the operation ID on every transaction queued after a copy prints.
		/// </summary>
		const string OPERATION_ID_AIRPORT_EXPRESS_TICKET_PRINT = "Airport Express Ticket Print";

		#region Fields

		/// <summary>
		/// Airlines in picker order: picker item i+1 is _airlines[i], because item 0 is the "none
		/// selected" entry, and PrintReceipt relies on this offset.
		/// </summary>
		private readonly IList<TorsaLin.Data.Objects.Customer> _airlines;
		/// <summary>
		/// Stations in picker order with the same one-item offset; each Price1 is overwritten in
		/// the constructor with the price-group price.
		/// </summary>
		private readonly IList<TorsaLin.Data.Objects.Product> _stations;
		private readonly TorsaLin.Data.Objects.Department _department;

		private readonly IPrintService _printService;

		private readonly Picker _cmbAirline;
		private readonly ExtendedEntry _txtAirline;
		private readonly ExtendedEntry _txtFlight;
		private readonly Picker _cmbTicket;
		private readonly Picker _cmbStation;
		private readonly ExtendedEntry _txtCopies;

		private readonly AutomaticNextInput _automaticNextInput;
		#endregion

		#region Constructor

		public RootPage()
		{
			{
				Model.Title = TorsaLin.BaseModule<Module>.Current.Title;

				var layout = new StackLayout();
				{
					var grid = new Grid
					{
						HorizontalOptions = LayoutOptions.Fill,
						ColumnSpacing = 10,
						RowSpacing = 5,
						Padding = 10,
						ColumnDefinitions = {
							new ColumnDefinition { Width = GridLength.Auto },
							new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
						}
					};
					layout.Children.Add(grid);

					// Airport

					_department = TorsaLin.Data.BusinessLayer.GetDepartmentByID(TorsaLin.BaseModule<Module>.Current.Configuration.GetString("DepartmentID", ""));
					// Null-conditional access means a missing department shows " ()" instead of
					// throwing.
					grid.AddInfo("Airport", $"{_department?.Name} ({_department?.Info1})");

					// Country

					grid.AddInfo("Country", _department?.Country?.Name);

					grid.AddSpacer(7);

					// Airline

					_cmbAirline = new Picker
					{
						Title = "Airline"
					};
					_cmbAirline.Items.Add(T("NoneSelected"));
					_cmbAirline.SelectedIndex = 0;

					// The sorting setting is split on comma, colon or semicolon, then trimmed,
					// uppercased and stripped of blanks, so "ab; cd ,," becomes ["AB","CD"].
					var airlineSorting = TorsaLin.BaseModule<Module>.Current.Configuration.GetString("Airline.Sorting", "").Split(new char[] { ',', ':', ';' })
						.Select(x => x.Trim().ToUpper()).Where(x => x.Length > 0).ToList();
					var airlines = BusinessLayer.GetCustomers(new CustomerQuery { LimitToCurrentUser = true }, 0, 0, CustomerOrderBy.Name);
					// Customers without Info2 are dropped. The rest go first by the position of
					// their uppercased Info2 in the sorting list, with unlisted ones (IndexOf -1
					// mapped to int.MaxValue) last, and ties broken by Name. With ["CD","AB"], the
					// codes AB, CD and EF order as CD, AB, EF.
					_airlines = airlines.Where(x => !string.IsNullOrWhiteSpace(x.Info2))
						.Select(x => new { Airline = x, Order = airlineSorting.IndexOf(x.Info2.ToUpper())  })
						.OrderBy(x => x.Order < 0 ? int.MaxValue : x.Order).ThenBy(x => x.Airline.Name)
						.Select(x => x.Airline).ToList();
					
					foreach (var airline in _airlines)
						_cmbAirline.Items.Add(airline.Info2);

					grid.AddView("Airline", _cmbAirline);

					// Airline (replaces _cmbAirline when chosen from the menu)

					_txtAirline = new ExtendedEntry { SelectAllOnFocus = true, IsVisible = false };
					// The text entry takes the picker's grid cell and spans, so the menu can swap
					// the two in place by toggling visibility.
					Grid.SetColumnSpan(_txtAirline, Grid.GetColumnSpan(_cmbAirline));
					Grid.SetRowSpan(_txtAirline, Grid.GetRowSpan(_cmbAirline));
					grid.Children.Add(_txtAirline, Grid.GetColumn(_cmbAirline), Grid.GetRow(_cmbAirline));			

					// Flight Number

					_txtFlight = new ExtendedEntry() { Keyboard = Keyboard.Numeric };
					grid.AddView("Flight", _txtFlight);

					// Ticket

					_cmbTicket = new Picker
					{
						Title = "Ticket"
					};
					_cmbTicket.Items.Add(T("NoneSelected"));
					_cmbTicket.Items.Add("One-way");
					_cmbTicket.Items.Add("Round-trip");
					_cmbTicket.SelectedIndex = 0;

					grid.AddView("Ticket", _cmbTicket);

					// Station

					_cmbStation = new Picker
					{
						Title = "Station"
					};
					_cmbStation.Items.Add(T("NoneSelected"));
					_cmbStation.SelectedIndex = 0;

					var priceGroupID = TorsaLin.BaseModule<Module>.Current.Configuration.GetString("PriceGroupID", "");

					_stations = TorsaLin.Data.BusinessLayer.GetProducts((ProductQuery)null, new ProductLimit { PriceGroupID = priceGroupID });

					foreach (var station in _stations)
					{
						// Price1 becomes the first matching price-matrix price for this product
						// and price group, or null if there is none; the ticket price is computed
						// from this value.
						station.Price1 = BusinessLayer.GetPriceMatrices(new PriceMatrixQuery { ProductID = station.ID, PriceGroupID = priceGroupID }).FirstOrDefault()?.Price1;

						// A null price leaves just the name and a trailing space.
						_cmbStation.Items.Add($"{station.Name} {station.Price1}");
					}

					grid.AddView("Station", _cmbStation);

					grid.AddSpacer(1, Color.FromHex("CCCCCC"));

					// Copies

					_txtCopies = new ExtendedEntry { SelectAllOnFocus = true, Keyboard = Keyboard.Numeric };
					grid.AddView("Copies", _txtCopies);

					// Print

					_printService = new PrintService<Module>(this, TorsaLin.BaseModule<Module>.Current.BusinessProvider) { DepartmentID = TorsaLin.BaseModule<Module>.Current.Configuration.GetInteger("DepartmentID", 0) };
					grid.AddView(new PrintServiceInfo(_printService));

					grid.AddSpacer(7);

					// The status label and the progress bar are shown only while IsBusy is true.
					var statusInfo = grid.AddInfo("");
					statusInfo.SetBinding(Label.TextProperty, "Status");
					statusInfo.SetBinding(Label.IsVisibleProperty, "IsBusy");

					var statusProgressBar = new ProgressBar();
					statusProgressBar.SetBinding(ProgressBar.ProgressProperty, "Progress");
					statusProgressBar.SetBinding(ProgressBar.IsVisibleProperty, "IsBusy");
					layout.Children.Add(statusProgressBar);
				}
				Content = layout;

				var print = new Button
				{
					Text = "Print",
					Command = new Command(async () => { Model.IsBusy = true; await Print(); Model.IsBusy = false; })
				};
				ButtonBar.Add(print, TorsaLin.ButtonColor.Color.Blue);
			}

			// Inputs are registered in on-screen order, with the airline picker followed by its
			// text replacement; the three pickers pass skipIfSelectedIndexIsZero.
			_automaticNextInput = new AutomaticNextInput();
			_automaticNextInput.Add(_cmbAirline, skipIfSelectedIndexIsZero: true);
			_automaticNextInput.Add(_txtAirline);
			_automaticNextInput.Add(_txtFlight);
			_automaticNextInput.Add(_cmbTicket, skipIfSelectedIndexIsZero: true);
			_automaticNextInput.Add(_cmbStation, skipIfSelectedIndexIsZero: true);
			_automaticNextInput.Add(_txtCopies);

			// The negating converter disables each input while IsBusy is true.
			_cmbAirline.SetBinding(IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
			_txtAirline.SetBinding(IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
			_txtFlight.SetBinding(IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
			_cmbTicket.SetBinding(IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
			_cmbStation.SetBinding(IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());

			_txtCopies.SetBinding(IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());

			ToolbarItems.Add(new ToolbarItem(T("Menu"), TorsaLin.Icons.Toolbar.MoreVertical, Menu, priority: 0));
		}

		/// <summary>
		/// The result is compared with the same strings passed to the sheet, so Cancel or
		/// dismissing matches neither branch and does nothing. Switching to the text entry is
		/// one-way: nothing here shows the picker again.
		/// </summary>
		private async void Menu()
		{
			var result = await DisplayActionSheet(T("Menu"), T("Cancel"), null, "XX-Airline", T("Select printer"));

			if (result == T("Select printer"))
			{
				await _printService.SelectPrinter();
			}
			else if (result == "XX-Airline")
			{
				_cmbAirline.IsVisible = false;
				_txtAirline.IsVisible = true;
			}
		}
		#endregion

		#region Overriden Methods
		/// <summary>
		/// The first input is focused before printer initialization starts. An initialization
		/// failure is shown as an alert, and the finally block clears IsBusy either way.
		/// </summary>
		protected override async void OnAppearing()
		{
			base.OnAppearing();

			_automaticNextInput.Focus();
			
			try
			{
				Model.IsBusy = true;
				await _printService.Initialize();
			}
			catch (Exception ex)
			{
				await DisplayAlert(T("Title.Error message"), ex.Message, T("Button.Ok"));
			}
			finally
			{
				Model.IsBusy = false;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Checks run in order, and the first failing check shows an alert and returns without
		/// printing.
		/// </summary>
		private async Task Print()
		{
			if (_printService.Printer == null)
			{
				await DisplayAlert(T("Title.Error message"), "No printer selected", T("Button.Ok"));
				return;
			}

			// The picker is checked only while it is visible; once the menu has swapped it out,
			// the text entry is checked instead and needs at least two characters.
			if (_cmbAirline.IsVisible && _cmbAirline.SelectedIndex == 0)
			{
				await DisplayAlert(T("Title.Error message"), T("Text.Airline not selected"), T("Button.Ok"));
				return;
			}

			if (_txtAirline.IsVisible)
			{
				if (string.IsNullOrWhiteSpace(_txtAirline.Text) || _txtAirline.Text.Length < 2)
				{
					await DisplayAlert(T("Title.Error message"), T("Text.Airline not selected"), T("Button.Ok"));
					return;
				}
			}

			// PadLeft only lengthens, so this rejects blank entries and entries longer than four
			// characters: "12" pads to "0012" and passes, while "12345" fails.
			if (string.IsNullOrWhiteSpace(_txtFlight.Text) || _txtFlight.Text.PadLeft(4, '0').Length != 4)
			{
				await DisplayAlert(T("Title.Error message"), T("Text.Flight number is missing"), T("Button.Ok"));
				return;
			}

			if (_cmbTicket.SelectedIndex == 0)
			{
				await DisplayAlert(T("Title.Error message"), T("Text.Ticket not selected"), T("Button.Ok"));
				return;
			}

			if (_cmbStation.SelectedIndex == 0)
			{
				await DisplayAlert(T("Title.Error message"), T("Text.Station not selected"), T("Button.Ok"));
				return;
			}

			if (string.IsNullOrWhiteSpace(_txtCopies.Text) || _txtCopies.Text.ToInt32() <= 0)
			{
				await DisplayAlert(T("Title.Error message"), T("Text.Copies is missing"), T("Button.Ok"));
				return;
			}

			// Task.Run unwraps the async lambda, so this awaits the whole print run off the UI
			// thread.
			await Task.Run(() => PrintReceipt());
		}

		private async Task PrintReceipt()
		{
			var parameters = new PrintLabelReportParameters
			{
				ReportID = TorsaLin.BaseModule<Module>.Current.Configuration.GetInteger(_printService.IsPrinterLocal ? "Local.ReportID" : "Remote.ReportID", 0)
			};

			var date = DateTime.Now;
			// Tickets stay valid for Valid.Hours after now, with a default of 24.
			var valid = date.AddHours(TorsaLin.BaseModule<Module>.Current.Configuration.GetInteger("Valid.Hours", 24));
			var station = _stations[_cmbStation.SelectedIndex - 1];
			// A typed airline gets its uppercased text as both Info2 and Name, and ID "0".
			var airline = _cmbAirline.IsVisible ? _airlines[_cmbAirline.SelectedIndex - 1] : new TorsaLin.Data.Objects.Customer { Info2 = _txtAirline.Text.ToUpper(), Name = _txtAirline.Text.ToUpper(), ID = "0"  };
			var ticket = _cmbTicket.SelectedIndex == 1 ? "One-way" : "Round-trip";
			// Index 1 is one-way and index 2 is round-trip, so the price is multiplied by 1 or 2:
			// a station price of 12.50 gives 25.00 round-trip. A null Price1 keeps the price null
			// and leaves PRICE empty.
			var price = station.Price1 * _cmbTicket.SelectedIndex;

			parameters.CustomParameters.Add("AIRPORT", _department?.Name);
			parameters.CustomParameters.Add("AIRPORTCODE", _department?.Info1);
			parameters.CustomParameters.Add("CURRENCY", _department?.Country?.Currency);
			parameters.CustomParameters.Add("STATION", station.Name);
			parameters.CustomParameters.Add("STATIONID", station.ID);
			parameters.CustomParameters.Add("DATE1", date.ToString("yyyy-MM-dd"));
			parameters.CustomParameters.Add("DATE2", date.ToString("yyyyMMdd"));
			parameters.CustomParameters.Add("PRICE", $"{price?.ToString("F2")}");
			parameters.CustomParameters.Add("TICKETTYPE", $"{_cmbTicket.SelectedIndex}");
			parameters.CustomParameters.Add("TICKET", ticket);
			parameters.CustomParameters.Add("AIRLINE", airline.Info2);
			parameters.CustomParameters.Add("FLIGHT", _txtFlight.Text);
			parameters.CustomParameters.Add("ROUTELINE1", $"{_department?.Name} – {station.Name}");
			// A second route line, in the reverse direction, is added only for round-trip tickets.
			if (_cmbTicket.SelectedIndex == 2) parameters.CustomParameters.Add("ROUTELINE2", $"{station.Name} – {_department?.Name}");

			try
			{
				var copies = _txtCopies.Text.ToInt32();

				for (int copy = 0; copy < copies; copy++)
				{
					var current = copy + 1;
					// current is copied per iteration so the posted lambda sees its own number;
					// copy 2 of 4 sets progress 0.5.
					Device.BeginInvokeOnMainThread(() => { Model.Progress = (double)current / copies; Model.Status = $"Printing receipt {current} of {copies}"; });

					// Each copy draws a new counter value, pads it to 12 digits, passes it to
					// Barcode.GetCheckSum and adds the prefix. Writing it into the shared
					// parameters under the same key gives each copy its own serial.
					var serialNumber = await TorsaLin.BaseModule<Module>.Current.BusinessProvider.GetCounter("DALTALIN");
					var serial = $"DALTALIN{Barcode.GetCheckSum(serialNumber.ToString().PadLeft(12, '0'))}";
					parameters.CustomParameters["DALTALIN"] = serial;

					List<string> errors = new List<string>(10);
					// The loop reprints the same copy for as long as the user chooses Retry after
					// a print error.
					do
					{
						errors.Clear();
						try
						{
							await _printService.Print(parameters);
						}
						catch (OperationCanceledException)
						{
							// Cancellation is rethrown so the outer handler can report it as
							// Cancelled and stop all remaining copies.
							throw;
						}
						catch (Exception ex)
						{
							errors.Add(ex.Message);
						}

						if (errors.Any())
						{
							// The completion source carries the main-thread dialog answer back to
							// this worker loop.
							TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();
							Device.BeginInvokeOnMainThread(async () =>
							{
								bool retry = await DisplayAlert("Error", String.Join(", ", errors), "Retry", "Abort");
								tcs.SetResult(retry);
							});

							// true means Retry; false throws and stops all remaining copies.
							if (!await tcs.Task) throw new TaskCanceledException();
						}
					}
					while (errors.Any());

					// A transaction is queued only after its copy prints. All copies share the
					// same date, validity, price and Quantity 1. The department ID is parsed from
					// the string setting, and any parse exception goes to the general catch below.
					TorsaLin.BaseModule<Module>.Current.TransactionManager.Queue(new SolviTo.Business.Models.Transaction
					{
						Type = SolviTo.Business.TransactionType.AIRPORT_EXPRESS_TICKET_PRINT,
						Time = date,
						DurabilityDate = valid,
						Info1 = ticket,
						Info2 = $"{_cmbTicket.SelectedIndex}",
						Info3 = _txtFlight.Text.PadLeft(4, '0'),
						Product = new SolviTo.Business.Models.Product { ID = station.ID, Name = station.Name },
						Actor = new SolviTo.Business.Models.Actor { ID = airline.ID.ToInt32(), Name = airline.Name },
						Quantity = 1,
						Price = price,
						Department = new SolviTo.Business.Models.Department { ID = Int32.Parse(TorsaLin.BaseModule<Module>.Current.Configuration.GetString("DepartmentID", "")) },
						Serial = serial,
						Operation = new SolviTo.Business.Models.Operation { ID = OPERATION_ID_AIRPORT_EXPRESS_TICKET_PRINT }
					});
				}

				// "Finished" stays visible for 1.25 seconds before the button command clears
				// IsBusy and hides the status.
				Device.BeginInvokeOnMainThread(() => { Model.Status = "Finished"; });
				await Task.Delay(1250);
			}
			catch (OperationCanceledException)
			{
				// This is reached when the user aborts the retry prompt or when the print service
				// cancels.
				Device.BeginInvokeOnMainThread(() => { Model.Status = "Cancelled"; });
				await Task.Delay(1250);
			}
			catch (Exception ex)
			{
				// Any other error is shown on the main thread without a delay.
				Device.BeginInvokeOnMainThread(async () => await DisplayAlert(T("Title.Error message"), ex.Message, T("Button.Ok")));
			}
		}
		#endregion
	}
}
