/*
 * Shows one bus record loaded from the local database, lists the boarding-pass scans attached to
 * it and records new scans as transactions through the business provider. Scans arrive through
 * OnBarcodeEvent (hardware scanner or the camera button) or through ManualPage, which hands back a
 * PNR and name through a task that completes when that page is popped. Each scan path writes a
 * scan transaction and then refreshes the list and free-seat count. IsBusy on the shared view
 * model disables the bound buttons during work and makes OnBarcodeEvent and EditBuss ignore input.
 * Once the bus has a Departure value, the scan, manual and departure buttons are not added and
 * barcode events are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SolviTo.Business;
using SolviTo.Business.Filter;
using SolviTo.Business.Models;
using BRIRIVO.Common;
using TorsaLin;
using TorsaLin.Barcode;
using TorsaLin.ValueConverters;
using TorsaLin.Views;
using Xamarin.Forms;

namespace Module.SylaTor.Views
{
	class BussScanPage : BaseView
	{
		/// <summary>
		/// Kept so OnAppearing can reload the bus, and used as the ParentID and TrackingNumber1
		/// filter when loading scans.
		/// </summary>
		private readonly int _id;
		/// <summary>
		/// Replaced on every OnAppearing, so the labels reflect the database after returning from a
		/// pushed page.
		/// </summary>
		private Buss _buss;
		private readonly TorsaLin.ViewModels.IsBusyViewModel _model;

		private readonly Label _lblBussNr;
		private readonly Label _lblRegNr;
		private readonly Label _lblSeats;
		private readonly Label _lblChildSeats;
		private readonly Label _lblPhone;
		private readonly Label _lblSource;
		private readonly Label _lblDelayReason;
		private readonly ListView _listView;

		public BussScanPage(int id)
		{
			this._id = id;
			// This first load only decides which rows and buttons exist; label texts are filled in
			// OnAppearing, and the seats label is filled in UpdateFlightList.
			this._buss = Database.GetBussByID(this._id);

			this._model = new TorsaLin.ViewModels.IsBusyViewModel() { Title = Module.Current.Title };
			this.BindingContext = this._model;

			var view = new StackLayout();
			var grid = new Grid
			{
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.Fill,
				ColumnSpacing = 10,
				RowSpacing = 5,
				Padding = new Thickness(10),
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Auto },
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
				}
			};
			view.Children.Add(grid);

			this._lblBussNr = grid.AddInfo("Buss number", string.Empty);
			this._lblRegNr = grid.AddInfo("RegNr", string.Empty);
			this._lblSeats = grid.AddInfo("Seats", string.Empty);
			this._lblChildSeats = grid.AddInfo("Child seats", string.Empty);
			this._lblPhone = grid.AddInfo("Phone", string.Empty);
			this._lblSource = grid.AddInfo("Departure", string.Empty);
			this._lblDelayReason = grid.AddInfo("Delay reason", string.Empty);

			// These two rows are fixed at construction. Arrival must have a value whenever
			// Departure does, because .Value is read without a check.
			if (this._buss.Departure != null)
			{
				grid.AddInfo("Departed at", this._buss.Departure.Value.ToString("dd'.'MM'.'yyyy HH'.'mm"));
				grid.AddInfo("Arrival at", this._buss.Arrival.Value.ToString("dd'.'MM'.'yyyy HH'.'mm"));
			}

			this._listView = new ListView
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				ItemTemplate = new DataTemplate(typeof(FlightCell)),
				HasUnevenRows = true
			};

			// Clearing the selection right away keeps rows from staying highlighted, so the list
			// is display only.
			this._listView.ItemSelected += (s, e) =>
			{
				this._listView.SelectedItem = null;
			};

			view.Children.Add(new BoxView() { HeightRequest = 1, Color = Color.FromHex("cccccc") });
			view.Children.Add(this._listView);

			this.Content = view;

			// The camera scan button appears only for camera scanning and before departure; other
			// scanner types deliver codes through OnBarcodeEvent.
			if (this._buss.Departure == null && TorsaLin.Application.Instance.Configuration.GetInteger("Scanner.Type", 0) == (int)ScannerType.CameraScanning)
			{
				var btnScan = new Button
				{
					Text = "Scan",
					Command = new Command(async () =>
					{
						// Only a non-null result is passed on. It is wrapped as a Barcode so it
						// takes the same path as hardware scans.
						var code = await BarcodeScanner.Scan(this.Navigation);
						if (code != null) await this.OnBarcodeEvent(new Barcode { BarcodeData = code });
					})
				};
				this.ButtonBar.Add(btnScan);
				btnScan.SetBinding(IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
			}

			if (this._buss.Departure == null)
			{
				var btnManual = new Button
				{
					Text = "Manual",
					Command = new Command(async () =>
					{
						// Result completes when ManualPage is popped, with null if it was left
						// without saving.
						var page = new ManualPage();
						await this.Navigation.PushAsync(page, false);
						var entry = await page.Result;
						// Departure is checked against the current _buss, which OnAppearing
						// replaces when this page shows again.
						if (entry != null && this._buss.Departure == null)
						{
							try
							{
								this._model.IsBusy = true;

								// The counter is padded to 12 digits, for example 42 becomes
								// "000000000042". It is passed through GetCheckSum and prefixed
								// with "SASGT" to form the serial.
								var counter = await Module.Current.BusinessProvider.GetCounter("SASGT");
								var serial = ("SASGT" + Syvidex.Barcodes.Barcode.GetCheckSum(counter.ToString().PadLeft(12, '0')));
								// A manual scan has no Batch, so the Batch-keyed duplicate lookup
								// in OnBarcodeEvent never finds it. The PNR goes in TrackingText5
								// and the name in Info1, where TransactionWrapper reads them.
								Transaction transaction = new Transaction
								{
									Type = TransactionType.Default,
									Operation = new Operation { ID = Module.OPERATION_ID_GROUND_TRANSPORT_SCAN },
									ParentID = this._buss.ID,
									Serial = serial,
									Batch = null,
									TrackingNumber1 = null,
									TrackingText1 = null,
									TrackingText2 = null,
									TrackingText3 = null,
									TrackingText4 = null,
									TrackingText5 = entry.Item1,
									Info1 = entry.Item2,
									Info2 = null,
									Info3 = null,
									Quantity = 1.0
								};
								await Module.Current.BusinessProvider.CreateTransaction(transaction);
								Toast.Success("Boarding pass scanned");
								// UpdateFlightList is async void and not awaited, so the finally
								// below clears IsBusy while the refresh may still be running. The
								// refresh sets IsBusy again itself.
								this.UpdateFlightList();
							}
							catch (Exception e)
							{
								await this.DisplayAlert(this.T("Title.Error message"), e.Message, this.T("Button.Ok"));
							}
							finally
							{
								this._model.IsBusy = false;
							}
						}
					})
				};
				this.ButtonBar.Add(btnManual, TorsaLin.ButtonColor.Color.Cancel);
				btnManual.SetBinding(IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());

				var btnDeparture = new Button
				{
					Text = "Departure",
					Command = new Command(async () =>
					{
						await this.Navigation.PushAsync(new BussDeparturePage(this._buss), false);
					})
				};
				btnDeparture.SetBinding(IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
				this.ButtonBar.Add(btnDeparture, TorsaLin.ButtonColor.Color.MainTheme);
			}


			// Edit is added in every state, including after departure, and EditBuss ignores it
			// while busy.
			this.ToolbarItems.Add(new ToolbarItem(
				this.T("Edit"),
				TorsaLin.Icons.Toolbar.Edit,
				() => this.EditBuss(),
				ToolbarItemOrder.Default));
		}

		private async void EditBuss()
		{
			if (!this._model.IsBusy)
			{
				await this.Navigation.PushAsync(new BussEditPage(this._buss), false);
			}
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			this._buss = Database.GetBussByID(this._id);

			this._lblBussNr.Text = this._buss.BussNr.ToString();
			this._lblRegNr.Text = this._buss.RegNr;
			this._lblChildSeats.Text = this._buss.ChildSeats.ToString();
			this._lblPhone.Text = this._buss.Phone;
			// Source and destination are joined with an en dash.
			this._lblSource.Text = $"{this._buss.Source}–{this._buss.Destination}";
			// With no delay reason the label text becomes null.
			this._lblDelayReason.Text = this._buss.DelayReason?.Name;

			this.UpdateFlightList();
		}


		/// <summary>
		/// The whole body is skipped while busy, so a scan that arrives during processing is
		/// dropped, not queued. The early returns inside the try still run the finally and reset
		/// IsBusy.
		/// </summary>
		protected override async Task OnBarcodeEvent(Barcode barcode)
		{
			if (!this._model.IsBusy)
			{
				try
				{
					this._model.IsBusy = true;

					barcode.BarcodeData = barcode.BarcodeData.Trim();
					if (this._buss.Departure != null) return;

					BoardingPass boardingPass;
					try
					{
						// Any parse failure is treated as a non-boarding-pass code and ignored
						// silently.
						boardingPass = BoardingPass.Parse(barcode.BarcodeData);
					}
					catch { return; } // Not a boarding pass, do nothing

					// Keeps legs departing from the bus Source, compared case-insensitively. Each
					// leg gets a display ID with the flight number padded to 4 digits, for example
					// carrier "SK" and flight "12" give "SK-0012".
					var legs = boardingPass.Legs.Where(x => x.FromAirport.ToUpper() == this._buss.Source.ToUpper()).Select(x => new { ID = x.Carrier + "-" + x.FlightNumber.PadLeft(4, '0'), Leg = x }).ToArray();
					if (legs.Length == 0)
					{
						Sound.Error();
						string message = $"None of the flights ({string.Join(",", boardingPass.Legs.Select(x => x.FlightCode))}) in the boarding pass is departing from {this._buss.Source}";
						await this.DisplayAlert(this.T("Title.Error message"), message, this.T("Button.Ok"));
						return;
					}

					// The first leg is used when it is the only match. With several matches the
					// user picks one by its ID.
					var leg = legs.First().Leg;
					if (legs.Length > 1)
					{
						string id = await this.DisplayActionSheet(this.T("Select flight"), this.T("Cancel"), null, legs.Select(x => x.ID).ToArray());
						// Either the translated cancel text or null counts as cancelling; both end
						// at the leg == null return.
						if (id == this.T("Cancel") || id == null)
						{
							// Cancel
							leg = null;
						}
						else
						{
							// If two legs share an ID, the first one wins.
							leg = legs.Where(x => x.ID == id).FirstOrDefault()?.Leg;
						}
					}
					if (leg == null) return;

					// Batch identifies one passenger leg by PNR, date, carrier, flight number,
					// check-in sequence and origin. It must stay identical to the Batch built for
					// the new transaction below, or duplicates go undetected.
					var filter = new TransactionListFilter
					{
						Type = TransactionType.Default,
						Batch = $"{leg.PNR}-{leg.DateOfFlight}-{leg.Carrier}-{leg.FlightNumber}-{leg.CheckinSequenceNumber}-{leg.FromAirport}"
					};
					var transactions = await Module.Current.BusinessProvider.GetTransactionList(filter);
					// A scan is active when no cancel transaction in the same result has a
					// ParentID pointing at it. Cancel transactions copy the scan's Batch, so the
					// same query returns them.
					var existingList = transactions
						.Where(x => x.Operation?.ID == Module.OPERATION_ID_GROUND_TRANSPORT_SCAN)
						.Where(x => transactions.Where(p => p.ParentID == x.ID && p.Operation?.ID == Module.OPERATION_ID_GROUND_TRANSPORT_SCAN_CANCEL).Count() == 0)
						.ToList();
					var scanTransaction = existingList.FirstOrDefault();
					if (scanTransaction != null)
					{
						Sound.Error();
						// The scan belongs to a different bus (or none), so the user may move the
						// passenger here by cancelling the old scans.
						if (scanTransaction.ParentID != this._buss.ID)
						{
							if (await this.DisplayAlert(Module.Current.Title, "Already scanned onto another bus", "Change bus", this.T("Button.Cancel")))
							{
								// Cancel existing transactions
								foreach (var x in existingList.Where(x => x.ParentID != this._buss.ID || x.ParentID == null))
								{
									await Module.Current.BusinessProvider.CreateTransaction(new Transaction
									{
										Type = TransactionType.Default,
										Operation = new Operation { ID = Module.OPERATION_ID_GROUND_TRANSPORT_SCAN_CANCEL },
										ParentID = x.ID,
										Batch = x.Batch,
										TrackingNumber1 = x.ParentID
									});
								}
								// Clearing it makes the code fall through to create a new scan for
								// this bus.
								scanTransaction = null;
							}
							else return;
						}
						else
						{
							// An active scan already exists on this bus, so nothing is created.
							await this.DisplayAlert(Module.Current.Title, "Already scanned onto bus", this.T("Button.Ok"));
							return;
						}
					}

					if (scanTransaction == null)
					{
						var counter = await Module.Current.BusinessProvider.GetCounter("SASGT");
						var serial = ("SASGT" + Syvidex.Barcodes.Barcode.GetCheckSum(counter.ToString().PadLeft(12, '0')));
						// Uses the same serial scheme as the manual path. Convert.ToInt32 on
						// DateOfFlight throws for a non-numeric value, and the outer catch shows
						// that as an alert.
						scanTransaction = new Transaction
						{
							Type = TransactionType.Default,
							Operation = new Operation { ID = Module.OPERATION_ID_GROUND_TRANSPORT_SCAN },
							ParentID = this._buss.ID,
							Serial = serial,
							Batch = $"{leg.PNR}-{leg.DateOfFlight}-{leg.Carrier}-{leg.FlightNumber}-{leg.CheckinSequenceNumber}-{leg.FromAirport}",
							TrackingNumber1 = Convert.ToInt32(leg.DateOfFlight),
							TrackingText1 = leg.Carrier,
							TrackingText2 = leg.FlightNumber,
							TrackingText3 = leg.FromAirport,
							TrackingText4 = leg.ToAirport,
							TrackingText5 = leg.PNR,
							Info1 = boardingPass.PassengerName,
							Info2 = leg.CheckinSequenceNumber,
							Info3 = leg.CompartmentCode,
							Quantity = 1.0
						};
						await Module.Current.BusinessProvider.CreateTransaction(scanTransaction);
					}
					Toast.Success("Boarding pass scanned");
					this.UpdateFlightList();
				}
				catch (Exception ex)
				{
					await this.DisplayAlert(this.T("Title.Error message"), ex.Message, this.T("Button.Ok"));
				}
				finally
				{
					this._model.IsBusy = false;
				}
			}
		}

		/// <summary>
		/// Loads scans on a worker thread, then updates the labels and list on the calling thread.
		/// IsBusy stays set for the whole run.
		/// </summary>
		private async void UpdateFlightList()
		{
			this._model.IsBusy = true;

			var scanList = await Task.Run(async () =>
			{
				try
				{
					var scanTransactions = await Module.Current.BusinessProvider.GetTransactionList(new TransactionListFilter { Type = TransactionType.Default, OperationID = Module.OPERATION_ID_GROUND_TRANSPORT_SCAN, ParentID = this._id });
					var canceledTransactions = await Module.Current.BusinessProvider.GetTransactionList(new TransactionListFilter { Type = TransactionType.Default, OperationID = Module.OPERATION_ID_GROUND_TRANSPORT_SCAN_CANCEL, TrackingNumber1 = this._id });
					// Collects the IDs of cancelled scans; a cancel with a null ParentID maps to
					// 0.
					var cancelList = new HashSet<int>(canceledTransactions.Select(cancel => cancel.ParentID ?? 0).Distinct());
					return scanTransactions.Where(scan => !cancelList.Contains(scan.ID)).ToList();
				}
				catch (Exception e)
				{
					// The error is shown on the main thread and an empty list is returned, so the
					// seats label then shows full capacity.
					Device.BeginInvokeOnMainThread(async () =>
					{
						await this.DisplayAlert(this.T("Title.Error message"), e.Message, this.T("Button.Ok"));
					});
				}
				return new List<Transaction>();
			});

			// Shows free seats over total, for example Seats 50 with 12 active scans gives "38 /
			// 50".
			this._lblSeats.Text = $"{this._buss.Seats - scanList.Count()} / {this._buss.Seats}";
			var scanWrappers = scanList
				.OrderBy(x => x.ID)
				.Select(x => new TransactionWrapper(x))
				.ToList();
			this._listView.ItemsSource = scanWrappers;
			if (scanWrappers.Any())
			{
				// Rows are ordered by ID, so this scrolls to the most recently created scan.
				this._listView.ScrollTo(scanWrappers.Last(), ScrollToPosition.End, true);
			}

			this._model.IsBusy = false;
		}
	}

	/// <summary>
	/// Adapts a Transaction to the Header and Details properties that FlightCell binds to.
	/// </summary>
	class TransactionWrapper
	{
		private readonly Transaction _transaction;

		public TransactionWrapper(Transaction transaction)
		{
			this._transaction = transaction;
		}

		public string Header => $"{this._transaction.Info1}";
		/// <summary>
		/// Carrier and flight number are joined without a space, followed by a space and the PNR
		/// field.
		/// </summary>
		public string Details => $"{this._transaction.TrackingText1}{this._transaction.TrackingText2} {this._transaction.TrackingText5}";
	}

	class FlightCell : ViewCell
	{
		public FlightCell()
		{
			var lblHeader = new Label { FontSize = FontSize.Large };
			lblHeader.SetBinding(Label.TextProperty, nameof(TransactionWrapper.Header));
			var lblDetails = new Label { FontSize = FontSize.Medium };
			lblDetails.SetBinding(Label.TextProperty, nameof(TransactionWrapper.Details));

			this.View = new StackLayout
			{
				Padding = 5,
				Spacing = 5,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Orientation = StackOrientation.Vertical,
				Children = {
					lblHeader,
					lblDetails
				}
			};
		}
	}

	/// <summary>
	/// A form for a PNR and a name, shown by BussScanPage when the Manual button is pressed. It
	/// reports its result through the Result task instead of a callback.
	/// </summary>
	class ManualPage : BaseView<TorsaLin.ViewModels.BaseViewModel>
	{
		private readonly Entry _txtPnr;
		private readonly Entry _txtName;

		private Tuple<string, string> _result;
		/// <summary>
		/// Completed in OnPopped, so Result resolves whether the page closes by Save or by back
		/// navigation.
		/// </summary>
		private readonly TaskCompletionSource<Tuple<string, string>> _taskCompletionSource = new TaskCompletionSource<Tuple<string, string>>();

		public ManualPage()
		{
			this.Model.Title = "Manual add";

			var grid = GridExtensions.CreateGrid();

			this._txtPnr = new Entry();
			grid.AddView("PNR", this._txtPnr);

			this._txtName = new Entry();
			grid.AddView("Name", this._txtName);

			this.Content = grid;

			var btnSave = new Button { Text = this.T("Save"), Command = new Command(this.Save) };
			this.ButtonBar.Add(btnSave, TorsaLin.ButtonColor.Color.MainTheme);
		}

		private async void Save()
		{
			// The PNR is required, while the name may be empty or null.
			if (string.IsNullOrWhiteSpace(this._txtPnr.Text))
			{
				await this.DisplayAlert(this.T("Title.Error message"), "Pnr not set to valid value", this.T("Button.Ok"));
				return;
			}

			// The PNR is upper-cased before it is stored; popping the page then completes Result
			// through OnPopped.
			this._result = new Tuple<string, string>(this._txtPnr.Text.ToUpper(), this._txtName.Text);
			await this.Navigation.PopAsync(false);
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			this._txtPnr.Focus();
		}

		protected override void OnPopped()
		{
			base.OnPopped();
			// Popping without Save leaves _result null. TrySetResult ignores any completion after
			// the first.
			this._taskCompletionSource.TrySetResult(this._result);
		}

		public Task<Tuple<string, string>> Result => this._taskCompletionSource.Task;
	}
}
