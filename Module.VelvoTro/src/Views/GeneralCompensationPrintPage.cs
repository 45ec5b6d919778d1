/*
 * Builds a form for printing a compensation voucher from an airline picker, a flight number, a
 * price and a delay reason. The airline picker is filled from configured products. Print checks
 * the four inputs and reserves a counter value for the serial. It hands a PrintInfo to the
 * caller's callback and, once that callback finishes without throwing, queues a sale transaction
 * with the same serial, time and validity. The view model's IsBusy flag disables the inputs and
 * the button while Print runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TorsaLin;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.Elements;
using TorsaLin.ValueConverters;
using TorsaLin.ViewModels;
using TorsaLin.Views;
using Syvidex;
using Syvidex.Barcodes;
using Xamarin.Forms;
using Color = TorsaLin.ButtonColor.Color;
using Transaction = SolviTo.Business.Models.Transaction;

namespace Module.VelvoTro.Views
{
	internal class GeneralCompensationPrintPage : BaseView<IsBusyViewModel>
	{
		/// <summary>
		/// Operation ID recorded on the transaction this page queues.
		/// </summary>
		private const string OPERATION_ID_MEAL_VOUCHER_PRINT_COMPENSATION = "Meal Voucher Print Compensatio";
		/// <summary>
		/// Supplied by the caller and awaited by Print before the transaction is queued, so a
		/// callback that throws leaves nothing queued.
		/// </summary>
		private readonly Func<PrintInfo, Task> _printCallback;

		private readonly string _productGroupID;
		private readonly Department _department;
		private readonly string _currency;

		private readonly AutomaticNextInput _automaticNextInput;

		private readonly Picker _cmbAirline;
		private readonly ExtendedEntry _txtFlight;
		private readonly ExtendedEntry _txtPrice;

		private readonly IList<TransactionOption> _delayReasons;
		private readonly Picker _cmbDelayReason;

		public GeneralCompensationPrintPage(Func<PrintInfo, Task> printCallback)
		{
			_printCallback = printCallback;
			_productGroupID = BaseModule<Module>.Current.Configuration.GetString("ProductGroupID", "");
			_department = BusinessLayer.GetDepartmentByID(BaseModule<Module>.Current.Configuration.GetString("DepartmentID", ""));
			// Stays null when no department or country is found; it is still passed to the product
			// query and to the printout.
			_currency = _department?.Country?.Currency;

			_automaticNextInput = new AutomaticNextInput();

			Model.Title = BaseModule<Module>.Current.Title;

			var outerStack = new StackLayout();
			Content = new ScrollView { Content = outerStack };
			var grid = new Grid { HorizontalOptions = LayoutOptions.Fill, ColumnSpacing = 10, RowSpacing = 5, Padding = new Thickness(10) };
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			outerStack.Children.Add(grid);

			// Preferred order of airline codes, separated by commas, colons or semicolons. Entries
			// are upper-cased so matching ignores case, and blank entries are dropped.
			var airlineSorting = BaseModule<Module>.Current.Configuration.GetString("Airline.Sorting", "")
				.Split(new[] { ',', ':', ';' })
				.Select(x => x.Trim().ToUpper())
				.Where(x => x.Length > 0)
				.ToList();
			IList<Product> products = BusinessLayer.GetProducts(new ProductQuery { ProductGroupID = _productGroupID, Info3 = _currency });
			// Airline codes come from each product's Info2. Codes listed in the configured order
			// sort by their position there, and the rest go last in alphabetical order; e.g. with
			// "DY;SK" and products for SK, AB and DY, the picker shows DY, SK, AB.
			var airlines = products.Where(x => !string.IsNullOrWhiteSpace(x.Info2)).Select(x => x.Info2).Distinct()
				.Select(x => new
				{
					Order = airlineSorting.IndexOf(x.ToUpper()),
					Airline = x
				})
				.OrderBy(x => x.Order < 0 ? int.MaxValue : x.Order)
				.ThenBy(x => x.Airline)
				.Select(x => x.Airline)
				.ToList();

			// Without products, no inputs or Print button are created, so the field references
			// stay null and Print has no button to start it.
			if (airlines.Count == 0)
				grid.AddInfo("No products found");
			else
			{
				_cmbAirline = new Picker { Title = T("Airline"), VerticalOptions = LayoutOptions.CenterAndExpand };
				// Index 0 is a placeholder that Print treats as no choice.
				_cmbAirline.Items.Add(T("NoneSelected"));
				_cmbAirline.SelectedIndex = 0;
				foreach (string airline in airlines)
				{
					_cmbAirline.Items.Add(airline);
				}

				grid.AddView(T("Airline"), _cmbAirline);

				_txtFlight = new ExtendedEntry { Keyboard = Keyboard.Numeric };

				grid.AddView(T("Flight"), _txtFlight);

				_txtPrice = new ExtendedEntry { Keyboard = Keyboard.Numeric, SelectAllOnFocus = true };

				grid.AddView(T("Price"), _txtPrice);

				_delayReasons = BusinessLayer.GetTransactionOptions("1");

				_cmbDelayReason = new Picker { Title = T("Delay reason"), VerticalOptions = LayoutOptions.CenterAndExpand };
				// Placeholder at index 0 again, so picker entry i+1 is _delayReasons[i] and Print
				// reads it with SelectedIndex - 1.
				_cmbDelayReason.Items.Add(T("NoneSelected"));
				_cmbDelayReason.SelectedIndex = 0;
				foreach (TransactionOption p in _delayReasons)
				{
					_cmbDelayReason.Items.Add(p.Name);
				}

				grid.AddView(T("Delay reason"), _cmbDelayReason);

				// Fields are registered in on-screen order; OnAppearing later asks this helper to
				// set the focus.
				_automaticNextInput.Add(_cmbAirline, true);
				_automaticNextInput.Add(_txtFlight);
				_automaticNextInput.Add(_txtPrice);
				_automaticNextInput.Add(_cmbDelayReason, true);

				// Each input is disabled while IsBusy is true, so values can't change during
				// Print's awaits.
				_cmbAirline.SetBinding(VisualElement.IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
				_txtFlight.SetBinding(VisualElement.IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
				_txtPrice.SetBinding(VisualElement.IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
				_cmbDelayReason.SetBinding(VisualElement.IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
			}

			// Buttons
			if (_cmbAirline != null)
			{
				// Created only together with the inputs, so Print can rely on the field references
				// being set.
				var buttonPrint = new Button { Text = "Print", Command = new Command(Print) };
				buttonPrint.SetBinding(VisualElement.IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());

				ButtonBar.Add(buttonPrint, Color.Primary);
			}
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			// Set focus to first empty field
			_automaticNextInput.Focus();
		}

		/// <summary>
		/// async void because it runs from a Command; exceptions are caught below and shown as an
		/// alert, and finally clears IsBusy even after a validation return.
		/// </summary>
		private async void Print()
		{
			try
			{
				Model.IsBusy = true;

				if (_cmbAirline.SelectedIndex == 0)
				{
					await DisplayAlert(T("Title.Error message"), T("Text.Airline not selected"), T("Button.Ok"));
					return;
				}

				// Left-padding only lengthens shorter input, so this rejects entries longer than
				// four characters; "12" later becomes "0012".
				if (string.IsNullOrWhiteSpace(_txtFlight.Text) || _txtFlight.Text.PadLeft(4, '0').Length != 4)
				{
					await DisplayAlert(T("Title.Error message"), T("Text.Flight number is missing"), T("Button.Ok"));
					return;
				}

				if (string.IsNullOrWhiteSpace(_txtPrice.Text) || _txtPrice.Text.ToDouble() <= 0)
				{
					await DisplayAlert(T("Title.Error message"), T("Text.Price is missing"), T("Button.Ok"));
					return;
				}

				if (_cmbDelayReason.SelectedIndex == 0)
				{
					await DisplayAlert(T("Title.Error message"), T("Text.Delay reason not selected"), T("Button.Ok"));
					return;
				}

				string rules = BaseModule<Module>.Current.Configuration.GetString("Rules", "");
				var date = DateTime.Now;
				var valid = date.AddHours(BaseModule<Module>.Current.Configuration.GetInteger("Valid.Hours", 24));

				// Runs only after validation passes, so rejected input takes no counter value.
				int counter = await BaseModule<Module>.Current.BusinessProvider.GetCounter("SASMV");

				// Counter 42 is padded to "000000000042" and passed to GetCheckSum, and the result
				// is appended to the SASMV prefix; the same serial goes on the printout and on the
				// transaction.
				var serial = "SASMV" + Barcode.GetCheckSum(counter.ToString().PadLeft(12, '0'));
				// Airline code plus padded number, e.g. SK and "12" give "SK0012"; Info3 below
				// repeats this form and Info2 inserts a hyphen, "SK-0012".
				var flight = _cmbAirline.Items[_cmbAirline.SelectedIndex] + _txtFlight.Text.PadLeft(4, '0');
				TransactionOption delayReason = _delayReasons[_cmbDelayReason.SelectedIndex - 1];

				var info = new PrintInfo
				{
					Airport = _department?.Name ?? string.Empty,
					Station = _department?.Info1 ?? string.Empty,
					Currency = _currency,
					Date = date,
					Flight = flight,
					PNR = "",
					Price = _txtPrice.Text.ToDouble(),
					Rules = rules,
					Serial = serial,
					Valid = valid.ToString("yyyy'.'MM'.'dd HH'.'mm")
				};

				// Printing comes before queueing; if the callback throws, the catch shows the
				// message and no transaction is recorded.
				await _printCallback(info);

				// DepartmentID is parsed here with int.Parse, so a missing or non-numeric setting
				// throws after printing and ends in the catch.
				var transaction = new Transaction
				{
					Type = SolviTo.Business.TransactionType.Sale,
					Time = date,
					DurabilityDate = valid,
					Info2 = _cmbAirline.Items[_cmbAirline.SelectedIndex] + "-" + _txtFlight.Text.PadLeft(4, '0'),
					Info3 = _cmbAirline.Items[_cmbAirline.SelectedIndex] + _txtFlight.Text.PadLeft(4, '0'),
					Quantity = 1,
					Price = _txtPrice.Text.ToDouble(),
					Department = new SolviTo.Business.Models.Department { ID = int.Parse(BaseModule<Module>.Current.Configuration.GetString("DepartmentID", "")) },
					Serial = serial,
					Operation = new SolviTo.Business.Models.Operation { ID = OPERATION_ID_MEAL_VOUCHER_PRINT_COMPENSATION },
					Option = new SolviTo.Business.Models.TransactionOption { ID = Convert.ToInt32(delayReason.ID) },
					TrackingText5 = BaseModule<Module>.Current.UserId
				};
				BaseModule<Module>.Current.TransactionManager.Queue(transaction);
			}
			catch (Exception ex)
			{
				// Shows the exception's own message; IsBusy is reset in finally either way.
				await DisplayAlert(T("Title.Error message"), ex.Message, T("Button.Ok"));
			}
			finally
			{
				Model.IsBusy = false;
			}
		}
	}
}
