/*
 * Builds a form for selling a product priced in points for a flight. The airport department and
 * the product list come from module configuration. Fields are filled by hand or from scanned
 * barcodes. A barcode is first parsed as a boarding pass to fill flight, PNR and name; if anything
 * in that step throws, it is searched for a card number instead. Next validates the fields and
 * pushes a signature page with them. It then waits on a shared TaskCompletionSource and clears the
 * form when that completes with true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using TorsaLin;
using TorsaLin.Barcode;
using TorsaLin.Data;
using TorsaLin.Elements;
using TorsaLin.Helpers;
using TorsaLin.ViewModels;
using TorsaLin.Views;
using Syvidex;
using BRIRIVO.Common;
using Xamarin.Forms;

namespace Module.DradaRex.Views
{
    class RootPage : BaseView<BaseViewModel>
    {
        /// <summary>
        /// Looked up once at construction and may be null. Its Info1 is matched against each
        /// boarding-pass leg's departure airport.
        /// </summary>
        readonly TorsaLin.Data.Objects.Department _department;

        readonly ExtendedEntry _txtFlight;
        readonly Picker _cmbProducts;
        /// <summary>
        /// Holds the products in picker order without the placeholder, so picker index i maps to
        /// _products[i - 1].
        /// </summary>
        readonly IList<TorsaLin.Data.Objects.Product> _products;
        readonly ExtendedEntry _txtPrice;
        readonly ExtendedEntry _txtCardNo;

        readonly AutomaticNextInput _automaticNextInput;
        readonly ExtendedEntry _txtPnr;
        readonly ExtendedEntry _txtName;

        public RootPage()
        {
            this.Title = Module.Current.Title;

            var content = new StackLayout();

            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                ColumnSpacing = 10,
                RowSpacing = 5,
                Padding = new Thickness(10)
            };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            content.Children.Add(grid);

            // An unknown or missing DepartmentID leaves _department null, which is why every later
            // use goes through the ?. operator.
            _department = BusinessLayer.GetDepartmentByID(Module.Current.Configuration.GetString("DepartmentID", ""));

            grid.AddInfo("Airport", $"{_department?.Name} ({_department?.Info1})");
            grid.AddInfo("Country", _department?.Country?.Name);

            grid.AddSpacer(7);

            grid.AddInfo("Scan boarding pass and Eurobonus QR code to automatic fill out flight and card number");

            grid.AddSpacer(7);

            _txtFlight = new ExtendedEntry { SelectAllOnFocus = true };
            grid.AddView("Flight", _txtFlight);

            _txtPnr = new ExtendedEntry { SelectAllOnFocus = true };
            grid.AddView("PNR", _txtPnr);

            _txtName = new ExtendedEntry { SelectAllOnFocus = true };
            grid.AddView("Name", _txtName);

            _txtCardNo = new ExtendedEntry { SelectAllOnFocus = true, Keyboard = Keyboard.Numeric };
            grid.AddView("Card no", _txtCardNo);

            _cmbProducts = new Picker { Title = T("Product"), VerticalOptions = LayoutOptions.CenterAndExpand };
            // Index 0 is a placeholder meaning no product. Next rejects it and the selection
            // handler ignores it.
            _cmbProducts.Items.Add(T("NoneSelected"));
            _cmbProducts.SelectedIndex = 0;
            _cmbProducts.SelectedIndexChanged += Products_SelectedIndexChanged;

            var productQuery = new ProductQuery(QueryOperator.And)
            {
                ProductGroupID = Module.Current.Configuration.GetString("ProductGroupID", ""),
                ProductGroupIDCondition = QueryStringCondition.Equals,
            };
            // These are the products of the configured group, ordered by name. The loop below
            // appends them after the placeholder in this same order, which keeps the index offset
            // of one valid.
            _products = BusinessLayer.GetProducts(productQuery, null, 0, 0, ProductOrderBy.Name);

            foreach (var value in _products)
            {
                _cmbProducts.Items.Add(value.Name);
            }

            grid.AddView("Product", _cmbProducts);

            _txtPrice = new ExtendedEntry { SelectAllOnFocus = true, Keyboard = Keyboard.Numeric };
            grid.AddView("Price (points)", _txtPrice);

            grid.AddSpacer(7);

            this.Content = new ScrollView { Content = content };

            // The Scan button is only added when the configured scanner type is camera scanning.
            if (TorsaLin.Application.Instance.Configuration.GetInteger("Scanner.Type", 0) == (int)ScannerType.CameraScanning)
            {
                var scanButton = new Button
                {
                    Text = "Scan",
                    Command = new Command(async () =>
                    {
                        // A null result leaves the form untouched; otherwise the data is wrapped
                        // in a Barcode and handed to OnBarcodeEvent.
                        var barcodeData = await BarcodeScanner.Scan(Navigation);

                        if (barcodeData != null)
                        {
                            await OnBarcodeEvent(new Barcode { BarcodeData = barcodeData });
                        }
                    })
                };
                ButtonBar.Add(scanButton, ButtonColor.Color.Green);
            }

            var clearButton = new Button { Text = "Clear", Command = new Command(Clear) };
            ButtonBar.Add(clearButton, ButtonColor.Color.Orange);

            var nextButton = new Button { Text = "Next", Command = new Command(Next) };
            ButtonBar.Add(nextButton, ButtonColor.Color.Blue);

            // Registers the inputs in the order they appear on the form, from flight through
            // price.
            _automaticNextInput = new AutomaticNextInput();
            _automaticNextInput.Add(_txtFlight);
            _automaticNextInput.Add(_txtPnr);
            _automaticNextInput.Add(_txtName);
            _automaticNextInput.Add(_txtCardNo);
            _automaticNextInput.Add(_cmbProducts, true);
            _automaticNextInput.Add(_txtPrice);
        }

        /// <summary>
        /// Resets every field and puts the picker back on the placeholder. The picker's change
        /// handler then leaves the price alone because the index is 0.
        /// </summary>
        private void Clear(object obj)
        {
            _txtFlight.Text = string.Empty;
            _txtPnr.Text = string.Empty;
            _txtName.Text = string.Empty;
            _cmbProducts.SelectedIndex = 0;
            _txtPrice.Text = string.Empty;
            _txtCardNo.Text = string.Empty;
        }

        /// <summary>
        /// Checks flight, product, price and card number in that order and stops at the first
        /// failure with an alert. PNR and name are not checked and may be empty.
        /// </summary>
        private async void Next(object obj)
        {
            if (string.IsNullOrWhiteSpace(_txtFlight.Text))
            {
                await DisplayAlert(T("Title.Error message"), T("Text.Flight number is missing"), T("Button.Ok"));
                return;
            }

            if (_cmbProducts.SelectedIndex == 0)
            {
                await DisplayAlert(T("Title.Error message"), T("Text.Product not selected"), T("Button.Ok"));
                return;
            }

            // A price whose ToInt32 value is 0 or below is rejected even when the text is present.
            if (string.IsNullOrWhiteSpace(_txtPrice.Text) || _txtPrice.Text.ToInt32() <= 0)
            {
                await DisplayAlert(T("Title.Error message"), T("Text.Price is missing"), T("Button.Ok"));
                return;
            }

            // Exactly nine digits are required: '123456789' passes, while '12345678' and
            // '1234567890' fail.
            var cardNoRegex = new Regex("^[0-9]{9}$");

            if (string.IsNullOrWhiteSpace(_txtCardNo.Text) || !cardNoRegex.IsMatch(_txtCardNo.Text))
            {
                await DisplayAlert(T("Title.Error message"), T("Text.Card number is not valid"), T("Button.Ok"));
                return;
            }

            // SelectedIndex is at least 1 here, so subtracting one skips the placeholder when
            // picking the product.
            var settings = new SignaturePageSettings
            {
                Flight = _txtFlight.Text,
                PNR = _txtPnr.Text,
                Name = _txtName.Text,
                Product = _products[_cmbProducts.SelectedIndex - 1],
                Price = _txtPrice.Text.ToInt32(),
                CardNumber = _txtCardNo.Text
            };

            // The signature page receives this source. Awaiting its task keeps Next paused until
            // that page sets a result, and only true clears the form for the next entry.
            var tcs = new TaskCompletionSource<bool>();

            var page = new SignaturePage(settings, tcs);

            await this.Navigation.PushAsync(page, false);

            if (await tcs.Task)
            {
                Clear(null);
            }
        }

        private void Products_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_cmbProducts.SelectedIndex > 0)
            {
                // Copies the product's Price1 into the price field, and a null Price1 empties it.
                // Selecting the placeholder keeps whatever price was there.
                _txtPrice.Text = _products[_cmbProducts.SelectedIndex - 1].Price1?.ToString();
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        protected override async Task OnBarcodeEvent(Barcode barcode)
        {
            // Any exception thrown in this block, including a failed boarding-pass parse, sends
            // the barcode to the card-number path in the catch.
            try
            {
                var boardingPass = BoardingPass.Parse(barcode.BarcodeData.Trim());

                // Only legs departing from the department's Info1 airport count. With a null
                // department, the comparison is made against null.
                var legs = boardingPass.Legs.Where(x => x.FromAirport == _department?.Info1).ToList();

                if (legs.Count == 0)
                {
                    // Lists the flight codes of all legs, not just the filtered ones, so the
                    // message shows what the pass does contain.
                    var flights = string.Join(",", boardingPass.Legs.Select(x => x.FlightCode));

                    var message = $"None of the flights ({flights}) in the boarding pass departs from {_department?.Info1}";

                    await DisplayAlert(T("Title.Error message"), message, T("Button.Ok"));

                    return;
                }

                var leg = legs.First();

                // With several matching legs the user picks one. Cancel returns its own label,
                // which is turned into null, so no leg is chosen and no field is filled.
                if (legs.Count > 1)
                {
                    leg = null;

                    var selectedFlightCode = await DisplayActionSheet(T("Select flight"), T("Cancel"), null, legs.Select(x => x.FlightCode).ToArray());

                    if (selectedFlightCode == T("Cancel"))
                    {
                        selectedFlightCode = null;
                    }

                    if (selectedFlightCode != null)
                    {
                        leg = legs.Find(x => x.FlightCode == selectedFlightCode);
                    }
                }

                if (leg != null)
                {
                    _txtPnr.Text = leg.PNR;
                    _txtFlight.Text = leg.FlightCode;
                    _txtName.Text = boardingPass.PassengerName;
                }
            }
            catch
            {
                // Example: for 'A' followed by 'EBB' and nine digits, ebbIndex is 1 and the length
                // 13 meets 1 + 9 + 3. Substring(4, 9) then puts the nine digits into the card
                // field.
                var data = barcode.BarcodeData.Trim();

                var ebbIndex = data.IndexOf("EBB");

                if (ebbIndex > 0 && data.Length >= ebbIndex + 9 + 3)
                {
                    _txtCardNo.Text = data.Substring(ebbIndex + 3, 9);
                }
            }
        }
    }
}
