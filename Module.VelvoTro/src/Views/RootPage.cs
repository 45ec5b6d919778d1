/*
 * Lists the active flights, shows the department and print service status, and prints meal
 * vouchers from scanned boarding passes. OnAppearing initializes the print service, loads flights
 * from the database and flags flights that no product matches. A barcode, from a hardware scan or
 * the in-app scan button, either configures the print service or is parsed as a boarding pass and
 * matched to an active flight leg. Print(boardingPass, leg) then looks for an earlier voucher,
 * picks the serial, validity and product, and passes a PrintInfo to Print(info, flight), which
 * builds the report parameters for the printer. A Discount transaction is queued after a first
 * print but not after a reprint, and Model.IsBusy is the shared flag that disables the list and
 * buttons and drops barcodes while work runs.
 */
using SolviTo.Business;
using SolviTo.Business.Filter;
using SolviTo.Business.Models;
using SolviTo.DataService;
using Syvidex;
using TorsaLin;
using TorsaLin.Barcode;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.Pages;
using TorsaLin.ValueConverters;
using TorsaLin.ViewModels;
using TorsaLin.Views;
using BRIRIVO.Common;
using BRIRIVO.Common.Print;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using Application = TorsaLin.Application;
using BarcodeScanner = TorsaLin.BarcodeScanner;
using Color = TorsaLin.ButtonColor.Color;
using Transaction = SolviTo.Business.Models.Transaction;
using TransactionOption = SolviTo.Business.Models.TransactionOption;
using TransactionType = SolviTo.Business.TransactionType;
using Department = TorsaLin.Data.Objects.Department;
using Product = TorsaLin.Data.Objects.Product;
using Module = Module.VelvoTro.Module;

namespace Module.VelvoTro.Views
{
    class RootPage : BaseView<IsBusyViewModel>
    {
        /// <summary>
        /// Used both to look up earlier voucher transactions and to tag newly queued ones, so
        /// reprint detection depends on the two staying the same.
        /// </summary>
        const string OPERATION_ID_MEAL_VOUCHER_PRINT = "Meal Voucher Print";
        readonly ListView _flightListView;
        /// <summary>
        /// Looked up once in the constructor and may be null, so every use goes through
        /// null-conditional access.
        /// </summary>
        readonly Department _department;
        readonly IPrintService _printService;
        /// <summary>
        /// Taken from the department's country; it filters products through Info3 and is printed
        /// next to the price.
        /// </summary>
        readonly string _currency;

        public RootPage()
        {
            // Android hides the back arrow; back presses are handled by OnBackButtonPressed
            // instead.
            if (Device.RuntimePlatform == Device.Android)
                NavigationPage.SetHasBackButton(this, false);

            Model.Title = Module.Current.Title;
            BindingContext = Model;

            ///////////////////////////////////////////////////////////
            // Content

            var mainStackLayout = new StackLayout();

            _flightListView = new ListView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                ItemTemplate = new DataTemplate(typeof(FlightCell)),
                HasUnevenRows = true
            };
            _flightListView.SetBinding(IsEnabledProperty, nameof(IsBusyViewModel.IsBusy), converter: new NegateBooleanConverter());
            _flightListView.ItemSelected += async (s, e) =>
            {
                if (e.SelectedItem is Flight flight)
                {
                    // Clearing the selection lets the same flight be tapped again; the
                    // ItemSelected event this raises carries null and fails the Flight pattern
                    // check.
                    _flightListView.SelectedItem = null;

                    Model.IsBusy = true;
                    // The page is built on a worker thread while IsBusy shows the activity
                    // indicator and disables the list, then pushed on the UI thread.
                    var flightPage = await Task.Run(() => new FlightPage(flight));
                    await Navigation.PushAsync(flightPage, false);
                    Model.IsBusy = false;
                }
            };

            mainStackLayout.Children.Add(_flightListView);

            var activityIndicator = new ActivityIndicator();
            activityIndicator.SetBinding(IsVisibleProperty, nameof(IsBusyViewModel.IsBusy));
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(IsBusyViewModel.IsBusy));
            mainStackLayout.Children.Add(activityIndicator);

            ///////////////////////////////////////////////////////////
            // Info

            var infoGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                ColumnSpacing = 10,
                RowSpacing = 5,
                Padding = new Thickness(10),
                ColumnDefinitions =
                {
                    new ColumnDefinition
                    {
                        Width = GridLength.Auto
                    },
                    new ColumnDefinition
                    {
                        Width = new GridLength(1, GridUnitType.Star)
                    }
                }
            };

            mainStackLayout.Children.Add(infoGrid);

            // The same DepartmentID setting is read here as a string and below as an integer for
            // the print service, so it must hold a numeric ID for both to agree.
            _department = BusinessLayer.GetDepartmentByID(Module.Current.Configuration.GetString("DepartmentID", ""));
            _currency = _department?.Country?.Currency;

            infoGrid.AddInfo("Airport", _department?.Name);
            infoGrid.AddInfo("Country", _department?.Country?.Name);
            infoGrid.AddInfo("Currency", _currency);

            infoGrid.AddSpacer(1, Xamarin.Forms.Color.FromHex("CCCCCC"));

            // Bound to this page; it is initialized in OnAppearing, before any barcode is handled.
            _printService = new PrintService<Module>(this, Module.Current.BusinessProvider)
            {
                DepartmentID = Module.Current.Configuration.GetInteger("DepartmentID", 0)
            };
            infoGrid.AddView(new PrintServiceInfo(_printService));

            ///////////////////////////////////////////////////////////

            Content = mainStackLayout;
            ToolbarItems.Add(new ToolbarItem(T("Menu"), Icons.Toolbar.MoreVertical, Menu, ToolbarItemOrder.Default, 0));

            // The scan button appears only when the scanner type is configured as InApp; its
            // result goes through the same OnBarcodeEvent as hardware scans, and a null result
            // from a cancelled scan is ignored.
            if (Application.Instance.Configuration.GetInteger("Scanner.Type", (int)ScannerType.Default) == (int) ScannerType.InApp)
            {
                var scanButton = new Button { Text = "Scan", Command = new Command(async () => {
                                                                        var text = await BarcodeScanner.Scan(Navigation, "", "");
                                                                        if (text != null)
                                                                            await OnBarcodeEvent(new Barcode { BarcodeData = text });
                                                                    })
                };

                ButtonBar.Add(scanButton, Color.Accent);
                scanButton.SetBinding(IsEnabledProperty, nameof(IsBusyViewModel.IsBusy), converter: new NegateBooleanConverter());
            }

            var button = new Button { Text = "Add flight", Command = new Command(AddFlight) };
            button.SetBinding(IsEnabledProperty, nameof(IsBusyViewModel.IsBusy), converter: new NegateBooleanConverter());
            ButtonBar.Add(button, Color.Primary);

            button = new Button { Text = "Manual print", Command = new Command(ManualPrint) };
            button.SetBinding(IsEnabledProperty, nameof(IsBusyViewModel.IsBusy), converter: new NegateBooleanConverter());
            ButtonBar.Add(button, Color.Accent);
        }

        /// <summary>
        /// Select printer is the only option; Cancel or dismissing the sheet does nothing.
        /// </summary>
        async void Menu()
        {
            var action = await DisplayActionSheet(T("Menu"), T("Cancel"), null, T("Select printer"));
            if (action == T("Select printer"))
            {
                await _printService.SelectPrinter();
                return;
            }
        }

        /// <summary>
        /// A null flight tells FlightPage to create a new flight rather than edit one.
        /// </summary>
        async void AddFlight()
        {
            Model.IsBusy = true;
            var flightPage = await Task.Run(() => new FlightPage(null));
            await Navigation.PushAsync(flightPage, false);
            Model.IsBusy = false;
            return;
        }

        /// <summary>
        /// The callback passes a null flight, so report IDs come from configuration, and this path
        /// queues no transaction.
        /// </summary>
        async void ManualPrint()
        {
            Model.IsBusy = true;
            var printPage = await Task.Run(() => new GeneralCompensationPrintPage(info => Print(info, null)));
            await Navigation.PushAsync(printPage, false);
            Model.IsBusy = false;
            return;
        }

        /// <summary>
        /// Runs each time the page reappears, including after returning from FlightPage, so the
        /// list and its error flags are rebuilt; a failed print service initialization is reported
        /// but flights are still loaded.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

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

            var flights = Database.GetFlights();

            foreach (var flight in flights)
            {
                // The airline prefix is the text before the first hyphen, e.g. "AB-123" gives n =
                // 2 and "AB"; with no hyphen (n = -1) or a leading one (n = 0) the prefix is
                // empty.
                var n = flight.ID.IndexOf('-');
                var products = BusinessLayer.GetProducts(new ProductQuery(QueryOperator.Default)
                {
                    ProductGroupID = Module.Current.Configuration.GetString("ProductGroupID", ""),
                    Info2 = flight.ID.Substring(0, n > 0 ? n : 0),
                    Info3 = _currency,
                    Info4 = flight.Delay1,
                    Info5 = flight.Delay2
                });

                // Flights with no product matching their airline, currency and delays are flagged,
                // which shows them with a red background in the list.
                flight.Error = products.Count == 0;
            }

            // Flights are reloaded from the database on every appearance, so this list also
            // reflects flights added or changed elsewhere.
            _flightListView.ItemsSource = flights;
        }

        /// <summary>
        /// Returning true cancels the default back action; the page is popped only if the user
        /// confirms on the main thread.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var message = "Do you want to exit " + Module.Current.Title;
                if (await DisplayAlert(Module.Current.Title, message, T("Button.Yes"), T("Button.No")))
                    await Navigation.PopAsync(false);
            });
            return true;
        }

        /// <summary>
        /// Barcodes arriving while busy are dropped, so a second scan during a print is lost rather
        /// than queued.
        /// </summary>
        protected override async Task OnBarcodeEvent(Barcode barcode)
        {
            if (Model.IsBusy)
                return;

            // A barcode that the print service accepts as printer configuration is consumed here
            // and never treated as a boarding pass.
            if (_printService.ConfigureFromBarcode(barcode.BarcodeData))
                return;

            if (_printService.Printer == null)
            {
                await DisplayAlert(T("Title.Error message"), "No printer selected", T("Button.Ok"));
                return;
            }

            try
            {
                Model.IsBusy = true;

                // Barcodes that do not parse as a boarding pass are ignored without any message.
                if (BoardingPass.TryParse(barcode.BarcodeData.Trim(), out var boardingPass))
                {
                    // Flight IDs are stored in hyphenated form, so legs are compared through
                    // FlightCodeWithHyphen.
                    var activeFlightCodes = Database.GetFlights().Select(x => x.ID).ToList();
                    var validLegs = boardingPass.Legs.Where(x => activeFlightCodes.Contains(x.FlightCodeWithHyphen)).ToList();
                    if (validLegs.Count == 0)
                    {
                        var message = string.Format("None of the flights ({0}) in the boarding pass is in the list of active flights", string.Join(",", boardingPass.Legs.Select(x => x.FlightCode)));
                        await DisplayAlert(T("Title.Error message"), message, T("Button.Ok"));
                    }
                    else
                    {
                        // With one valid leg it is used directly; with several the user picks by
                        // FlightCode, and Cancel or dismissal leaves leg null so nothing is
                        // printed.
                        BoardingPass.Leg leg = validLegs.First();
                        if (validLegs.Count > 1)
                        {
                            var selectedFlightCode = await DisplayActionSheet(T("Select flight"), T("Cancel"), null, validLegs.Select(x => x.FlightCode).ToArray());
                            if (selectedFlightCode == T("Cancel"))
                                selectedFlightCode = null;

                            if (selectedFlightCode != null)
                                leg = validLegs.Find(x => x.FlightCode == selectedFlightCode);
                            else
                                leg = null;
                        }

                        if (leg != null)
                        {
                            await Print(boardingPass, leg);
                        }
                    }
                }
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
        /// The lookup keys are the Discount type, this operation ID, the PNR as Batch, an MD5 hash
        /// of the passenger name as Info1 and the flight code as Info3, the same values queued
        /// below, so a rescan of the same pass finds its earlier voucher.
        /// </summary>
        async Task Print(BoardingPass boardingPass, BoardingPass.Leg leg)
        {
            var transactions = await Module.Current.BusinessProvider.GetTransactionList(new TransactionListFilter
            {
                Type = TransactionType.Discount,
                OperationID = OPERATION_ID_MEAL_VOUCHER_PRINT,
                Batch = leg.PNR,
                Info1 = new Cryptography().ComputeHashMD5(Encoding.UTF8.GetBytes(boardingPass.PassengerName)),
                Info3 = leg.FlightCode
            });

            if (transactions.Any())
            {
                // Declining the reprint ends here with nothing printed or queued.
                var ok = await DisplayAlert(Module.Current.Title, "Already printed voucher for boarding pass." + Environment.NewLine + "Print again?", T("Button.Yes"), T("Button.No"));
                if (!ok)
                    return;
            }

            var now = DateTime.Now;

            var serial = string.Empty;
            var flight = Database.GetFlightByID(leg.FlightCodeWithHyphen);
            // Default validity is now plus Valid.Hours, 24 hours if unset.
            var valid = now.AddHours(Module.Current.Configuration.GetInteger("Valid.Hours", 24));
            Product activeProduct = null;

            // A reprint reuses the first earlier transaction's serial, validity and price, so the
            // new slip matches the first; a product no longer found becomes an empty Product
            // carrying the stored price.
            if (transactions.Any())
            {
                serial = transactions.First().Serial;
                valid = transactions.First().DurabilityDate ?? valid;
                activeProduct = BusinessLayer.GetProductByID(transactions.First().Product?.ID) ?? new Product();
                activeProduct.Price1 = transactions.First().Price;
            }
            else
            {
                var counter = await Module.Current.BusinessProvider.GetCounter("SASMV");
                // The counter is left-padded to 12 digits, e.g. 42 becomes "000000000042", before
                // GetCheckSum, and the result is prefixed with "SASMV".
                serial = "SASMV" + Syvidex.Barcodes.Barcode.GetCheckSum(counter.ToString().PadLeft(12, '0'));

                var query = new ProductQuery(QueryOperator.Default);
                query.ProductGroupID = Module.Current.Configuration.GetString("ProductGroupID", "");
                query.Info2 = leg.Carrier;
                query.Info3 = _currency;
                query.Info4 = flight.Delay1;
                query.Info5 = flight.Delay2;

                // Products holds per-flight price overrides as JSON; a null value becomes "",
                // which deserializes to null, and then every product keeps its own Price1.
                var prices = JsonConvert.DeserializeObject<IEnumerable<Flight.ProductPrice>>(flight.Products ?? "");
                var products = BusinessLayer.GetProducts(query);

                foreach (var item in products)
                    item.Price1 = prices?.Where(x => x.ID == item.ID)?.FirstOrDefault()?.Price ?? item.Price1;

                // A product with empty Info6 applies to every compartment, otherwise Info6 must
                // contain the leg's compartment code; one match is taken directly, several let the
                // user choose, and none lets the user choose from all products for the carrier.
                var filteredProducts = products.Where(x => string.IsNullOrEmpty(x.Info6) || (x.Info6?.Contains(leg.CompartmentCode) ?? false)).ToList();
                if (filteredProducts.Count == 1)
                    activeProduct = filteredProducts[0];
                else if (filteredProducts.Count > 1)
                    activeProduct = await SearchPages.ProductListPage(Navigation, filteredProducts);
                else
                    activeProduct = await SearchPages.ProductListPage(Navigation, products.ToList());
            }

            // If no product was chosen or it has no price, nothing is printed and no transaction
            // is queued.
            if (activeProduct?.Price1 != null)
            {
                var rules = Module.Current.Configuration.GetString("Rules", "");
                var info = new PrintInfo
                {
                    Airport = _department?.Name ?? string.Empty,
                    Station = _department?.Info1 ?? string.Empty,
                    Currency = _currency,
                    Date = now,
                    Flight = leg.FlightCode,
                    PNR = leg.PNR,
                    Price = activeProduct.Price1.Value,
                    Rules = rules,
                    Serial = serial,
                    Valid = valid.ToString("yyyy'.'MM'.'dd HH'.'mm"),
                    ExtraText = activeProduct.Info9
                };

                // The flight is passed so its own report IDs can override the configured ones.
                await Print(info, flight);

                // A new transaction is queued only after Print returns, so a failed print queues
                // nothing.
                if (!transactions.Any())
                {
                    // Fields mirror the reprint lookup keys; the department ID is parsed with
                    // int.Parse from the configured string, and the delay reason ID is converted
                    // to the option ID.
                    Module.Current.TransactionManager.Queue(new Transaction
                    {
                        Type = TransactionType.Discount,
                        Time = now,
                        DurabilityDate = valid,
                        Batch = leg.PNR,
                        TrackingText1 = boardingPass.TicketNumber,
                        TrackingNumber1 = leg.DateOfFlight.ToInt32(),
                        Info1 = new Cryptography().ComputeHashMD5(Encoding.UTF8.GetBytes(boardingPass.PassengerName)),
                        Info2 = leg.FlightCodeWithHyphen,
                        Info3 = leg.FlightCode,
                        Product = new SolviTo.Business.Models.Product { ID = activeProduct.ID, Name = activeProduct.Name },
                        Quantity = 1,
                        Price = activeProduct.Price1,
                        Department = new SolviTo.Business.Models.Department { ID = int.Parse(Module.Current.Configuration.GetString("DepartmentID", "")) },
                        Serial = serial,
                        Operation = new SolviTo.Business.Models.Operation { ID = OPERATION_ID_MEAL_VOUCHER_PRINT },
                        Option = new TransactionOption { ID = Convert.ToInt32(flight.DelayReasonID) },
                        TrackingText5 = Module.Current.UserId
                    });
                }
            }
        }

        /// <summary>
        /// Supplier IDs come from the comma-separated Suppliers setting, trimmed with empties
        /// dropped, e.g. " 3, ,7" gives "3" and "7"; matching suppliers sorted by name become
        /// VALID01, VALID02 and so on.
        /// </summary>
        async Task Print(PrintInfo info, Flight flight)
        {
            var supplierIDs = Module.Current.Configuration.GetString("Suppliers", "").Split(',').Select(x => x.Trim()).Where(x => x.Length > 0).ToList();
            var validList = BusinessLayer.GetSuppliers(null).Where(x => supplierIDs.Contains(x.ID)).OrderBy(x => x.Name).ToList();

            // A flight with a ReportName uses its own report IDs; otherwise, including a null
            // flight from manual print, the configured IDs are used, and the local or remote one
            // is chosen by printer type.
            var localReportId = string.IsNullOrEmpty(flight?.ReportName) ? Module.Current.Configuration.GetInteger("Local.ReportID", 0) : flight.ReportLocalId;
            var remoteReportId = string.IsNullOrEmpty(flight?.ReportName) ? Module.Current.Configuration.GetInteger("Remote.ReportID", 0) : flight.ReportRemoteId;

            var parameters = new PrintLabelReportParameters
            {
                ReportID = _printService.IsPrinterLocal ? localReportId : remoteReportId
            };

            parameters.CustomParameters.Add("AIRPORT", info.Airport);
            parameters.CustomParameters.Add("DATE", info.Date.ToString("yyyy'.'MM'.'dd HH'.'mm"));
            parameters.CustomParameters.Add("PNR", info.PNR);
            parameters.CustomParameters.Add("VALID", info.Valid);
            // Two decimals then the currency, e.g. a price of 12.5 prints as 12.50 followed by the
            // currency, using the current culture's decimal separator.
            parameters.CustomParameters.Add("PRICE", string.Format("{0:F2} {1}", info.Price, info.Currency));
            parameters.CustomParameters.Add("FLIGHT", info.Flight);
            parameters.CustomParameters.Add("RULES", info.Rules);
            // The QR price is the whole-number value padded to four digits, e.g. 7 gives "0007".
            parameters.CustomParameters.Add("PRICEQR", info.Price.ToString("0000"));
            parameters.CustomParameters.Add("DATEQR", info.Date.ToString("ddMMyy"));
            parameters.CustomParameters.Add("STATIONQR", info.Station);

            for (var i = 0; i < validList.Count; i++)
            {
                // D2 pads the position to two digits, so the first supplier fills VALID01.
                parameters.CustomParameters.Add(string.Format("VALID{0:D2}", i + 1), validList[i].Name);
            }

            parameters.CustomParameters.Add("EXTRATEXT", info.ExtraText);

            parameters.CustomParameters.Add("SASMV", info.Serial);

            // A default CancellationToken is passed, so the print cannot be cancelled from here.
            await _printService.Print(parameters, new System.Threading.CancellationToken());
        }
    }
}
