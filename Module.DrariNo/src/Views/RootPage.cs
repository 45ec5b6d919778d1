/*
 * Runs a sale screen for a configured department. It lists the products of a configured price
 * group with editable quantities, shows the running total, and takes a booking reference that is
 * either typed in or read from a scanned boarding pass. Printing stores an order with one line per
 * product that has a positive quantity, syncs it with retry prompts, prints a label report and
 * then clears the form. Model.IsBusy gates scanning, editing and printing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Syvidex;
using TorsaLin;
using TorsaLin.Barcode;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.Elements;
using TorsaLin.Sync;
using TorsaLin.ValueConverters;
using TorsaLin.Views;
using BRIRIVO.Common;
using BRIRIVO.Common.Print;
using SolviTo.Business;
using SolviTo.Business.Models;
using Xamarin.Forms;
using Department = TorsaLin.Data.Objects.Department;
using Product = TorsaLin.Data.Objects.Product;
using OrderLine = TorsaLin.Data.Objects.OrderLine;

namespace Module.DrariNo.Views
{
	class RootPage : BaseView<RootPageViewModel>
	{
		private readonly Department _department;
		private readonly IPrintService _printService;

		private readonly ExtendedEntry _txtBookingRef;
		/// <summary>
		/// These wrappers are shared with EditPage; their quantities feed Model.Price and become
		/// the order lines.
		/// </summary>
		private readonly List<ProductWrapper> _products;

		public RootPage()
		{
			Model.Title = Module.Current.Title;

			var stackLayout = new StackLayout();

			var grid = new Grid
						{
							HorizontalOptions = LayoutOptions.Fill,
							ColumnSpacing = 10,
							RowSpacing = 5,
							Padding = new Thickness(10),
							ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Auto },
													new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) } }
						};
			stackLayout.Children.Add(grid);

			// The department may be null, so later uses go through null-conditional access; with
			// no department the label reads " ()".
			_department = TorsaLin.Data.BusinessLayer.GetDepartmentByID(Module.Current.Configuration.GetString("DepartmentID"));
			grid.AddInfo("Airport", $"{_department?.Name} ({_department?.Info1})");

			_txtBookingRef = new ExtendedEntry { SelectAllOnFocus = true };
			_txtBookingRef.SetBinding(Entry.TextProperty, nameof(Model.BookingRef));
			_txtBookingRef.SetBinding(VisualElement.IsEnabledProperty, nameof(Model.IsBusy), converter: new NegateBooleanConverter());
			grid.AddView("Text.Booking ref.", _txtBookingRef);

			stackLayout.Children.Add(new BoxView { HeightRequest = 1, Color = Color.Gray });


			var priceGroupID = Module.Current.Configuration.GetString("PriceGroupID");
			// Products are limited to the configured price group and ordered by name.
			var products = TorsaLin.Data.BusinessLayer.GetProducts((ProductQuery)null,
				new ProductLimit { PriceGroupID = priceGroupID },
				0, 0, ProductOrderBy.Name);
			_products = products.Select(x => new ProductWrapper(x)).ToList();
			_products.ForEach(x =>
			{
				// Each product's Price1 is overwritten with the first price-matrix entry for this
				// price group, or null when none exists, which ProductWrapper.Price reads as 0.
				// This makes one query per product.
				x.Product.Price1 = TorsaLin.Data.BusinessLayer.GetPriceMatrices(new PriceMatrixQuery { PriceGroupID = priceGroupID, ProductID = x.Product.ID }).FirstOrDefault()?.Price1;
			});
			var lv = new ListView {
				ItemTemplate = new DataTemplate(typeof(ProductCell)),
				ItemsSource = _products,
				HasUnevenRows = true
			};
			lv.ItemTemplate.SetBinding(ProductCell.NameProperty, nameof(ProductWrapper.Name));
			lv.ItemTemplate.SetBinding(ProductCell.PriceProperty, nameof(ProductWrapper.Price));
			lv.ItemTemplate.SetBinding(ProductCell.QuantityProperty, nameof(ProductWrapper.Quantity));



			// The editor is not opened while busy, and the selection is always cleared so the same
			// row can be tapped again.
			lv.ItemSelected += async (s, e) =>
								{
									if (e.SelectedItem is ProductWrapper product && !Model.IsBusy)
									{
										var page = new EditPage(product);
										await Navigation.PushAsync(page, false);
									}
									lv.SelectedItem = null;
								};

			stackLayout.Children.Add(lv);


			stackLayout.Children.Add(new BoxView { HeightRequest = 1, Color = Color.Gray });

			grid = new Grid
						{
							HorizontalOptions = LayoutOptions.Fill,
							ColumnSpacing = 10,
							RowSpacing = 5,
							Padding = new Thickness(10),
							ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Auto },
													new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) } }
						};
			stackLayout.Children.Add(grid);

			// The total has two decimals followed by the department country's currency; for
			// example, 12.5 shows as "12.50" plus that currency.
			grid.AddInfo("Price", "").SetBinding(Label.TextProperty, nameof(Model.Price), stringFormat: "{0:N2} " + _department?.Country?.Currency);


			// This needs the provider that Module stored at login.
			_printService = new PrintService<Module>(this, Module.Current.BusinessProvider);
			((PrintService<Module>)_printService).DepartmentID = Module.Current.Configuration.GetInteger("DepartmentID");
			grid.AddView(new PrintServiceInfo(_printService));

			Content = stackLayout;

			// A scan button appears only for camera scanning, and its result goes through the same
			// OnBarcodeEvent path.
			if (TorsaLin.Application.Instance.Configuration.GetInteger("Scanner.Type") == (int)ScannerType.CameraScanning)
			{
				var btnScan = new Button { Text = "Scan", Command = new Command(async () =>
				{
					var barcode = await BarcodeScanner.Scan(Navigation);
					if (barcode != null)
						await OnBarcodeEvent(new Barcode { BarcodeData = barcode });
				}) };
				ButtonBar.Add(btnScan, TorsaLin.ButtonColor.Color.Orange);
				btnScan.SetBinding(VisualElement.IsEnabledProperty, nameof(Model.IsBusy), converter: new NegateBooleanConverter());
			}


			var btnPrint = new Button { Text = "Print", Command = new Command(PrintAsync), IsEnabled = false };
			ButtonBar.Add(btnPrint);

			// Print starts disabled and is re-evaluated on every model change. It is enabled only
			// when the page is not busy, a booking reference is set and the total is positive.
			Model.PropertyChanged += (s, e) =>
			{
				btnPrint.IsEnabled = Model.IsBusy == false && !string.IsNullOrEmpty(Model.BookingRef) && Model.Price > 0;
			};

			ToolbarItems.Add(new ToolbarItem(T("Menu"), TorsaLin.Icons.Toolbar.MoreVertical, Menu, ToolbarItemOrder.Default, 0));
		}

		private async void Menu()
		{
			// The action sheet returns the chosen button's text, so it is compared with the same
			// translated string.
			if (await DisplayActionSheet(T("Menu"), T("Cancel"), null, T("Select printer")) == T("Select printer"))
				await _printService.SelectPrinter();
		}

		protected override async void OnAppearing()
		{
			base.OnAppearing();

			try
			{
				// Errors during print-service initialization are shown, but the page stays usable.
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

			// The total is recomputed on every appearance, which picks up quantities edited in
			// EditPage. For example, 2 × 3.50 plus 1 × 4.00 gives 11.00.
			Model.Price = _products.Sum(x => x.Quantity * x.Price);
		}

		protected override async Task OnBarcodeEvent(Barcode barcode)
		{
			if (!Model.IsBusy)
			{
				// Barcodes that configure the print service are consumed here and go no further.
				if (_printService.ConfigureFromBarcode(barcode.BarcodeData.Trim()))
					return;

				// A boarding pass is only read once a printer has been chosen.
				if (_printService.Printer == null)
				{
					await DisplayAlert(T("Title.Error message"), "No printer selected", T("Button.Ok"));
					return;
				}

				try
				{
					Model.IsBusy = true;
					BoardingPass boardingPass = null;

					try
					{
						// An unparseable barcode is ignored silently; the return still runs the
						// outer finally, which clears IsBusy.
						boardingPass = BoardingPass.Parse(barcode.BarcodeData);
					}
					catch
					{
						return;
					}

					// The booking reference is the first leg's PNR. If there are no legs, First
					// throws, and the outer catch shows that as an error.
					Model.BookingRef = boardingPass.Legs.First().PNR;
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
		}

		private async void PrintAsync()
		{
			// This stops a second tap from starting another sale while one is running.
			if (Model.IsBusy)
				return;

			Model.IsBusy = true;
			try
			{
				try
				{

					if (await DisplayAlert(T("Place sale"), T("Do you want to place and print sale?"), T("Yes"), T("No")))
					{
						// The order is stored locally under a new row ID, with a fixed order
						// group, the booking reference and the department.
						var order = new Order(TorsaLin.Data.OrderType.OrderFlight)
						{
							RowID = Guid.NewGuid(),
							OrderGroupID = "100",
							Reference = _txtBookingRef.Text,
							DepartmentID = _department?.ID
						};
						BusinessLayer.AddOrder(order);

						// Only products with a positive quantity become lines, each at its current
						// price.
						foreach (var product in _products)
						{
							if (product.Quantity > 0)
							{
								BusinessLayer.AddOrderLine(new OrderLine
								{
									OrderID = order.ID,
									ProductID = product.Product.ID,
									Quantity = product.Quantity,
									Price = product.Price
								});
							}
						}

						bool orderPlaced = false;
						// Sync repeats until it succeeds or the user picks Abort. Abort leaves the
						// order stored but unsynced and skips printing.
						do
						{
							orderPlaced = await SyncManager.SyncOrder(Navigation, order.ID, true);
							if (!orderPlaced && !(await DisplayAlert("Error", "Unable to place order", "Retry", "Abort")))
								break;
						} while (!orderPlaced);


						if (orderPlaced)
						{
							// The order is reloaded after sync to read ExternalID, which the label
							// report uses to identify the order.
							order = BusinessLayer.GetOrderByID(order.ID);
							// The report ID comes from a different configuration key depending on
							// whether the printer is local or remote.
							var label = new PrintLabelReportParameters
							{
								ReportID = Module.Current.Configuration.GetInteger(_printService.IsPrinterLocal ? "Local.ReportID" : "Remote.ReportID"),
								Order = new OrderIdentification(SolviTo.Business.OrderType.OrderFlight, OrderLevel.Level0) { ID = order.ExternalID.ToInt32() }
							};

							// Printing retries until it succeeds or the user aborts. The form is
							// cleared only after a successful print, so an aborted print keeps the
							// quantities and booking reference.
							do
							{
								try
								{
									using (UserDialogs.Instance.Loading("Printing"))
									{
										await _printService.Print(label, default(CancellationToken));

										_products.ForEach(x => x.Quantity = 0);
										Model.BookingRef = string.Empty;
										Model.Price = _products.Sum(x => x.Quantity * x.Price);
									}
									break;
								}
								catch (Exception ex)
								{
									if (!(await DisplayAlert("Error", $"Unable to generate print. ({ex.Message})", "Retry", "Abort")))
										break;
								}
							} while (true);


						}
					}
				}
				catch (Exception ex)
				{
					await DisplayAlert(T("Title.Error message"), ex.Message, T("Button.Ok"));
				}
			}
			finally
			{
				// IsBusy is cleared on every path, including "No", Abort and errors.
				Model.IsBusy = false;
			}

		}
	}

	/// <summary>
	/// Wraps a product for list binding and holds its editable quantity.
	/// </summary>
	class ProductWrapper : INotifyPropertyChanged
	{
		private double _quantity;

		public Product Product { get; private set; }
		/// <summary>
		/// Setting Quantity also raises a change for Price so that bound cells refresh; the price
		/// itself depends only on the product.
		/// </summary>
		public double Quantity { get => _quantity;
			set
			{
				_quantity = value;

				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Quantity)));
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Price)));
			}
		}
		/// <summary>
		/// A missing Price1 counts as 0, so that product adds nothing to the total.
		/// </summary>
		public double Price => Product.Price1 ?? 0;

		public string Name => Product.Name;

		public ProductWrapper(Product product)
		{
			Product = product;
		}

		public event PropertyChangedEventHandler PropertyChanged;
	}
}
