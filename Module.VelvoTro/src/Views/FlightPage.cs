/*
 * Edits or creates a flight record, where a flight is an airline plus flight number, two delay
 * levels, a delay reason, an optional report and a set of product prices. The constructor reads
 * configuration and the product catalogue, builds the form and preselects the saved airline.
 * Choosing an airline fills the first delay picker, which fills the second, which lists the
 * matching products with price entries; preselecting saved values at each level makes an existing
 * flight cascade down to its products. Save validates the pickers, serialises the prices into the
 * flight and inserts, replaces or updates it, while a scanned boarding pass can fill airline and
 * number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Xamarin.Forms;
using TorsaLin;
using TorsaLin.Barcode;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.Elements;
using Toolbar = TorsaLin.Icons.Toolbar;
using TorsaLin.Views;
using Syvidex;
using BRIRIVO.Common;
using Color = TorsaLin.ButtonColor.Color;

namespace Module.VelvoTro.Views
{
    class FlightPage : BaseView
    {
        private readonly Picker _cmbAirline;
        private readonly ExtendedEntry _txtFlight;
        private readonly string _currency;
        private readonly Picker _cmbDelay1;
        private readonly Picker _cmbDelay2;
        private readonly IList<TransactionOption> _delayReasons;
        private readonly Picker _cmbDelayReason;
        private readonly Picker _cmbExtraReports;
        private readonly Grid _gridProducts;
        /// <summary>
        /// Pairs each product for the chosen airline and delays with its price entry; rebuilt on
        /// every second-delay change and read back by Save.
        /// </summary>
        private List<Tuple<Product, ExtendedEntry>> _availableProducts;
        /// <summary>
        /// Reports parsed from configuration; when empty, the report picker and the menu toolbar
        /// item are not created.
        /// </summary>
        private readonly List<ExtraReport> _extraReports;
        private readonly string _productGroupID;
        private readonly bool _isNew;
        private readonly Flight _flight;

        /// <summary>
        /// Initializes a new instance of the <see cref="FlightPage"/> class.
        /// </summary>
        public FlightPage(Flight flight)
        {
            Title = Module.Current.Title;

            // A null flight means a new record; this flag disables Delete and makes Save insert
            // instead of update.
            _isNew = flight == null;
            _flight = flight ?? new Flight();

            var vertical = new StackLayout();

            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                ColumnSpacing = 10,
                RowSpacing = 5,
                Padding = new Thickness(10),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) } 
                }
            };

            vertical.Children.Add(grid);

            var department = BusinessLayer.GetDepartmentByID(Module.Current.Configuration.GetString("DepartmentID", ""));
            // Each ';'-separated entry must have exactly three ','-separated parts, otherwise it
            // is dropped; for example "A,3,7;B,4" yields only Name "Report: A", LocalReportID 3,
            // RemoteReportID 7.
            _extraReports = Module.Current.Configuration.GetString("ExtraReports", "")
                .Split(';').Select(x => x.Split(',')).Where(x => x.Length == 3).Select(x => new ExtraReport {Name = "Report: " + x[0], LocalReportID = x[1].ToInt32(), RemoteReportID = x[2].ToInt32()}).OrderBy(x => x.Name).ToList();
            // Products are filtered by this currency (Info3) in every catalogue query, so all
            // pickers only offer rows for the department's country.
            _currency = department?.Country?.Currency;
            _productGroupID = Module.Current.Configuration.GetString("ProductGroupID", "");

            // Configured airline codes give a display order; for "DY,SK" DY gets order 0 and SK
            // order 1.
            var airlineSorting = Module.Current.Configuration.GetString("Airline.Sorting", "").Split(',', ':', ';').Select(x => x.Trim().ToUpper()).Where(x => x.Length > 0).ToList();
            var rows = BusinessLayer.GetProducts(new ProductQuery {ProductGroupID = _productGroupID, Info3 = _currency});
            // Airlines come from the distinct Info2 values; listed ones are ordered by their
            // configured position and unlisted ones (index -1, mapped to int.MaxValue) follow
            // alphabetically.
            var airlines = rows.Where(x => !string.IsNullOrWhiteSpace(x.Info2)).Select(x => x.Info2).Distinct().Select(x => new {Airline = x, Order = airlineSorting.IndexOf(x.ToUpper())}).OrderBy(x => x.Order < 0 ? int.MaxValue : x.Order).ThenBy(x => x.Airline).Select(x => x.Airline).ToList();
            // With no airlines the form stays empty and no pickers or Save/Delete buttons exist,
            // so the handlers and Save must not run.
            if (airlines.Count == 0)
                grid.AddInfo("No products found");
            else
            {
                _cmbAirline = new Picker { Title = T("Airline"), VerticalOptions = LayoutOptions.CenterAndExpand };
                // Index 0 of every picker is a placeholder; the handlers and Save treat index 0 as
                // nothing chosen.
                _cmbAirline.Items.Add(T("NoneSelected"));
                _cmbAirline.SelectedIndex = 0;
                foreach (var item in airlines)
                    _cmbAirline.Items.Add(item);
                // The handler is attached after setting index 0, so that initial selection does
                // not query the catalogue.
                _cmbAirline.SelectedIndexChanged += _cmbAirline_SelectedIndexChanged;
                grid.AddView("Airline", _cmbAirline);

                _txtFlight = new ExtendedEntry { Keyboard = Keyboard.Numeric };
                grid.AddView("Flight", _txtFlight);

                _cmbDelay1 = new Picker { Title = T("Delay"), VerticalOptions = LayoutOptions.CenterAndExpand };
                _cmbDelay1.Items.Add(T("NoneSelected"));
                _cmbDelay1.SelectedIndex = 0;
                _cmbDelay1.SelectedIndexChanged += _cmbDelay1_SelectedIndexChanged;
                grid.AddView("Delay 1", _cmbDelay1);

                _cmbDelay2 = new Picker { Title = T("Delay"), VerticalOptions = LayoutOptions.CenterAndExpand };
                _cmbDelay2.Items.Add(T("NoneSelected"));
                _cmbDelay2.SelectedIndex = 0;
                _cmbDelay2.SelectedIndexChanged += _cmbDelay2_SelectedIndexChanged;
                grid.AddView("Delay 2", _cmbDelay2);

                _delayReasons = BusinessLayer.GetTransactionOptions("1");
                _cmbDelayReason = new Picker { Title = T("Delay reason"), VerticalOptions = LayoutOptions.CenterAndExpand };
                _cmbDelayReason.Items.Add(T("NoneSelected"));
                _cmbDelayReason.SelectedIndex = 0;
                foreach (var item in _delayReasons)
                    _cmbDelayReason.Items.Add(item.Name);
                grid.AddView("Delay reason", _cmbDelayReason);

                if (_extraReports.Any())
                {
                    // The report picker starts disabled unless the flight already names a report;
                    // the Menu action can enable it.
                    _cmbExtraReports = new Picker { Title = T("Report"), VerticalOptions = LayoutOptions.CenterAndExpand, IsEnabled = !string.IsNullOrWhiteSpace(_flight.ReportName) };
                    _cmbExtraReports.Items.Add(T("Standard report"));
                    _cmbExtraReports.SelectedIndex = 0;
                    foreach (var item in _extraReports)
                        _cmbExtraReports.Items.Add(item.Name);
                    var extraReportIndex = _extraReports.FindIndex(x => x.Name == _flight.ReportName);
                    // An unknown or empty report name gives FindIndex -1, so the selection becomes
                    // 0, the standard report.
                    _cmbExtraReports.SelectedIndex = extraReportIndex + 1;
                    _cmbExtraReports.SelectedIndexChanged += (s, e) =>
                    {
                        // Matching is by display name; the standard-report placeholder finds
                        // nothing, which clears the name and sets both IDs to 0.
                        var report = _extraReports.Find(x => x.Name == _cmbExtraReports.SelectedItem?.ToString());
                        _flight.ReportName = report?.Name;
                        _flight.ReportLocalId = report?.LocalReportID ?? 0;
                        _flight.ReportRemoteId = report?.RemoteReportID ?? 0;
                    };
                    grid.AddView(_cmbExtraReports.Title, _cmbExtraReports);
                }

                grid.AddSpacer(7);

                _gridProducts = new Grid
                {
                    HorizontalOptions = LayoutOptions.Fill,
                    ColumnSpacing = 10,
                    RowSpacing = 5,
                    Padding = new Thickness(10),
                    ColumnDefinitions =
                    {
                        new ColumnDefinition {Width = GridLength.Auto},
                        new ColumnDefinition {Width = new GridLength(1, GridUnitType.Star)}
                    }
                };
                vertical.Children.Add(_gridProducts);

                // IDs look like "SK-0123"; a dash at position 0, a missing dash or a null ID skips
                // preselection.
                if (_flight.ID?.IndexOf('-') > 0)
                {
                    var index = _flight.ID.IndexOf('-');
                    var airlineIndex = _cmbAirline.Items.IndexOf(_flight.ID.Substring(0, index));
                    if (airlineIndex > 0)
                    {
                        // Setting the index fires the airline handler, which starts the cascade
                        // that restores the saved delays and product prices.
                        _cmbAirline.SelectedIndex = airlineIndex;
                        _txtFlight.Text = _flight.ID.Substring(index + 1);
                    }
                }
            }
            Content = new ScrollView {Content = vertical};

            // Only camera scanning gets an on-screen Scan button; the button is disabled while the
            // page is busy through the negating converter.
            if (TorsaLin.Application.Instance.Configuration.GetInteger("Scanner.Type", 0) == (int)ScannerType.CameraScanning)
            {
                var scanButton = new Button
                {
                    Text = "Scan",
                    Command = new Command(async () =>
                    {
                        var barCode = await BarcodeScanner.Scan(Navigation, "", "");
                        if (barCode != null)
                            await OnBarcodeEvent(new Barcode {BarcodeData = barCode});
                    })
                };
                ButtonBar.Add(scanButton, Color.Standard);
                scanButton.SetBinding(IsEnabledProperty, "IsBusy", converter: new TorsaLin.ValueConverters.NegateBooleanConverter());
            }

            if (airlines.Count > 0)
            {
                if (_extraReports.Any())
                {
                    ToolbarItems.Add(new ToolbarItem
                    {
                        Icon = Toolbar.MoreVertical,
                        Text = T("Menu"),
                        Command = new Command(Menu)
                    });
                }

                // An unsaved flight has nothing to delete, so Delete starts disabled.
                ButtonBar.Add(new Button {Text = T("Delete"), Command = new Command(Delete), IsEnabled = !_isNew}, Color.Error);
                var button = new Button {Text = T("Save"), Command = new Command(Save)};
                ButtonBar.Add(button, Color.Primary);
            }
        }

        private async void Menu()
        {
            // The action sheet returns the chosen button text, so the result is compared with the
            // same translated string.
            var result = await DisplayActionSheet(T("Menu"), T("Cancel"), null, T("Enable report change"));
            if (result == T("Enable report change"))
                _cmbExtraReports.IsEnabled = true;
        }

        /// <summary>
        /// Rebuilds the first delay picker from the Info4 values of the selected airline's products
        /// and reselects the flight's saved Delay1 if it is listed.
        /// </summary>
        private void _cmbAirline_SelectedIndexChanged(object sender, EventArgs e)
        {
            _cmbDelay1.Items.Clear();
            _cmbDelay1.Items.Add(T("NoneSelected"));
            _cmbDelay1.SelectedIndex = 0;

            _cmbDelayReason.SelectedIndex = 0;
            if (_flight.DelayReason != null)
            {
                // A saved reason is restored only if the loaded list contains it; the +1 skips the
                // placeholder.
                var delayReasonIndex = _delayReasons.IndexOf(_flight.DelayReason);
                if (delayReasonIndex >= 0)
                    _cmbDelayReason.SelectedIndex = delayReasonIndex + 1;
            }

            if (_cmbAirline.SelectedIndex > 0)
            {
                var airline = _cmbAirline.Items[_cmbAirline.SelectedIndex];
                var rows = BusinessLayer.GetProducts(new ProductQuery
                {
                    ProductGroupID = _productGroupID,
                    Info3 = _currency,
                    Info2 = airline
                });
                var delays1 = rows.Where(x => !string.IsNullOrWhiteSpace(x.Info4)).Select(x => x.Info4).Distinct().OrderBy(x => x).ToList();
                foreach (var item in delays1)
                    _cmbDelay1.Items.Add(item);

                if (_flight.Delay1 != null)
                {
                    var index = _cmbDelay1.Items.IndexOf(_flight.Delay1);
                    // Index 0 is the placeholder, so only a real match is selected; selecting it
                    // fires the first-delay handler in turn.
                    if (index > 0)
                        _cmbDelay1.SelectedIndex = index;
                }
            }
        }

        /// <summary>
        /// Rebuilds the second delay picker from the Info5 values of products matching airline,
        /// currency and the first delay, reselecting the saved Delay2.
        /// </summary>
        private void _cmbDelay1_SelectedIndexChanged(object sender, EventArgs e)
        {
            _cmbDelay2.Items.Clear();
            _cmbDelay2.Items.Add(T("NoneSelected"));
            _cmbDelay2.SelectedIndex = 0;

            if (_cmbDelay1.SelectedIndex > 0)
            {
                var airline = _cmbAirline.Items[_cmbAirline.SelectedIndex];
                var delay1 = _cmbDelay1.Items[_cmbDelay1.SelectedIndex];
                var rows = BusinessLayer.GetProducts(new ProductQuery
                {
                    ProductGroupID = _productGroupID,
                    Info2 = airline,
                    Info3 = _currency,
                    Info4 = delay1
                });
                var delays2 = rows.Where(x => !string.IsNullOrWhiteSpace(x.Info5)).Select(x => x.Info5).Distinct().OrderBy(x => x).ToList();
                foreach (var item in delays2)
                    _cmbDelay2.Items.Add(item);

                if (_flight.Delay2 != null)
                {
                    var index = _cmbDelay2.Items.IndexOf(_flight.Delay2);
                    if (index > 0)
                        _cmbDelay2.SelectedIndex = index;
                }
            }
        }

        /// <summary>
        /// Replaces the product rows with one price entry per product matching all four filters;
        /// clearing first drops rows from an earlier selection.
        /// </summary>
        private void _cmbDelay2_SelectedIndexChanged(object sender, EventArgs e)
        {
            _gridProducts.Children.Clear();
            _gridProducts.RowDefinitions.Clear();

            if (_cmbDelay2.SelectedIndex > 0)
            {
                var airline = _cmbAirline.Items[_cmbAirline.SelectedIndex];
                var delay1 = _cmbDelay1.Items[_cmbDelay1.SelectedIndex];
                var delay2 = _cmbDelay2.Items[_cmbDelay2.SelectedIndex];
                var query = new ProductQuery
                {
                    ProductGroupID = _productGroupID,
                    Info2 = airline,
                    Info3 = _currency,
                    Info4 = delay1,
                    Info5 = delay2
                };
                // Saved prices are a JSON list of ID/price pairs; prices may be null, which the ?.
                // below handles.
                var prices = JsonConvert.DeserializeObject<IEnumerable<Flight.ProductPrice>>(_flight.Products ?? "");
                _availableProducts = BusinessLayer.GetProducts(query).Select(x => new Tuple<Product, ExtendedEntry>(x, new ExtendedEntry {SelectAllOnFocus = true, Keyboard = Keyboard.Numeric})).ToList();
                foreach (var product in _availableProducts)
                {
                    // A saved price for the same product ID overrides the catalogue price, so
                    // edited prices survive reopening the flight.
                    product.Item1.Price1 = prices?.Where(x => x.ID == product.Item1.ID).FirstOrDefault()?.Price ?? product.Item1.Price1;
                    // Prices show with two decimals, for example 12.5 becomes "12.50"; a product
                    // without price gets an empty entry.
                    product.Item2.Text = product.Item1.Price1.HasValue ? product.Item1.Price1.Value.ToString("F2") : null;
                    _gridProducts.AddView(product.Item1.Name, product.Item2);
                }
            }
        }

        private async void Delete()
        {
            // Only a confirmed prompt deletes the flight and closes the page.
            if (await DisplayAlert("Delete flight", $"Are you sure you want do delete flight {_flight.ID}?", "Yes", "No"))
            {
                Database.Delete(_flight);
                await Navigation.PopAsync(false);
            }
        }

        /// <summary>
        /// Checks each required field in form order, stopping at the first missing one with its own
        /// message.
        /// </summary>
        private async void Save()
        {
            if (_cmbAirline.SelectedIndex == 0)
            {
                await DisplayAlert(T("Title.Error message"), T("Text.Airline not selected"), T("Button.Ok"));
                return;
            }

            // The number must have one to four characters, since padding cannot shorten longer
            // text; for example "12" passes as "0012" while "12345" stays five long and is
            // refused.
            if (string.IsNullOrWhiteSpace(_txtFlight.Text) || _txtFlight.Text.PadLeft(4, '0').Length != 4)
            {
                await DisplayAlert(T("Title.Error message"), T("Text.Flight number is missing"), T("Button.Ok"));
                return;
            }

            if (_cmbDelay1.SelectedIndex == 0)
            {
                await DisplayAlert(T("Title.Error message"), T("Text.Delay 1 not selected"), T("Button.Ok"));
                return;
            }

            if (_cmbDelay2.SelectedIndex == 0)
            {
                await DisplayAlert(T("Title.Error message"), T("Text.Delay 2 not selected"), T("Button.Ok"));
                return;
            }

            if (_cmbDelayReason.SelectedIndex == 0)
            {
                await DisplayAlert(T("Title.Error message"), T("Text.Delay reason not selected"), T("Button.Ok"));
                return;
            }
            
            var airline = _cmbAirline.Items[_cmbAirline.SelectedIndex];
            var flight = _txtFlight.Text.PadLeft(4, '0');
            var delay1 = _cmbDelay1.Items[_cmbDelay1.SelectedIndex];
            var delay2 = _cmbDelay2.Items[_cmbDelay2.SelectedIndex];
            // The reason picker's index is one above the list index because of the placeholder.
            var delayReason = _delayReasons[_cmbDelayReason.SelectedIndex - 1];

            foreach (var product in _availableProducts)
                product.Item1.Price1 = product.Item2.Text.ToDouble();

            var prices = _availableProducts.Select(x => new Flight.ProductPrice {ID = x.Item1.ID, Price = x.Item1.Price1});
            var oldID = _flight.ID;
            // The ID is rebuilt from the form, for example "SK" and "0012" give "SK-0012", and
            // compared with the previous ID below.
            _flight.ID = airline + "-" + flight;
            _flight.Delay1 = delay1;
            _flight.Delay2 = delay2;
            _flight.DelayReasonID = delayReason.ID;
            _flight.DelayReason = delayReason;
            _flight.Products = JsonConvert.SerializeObject(prices);

            if (_isNew || _flight.ID != oldID)
            {
                // A new flight, or an edited one whose airline or number changed, is refused when
                // that ID is already registered; an edited one replaces its row under the old ID.
                if (Database.GetFlightByID(_flight.ID) != null)
                {
                    // Restoring the previous ID keeps the record addressed by its stored key after
                    // the refused save.
                    _flight.ID = oldID;
                    await DisplayAlert(T("Title.Error message"), T("Text.Flight already registered"), T("Button.Ok"));
                    return;
                }
                if (!_isNew)
                    Database.Delete(new Flight { ID = oldID });
                Database.Insert(_flight);
                await Navigation.PopAsync(false);
            }
            else
            {
                // With an unchanged ID the existing row is updated in place.
                Database.Update(_flight);
                await Navigation.PopAsync(false);
            }
        }

        /// <summary>
        /// Reads a boarding pass and, when the form exists, fills the airline and number from one
        /// of its legs; any parse or display error is ignored.
        /// </summary>
        protected override async System.Threading.Tasks.Task OnBarcodeEvent(Barcode barcode)
        {
            barcode.BarcodeData.Trim();
            try
            {
                var boardingPass = BoardingPass.Parse(barcode.BarcodeData);
                if (_cmbAirline != null)
                {
                    // Each leg becomes the same "carrier-0000" form used for IDs, for example
                    // carrier "SK" with number "123" gives "SK-0123".
                    var flights = boardingPass.Legs.Select(x => x.Carrier + "-" + x.FlightNumber.PadLeft(4, '0')).ToArray();
                    var flight = flights.First();
                    if (flights.Length > 1)
                    {
                        // With several legs the user picks one; Cancel yields no flight and
                        // nothing changes.
                        flight = await DisplayActionSheet(T("Select flight"), T("Cancel"), null, flights);
                        if (flight == T("Cancel"))
                            flight = null;
                    }

                    if (flight != null)
                    {
                        var separatorIndex = flight.IndexOf('-');
                        var airlineIndex = _cmbAirline.Items.IndexOf(flight.Substring(0, separatorIndex));
                        // The carrier must be one of the listed airlines (index 0 is the
                        // placeholder); otherwise an error asks for an airline update.
                        if (airlineIndex > 0)
                        {
                            // Selecting the airline runs its handler, which reloads the delay
                            // picker for the scanned airline.
                            _cmbAirline.SelectedIndex = airlineIndex;
                            _txtFlight.Text = flight.Substring(separatorIndex + 1);
                        }
                        else
                        {
                            var message = $"The airline ({flight.Substring(0, separatorIndex)}) is not updated, please contact Contoso for update";
                            await DisplayAlert(T("Title.Error message"), message, T("Button.Ok"));
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// One configured report entry: the name shown in the picker and stored on the flight, plus
        /// the local and remote report IDs copied to the flight when chosen.
        /// </summary>
        class ExtraReport
        {
            public string Name { get; set; }
            public int LocalReportID { get; set; }
            public int RemoteReportID { get; set; }
        }
    }
}
