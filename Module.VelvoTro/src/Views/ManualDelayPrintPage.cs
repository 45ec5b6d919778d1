/*
 * Builds a form for printing a meal voucher for a flight stored in the local database. Choosing a
 * flight reloads the product picker with that flight's products and prices, and then a PNR is
 * entered. Print validates the three inputs, reserves a counter value for the serial and passes a
 * PrintInfo to the caller's callback. It then queues a sale transaction with the same serial,
 * time, validity and product, plus the flight's delay reason. _flights and _products are shared by
 * the flight handler and Print, indexed by picker position minus one.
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
using Newtonsoft.Json;
using Xamarin.Forms;
using Color = TorsaLin.ButtonColor.Color;
using Transaction = SolviTo.Business.Models.Transaction;

namespace Module.VelvoTro.Views
{
	internal class ManualDelayPrintPage : BaseView<IsBusyViewModel>
	{
		private const string OPERATION_ID_MEAL_VOUCHER_PRINT_MANUAL = "Meal Voucher Print Manual";
		private readonly Func<PrintInfo, Task> _printCallback;

		/// <summary>
		/// Loaded once in the constructor; flight picker item i+1 is _flights[i].
		/// </summary>
		private readonly List<Flight> _flights;
		/// <summary>
		/// Refilled on each flight change in the same order as the product picker entries after the
		/// placeholder, with Price1 already replaced by the flight's price where one exists.
		/// </summary>
		private readonly List<Product> _products;

		private readonly Department _department;
		private readonly string _currency;

		private readonly Picker _cmbFlights;
		private readonly Picker _cmbProducts;
		private readonly ExtendedEntry _txtPnr;

		public ManualDelayPrintPage(Func<PrintInfo, Task> printCallback)
		{
			_products = new List<Product>();

			_printCallback = printCallback;

			Model.Title = BaseModule<Module>.Current.Title;

			var outerStack = new StackLayout();
			Content = new ScrollView { Content = outerStack };
			var grid = new Grid { HorizontalOptions = LayoutOptions.Fill, ColumnSpacing = 10, RowSpacing = 5, Padding = new Thickness(10) };
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			outerStack.Children.Add(grid);

			_department = BusinessLayer.GetDepartmentByID(BaseModule<Module>.Current.Configuration.GetString("DepartmentID", ""));
			_currency = _department?.Country?.Currency;

			_flights = Database.GetFlights();

			_cmbFlights = new Picker { Title = T("Flight"), VerticalOptions = LayoutOptions.CenterAndExpand };
			_cmbFlights.Items.Add(T("NoneSelected"));
			_cmbFlights.SelectedIndex = 0;
			foreach (Flight p in _flights)
			{
				_cmbFlights.Items.Add(p.Header);
			}
			// Hooked only after the initial selection is set, so setup does not run the handler.
			_cmbFlights.SelectedIndexChanged += _cmbFlights_SelectedIndexChanged;

			grid.AddView(T("Flight"), _cmbFlights);

			_cmbProducts = new Picker { Title = T("Product"), VerticalOptions = LayoutOptions.CenterAndExpand };
			_cmbProducts.Items.Add(T("NoneSelected"));
			_cmbProducts.SelectedIndex = 0;

			grid.AddView(T("Product"), _cmbProducts);

			_txtPnr = new ExtendedEntry { SelectAllOnFocus = true };

			grid.AddView(T("PNR"), _txtPnr);

			var buttonPrint = new Button { Text = "Print", Command = new Command(Print) };
			buttonPrint.SetBinding(VisualElement.IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());

			ButtonBar.Add(buttonPrint, Color.Primary);
		}

		private async void Print()
		{
			try
			{
				Model.IsBusy = true;

				if (_cmbFlights.SelectedIndex == 0)
				{
					await DisplayAlert(T("Title.Error message"), T("Text.Airline not selected"), T("Button.Ok"));
					return;
				}

				if (_cmbProducts.SelectedIndex == 0)
				{
					await DisplayAlert(T("Title.Error message"), T("Text.Product not selected"), T("Button.Ok"));
					return;
				}

				if (string.IsNullOrWhiteSpace(_txtPnr.Text))
				{
					await DisplayAlert(T("Title.Error message"), T("Text.PNR is missing"), T("Button.Ok"));
					return;
				}

				string rules = BaseModule<Module>.Current.Configuration.GetString("Rules", "");
				var date = DateTime.Now;
				var valid = date.AddHours(BaseModule<Module>.Current.Configuration.GetInteger("Valid.Hours", 24));

				int counter = await BaseModule<Module>.Current.BusinessProvider.GetCounter("SASMV");

				var serial = "SASMV" + Barcode.GetCheckSum(counter.ToString().PadLeft(12, '0'));
				// Both pickers are past the placeholder here, so minus one maps each selection
				// onto its backing list.
				Flight flight = _flights[_cmbFlights.SelectedIndex - 1];
				Product product = _products[_cmbProducts.SelectedIndex - 1];

				// Flight drops hyphens from the flight ID, e.g. "SK-12" prints as "SK12". Price
				// falls back to 0 when the product has none, while the transaction below keeps the
				// nullable value.
				var info = new PrintInfo
				{
					Airport = _department?.Name ?? string.Empty,
					Station = _department?.Info1 ?? string.Empty,
					Currency = _currency,
					Date = date,
					Flight = flight.ID.Replace("-", ""),
					PNR = _txtPnr.Text,
					Price = product.Price1 ?? 0,
					Rules = rules,
					Serial = serial,
					Valid = valid.ToString("yyyy'.'MM'.'dd HH'.'mm"),
					ExtraText = product.Info9
				};

				await _printCallback(info);

				// Info2 keeps the hyphenated flight ID, Info3 the printed form and Batch the PNR;
				// the option ID comes from the flight's delay reason, not from a picker.
				var transaction = new Transaction
				{
					Type = SolviTo.Business.TransactionType.Sale,
					Time = date,
					DurabilityDate = valid,
					Batch = info.PNR,
					Info2 = flight.ID,
					Info3 = info.Flight,
					Product = new SolviTo.Business.Models.Product
						{ ID = product.ID, Name = product.Name },
					Quantity = 1,
					Price = product.Price1,
					Department = new SolviTo.Business.Models.Department { ID = int.Parse(BaseModule<Module>.Current.Configuration.GetString("DepartmentID", "")) },
					Serial = serial,
					Operation = new SolviTo.Business.Models.Operation { ID = OPERATION_ID_MEAL_VOUCHER_PRINT_MANUAL },
					Option = new SolviTo.Business.Models.TransactionOption { ID = Convert.ToInt32(flight.DelayReasonID) },
					TrackingText5 = BaseModule<Module>.Current.UserId
				};
				BaseModule<Module>.Current.TransactionManager.Queue(transaction);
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

		/// <summary>
		/// Resets the product picker to just the placeholder first, so going back to no flight
		/// leaves no product to choose. For a real flight, products are queried by airline (the ID
		/// text before the first hyphen), currency and the flight's two delays. A price in the
		/// flight's JSON Products list replaces a product's Price1 when the IDs match; otherwise
		/// Price1 is kept.
		/// </summary>
		private void _cmbFlights_SelectedIndexChanged(object sender, EventArgs e)
		{
			_cmbProducts.Items.Clear();
			_cmbProducts.Items.Add(T("NoneSelected"));
			_cmbProducts.SelectedIndex = 0;

			if (_cmbFlights.SelectedIndex > 0)
			{
				Flight flight = _flights[_cmbFlights.SelectedIndex - 1];

				IEnumerable<Flight.ProductPrice> productPrices =
					JsonConvert.DeserializeObject<IEnumerable<Flight.ProductPrice>>(flight.Products ?? "");
				ProductQuery query = new ProductQuery
				{
					ProductGroupID = BaseModule<Module>.Current.Configuration.GetString("ProductGroupID", ""),
					Info2 = flight.ID.Split('-')
						.First(),
					Info3 = _currency,
					Info4 = flight.Delay1,
					Info5 = flight.Delay2
				};
				_products.Clear();
				_products.AddRange(BusinessLayer.GetProducts(query));
				foreach (Product item in _products)
				{
					item.Price1 = productPrices?.Where(x => x.ID == item.ID).FirstOrDefault()?.Price ?? item.Price1;
					// Shows the price with two decimals, e.g. "Lunch (12.50 SEK)".
					_cmbProducts.Items.Add(string.Format("{0} ({1:F2} {2})", item.Name, item.Price1, _currency));
				}
			}
		}
	}
}
