/*
 * Prints a batch of meal vouchers on a background task and queues one meal-voucher transaction for
 * each copy that prints. The page shows a status grid and a progress bar bound to
 * PrintPageViewModel. The first OnAppearing starts Print with the page's cancellation token. Print
 * fills one shared set of label parameters from configuration and PrintInfo. For each copy it then
 * fetches a counter for the serial, prints with a retry-or-abort prompt on error, and queues the
 * transaction. UI updates go through the main thread, and when the run ends Cancel is replaced by
 * Close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Syvidex.Barcodes;
using TorsaLin;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.Views;
using BRIRIVO.Common.Print;
using SolviTo.Business;
using SolviTo.Business.Models;
using TorsaLin.ViewModels;
using Xamarin.Forms;
using Transaction = SolviTo.Business.Models.Transaction;
using Department = SolviTo.Business.Models.Department;
using TransactionOption = SolviTo.Business.Models.TransactionOption;
using TransactionType = SolviTo.Business.TransactionType;

namespace Module.EvdeVio.Views
{
	class PrintPage : BaseView<PrintPageViewModel>
	{
		/// <summary>
		/// Operation ID put on every transaction this page queues.
		/// </summary>
		const string OPERATION_ID_MEAL_VOUCHER_PRINT_BATCH = "Meal Voucher Print Batch";

		readonly PrintInfo _info;
		readonly IPrintService _printService;
		readonly System.Threading.CancellationTokenSource _cancellationTokenSource;
		readonly Button _btnCancel;
		readonly Button _btnClose;

		/// <summary>
		/// Set on first appearance, so coming back to the page does not start a second print run.
		/// </summary>
		bool _appeared;

		public PrintPage(PrintInfo info, IPrintService printService)
		{
			Model.Title = BaseModule<Module>.Current.Title;

			_info = info;
			_printService = printService;
			_cancellationTokenSource = new System.Threading.CancellationTokenSource();

			// On Android the back button is hidden, so leaving goes through the button bar.
			if (Device.RuntimePlatform == Device.Android)
				NavigationPage.SetHasBackButton(this, false);

			var layout = new StackLayout();
			var grid = new Grid
			{
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Auto },
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
				},
				HorizontalOptions = LayoutOptions.Fill,
				ColumnSpacing = 10,
				RowSpacing = 5,
				Padding = new Thickness(10),
			};
			layout.Children.Add(grid);
			grid.AddHeader("Printing vouchers");

			if (Device.RuntimePlatform == Device.Android)
				grid.AddInfo("Printer", BaseModule<Module>.Current.LocalConfiguration.GetString("printer.address", ""));
			grid.AddInfo("").SetBinding(Label.TextProperty, nameof(PrintPageViewModel.Status));

			var progressBar = new ProgressBar();
			progressBar.SetBinding(ProgressBar.ProgressProperty, nameof(PrintPageViewModel.Progress));
			layout.Children.Add(progressBar);

			Content = layout;

			_btnCancel = new Button { Text = T("Cancel"), Command = new Command(Cancel) };
			ButtonBar.Add(_btnCancel, ButtonColor.Color.Normal);
			// Close is built here but only added to the button bar after Print ends.
			_btnClose = new Button { Text = T("Close"), Command = new Command(async () => await Navigation.PopAsync(false)) };
		}

		/// <summary>
		/// Print checks the token before each copy and passes it into the print call.
		/// </summary>
		void Cancel()
		{
			_cancellationTokenSource.Cancel();
			_btnCancel.IsEnabled = false;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			if (!_appeared)
			{
				_appeared = true;
				Task.Run(() => Print(_cancellationTokenSource.Token));
			}
		}

		async void Print(System.Threading.CancellationToken token)
		{
			var airport = BusinessLayer.GetDepartmentByID(BaseModule<Module>.Current.Configuration.GetString("DepartmentID", ""));
			var date = DateTime.Now;
			// Validity ends Valid.Hours (default 24) after now, so 10:00 with 24 gives 10:00 the
			// next day.
			var valid = date.AddHours(BaseModule<Module>.Current.Configuration.GetInteger("Valid.Hours", 24));
			var rules = BaseModule<Module>.Current.Configuration.GetString("Rules", "");
			// Suppliers is a comma list with blanks dropped, so " A, ,B" gives A and B.
			var supplierIDs = BaseModule<Module>.Current.Configuration.GetString("Suppliers", "").Split(',').Select(x => x.Trim()).Where(x => x.Length > 0).ToList();
			var valids = BusinessLayer.GetSuppliers()
				.Where(x => supplierIDs.Contains(x.ID))
				.OrderBy(x => x.Name)
				.Select(x => x.Name)
				.ToList();

			var label = new PrintLabelReportParameters
			{
				ReportID = _printService.IsPrinterLocal ? BaseModule<Module>.Current.LocalReportID : BaseModule<Module>.Current.RemoteReportID,
			};
			label.CustomParameters.Add("AIRPORT", airport?.Name);
			label.CustomParameters.Add("DATE", date.ToString("dd-MM-yy HH:mm"));
			label.CustomParameters.Add("VALID", valid.ToString("dd-MM-yy HH:mm"));
			label.CustomParameters.Add("PRICE", string.Format("{0} {1}", _info.Price.ToString("F2"), airport?.Country?.Currency));
			label.CustomParameters.Add("FLIGHT", string.Format("{0}{1}", _info.Airline, _info.Flight));
			label.CustomParameters.Add("RULES", rules);
			// PRICEQR pads the price to four whole digits, so 12 gives 0012, while PRICE gives
			// 12.00 followed by the currency.
			label.CustomParameters.Add("PRICEQR", _info.Price.ToString("0000"));
			label.CustomParameters.Add("DATEQR", date.ToString("ddMMyy"));
			label.CustomParameters.Add("STATIONQR", airport?.Info1);
			// Each allowed supplier name gets a numbered key, VALID01, VALID02 and so on, in name
			// order.
			for (var i = 0; i < valids.Count; i++)
				label.CustomParameters.Add(string.Format("VALID{0:D2}", i + 1), valids[i]);
			label.CustomParameters.Add("EXTRATEXT", _info.ExtraText);

			try
			{
				for (var copy = 0; copy < _info.Copies; copy++)
				{
					token.ThrowIfCancellationRequested();
					var number = copy + 1;
					Device.BeginInvokeOnMainThread(() =>
					{
						// With 3 copies, progress shows 1/3, 2/3 and 1 as each copy starts; number
						// is a per-iteration copy, so the queued UI update reads the right value.
						Model.Progress = (double)number / _info.Copies;
						Model.Status = string.Format("Printing voucher {0} of {1}", number, _info.Copies);
					});
					// The counter request ignores the cancellation token, so a cancel takes effect
					// at the next check or print call.
					var counter = await BaseModule<Module>.Current.BusinessProvider.GetCounter("SASMV", System.Threading.CancellationToken.None);
					var serial = "SASMV" + Barcode.GetCheckSum(counter.ToString().PadLeft(12, '0'));
					// The same label object is reused for all copies; only SASMV changes between
					// them.
					label.CustomParameters["SASMV"] = serial;
					var errors = new List<string>(10);
					do
					{
						errors.Clear();
						try
						{
							await _printService.Print(label, token);
						}
						catch (OperationCanceledException)
						{
							throw;
						}
						catch (Exception ex)
						{
							errors.Add(ex.Message);
						}
						// On failure the main thread shows Retry/Abort while this task waits on
						// tcs. Retry prints the same label again. Abort throws
						// TaskCanceledException, which ends in the Cancelled status.
						if (errors.Any())
						{
							var tcs = new TaskCompletionSource<bool>();
							Device.BeginInvokeOnMainThread(async () =>
							{
								tcs.SetResult(await DisplayAlert("Error", string.Join(", ", errors), "Retry", "Abort"));
							});
							if (!await tcs.Task)
								throw new TaskCanceledException();
						}
					} while (errors.Any());

					// Queued only after a successful print; every copy in the batch shares the
					// same date and valid times.
					BaseModule<Module>.Current.TransactionManager.Queue(new Transaction
					{
						Type = TransactionType.MealVoucher,
						Time = date,
						DurabilityDate = valid,
						Info2 = string.Format("{0}-{1}", _info.Airline, _info.Flight),
						Info3 = string.Format("{0}{1}", _info.Airline, _info.Flight),
						Quantity = 1,
						Price = _info.Price,
						Department = new Department { ID = int.Parse(BaseModule<Module>.Current.Configuration.GetString("DepartmentID", "")) },
						Serial = serial,
						Operation = new Operation { ID = OPERATION_ID_MEAL_VOUCHER_PRINT_BATCH },
						Option = new TransactionOption { ID = _info.DelayReasonID },
						TrackingText5 = BaseModule<Module>.Current.UserId,
					});
				}
				Device.BeginInvokeOnMainThread(() =>
				{
					Model.Status = "Finished";
				});
			}
			catch (OperationCanceledException)
			{
				Device.BeginInvokeOnMainThread(() =>
				{
					Model.Status = "Cancelled";
				});
			}
			catch (Exception ex)
			{
				Device.BeginInvokeOnMainThread(() =>
				{
					Model.Status = string.Format("An error occured: {0}", ex.Message);
				});
			}
			// Runs after success, cancellation or error alike.
			Device.BeginInvokeOnMainThread(() =>
			{
				ButtonBar.Remove(_btnCancel);
				ButtonBar.Add(_btnClose, ButtonColor.Color.Red);
			});
		}

		/// <summary>
		/// Input for one batch; Copies sets the loop count and the progress denominator.
		/// </summary>
		internal class PrintInfo
		{
			public double Price { get; set; }
			public string Airline { get; set; }
			public string Flight { get; set; }
			public int Copies { get; set; }
			public int DelayReasonID { get; set; }
			public string ExtraText { get; set; }
		}
	}

	/// <summary>
	/// Only Progress is declared here; the Status that Print sets is not declared in this class.
	/// </summary>
	class PrintPageViewModel : IsBusyViewModel
	{
		double progress;
		public double Progress
		{
			get => progress;
			set => SetProperty(ref progress, value);
		}
	}
}
