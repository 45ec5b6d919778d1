/*
 * Shows the lines of an order with an optional product input field, a footer of totals, and
 * buttons for advanced search, camera scanning and finishing; a subclass supplies the Order and
 * decides what happens when a product or line is chosen. Products arrive from the search bar, the
 * advanced search page, or scanned input (typed entry, hardware scanner or camera); all scanned
 * input goes through ScanProduct, which checks the format, parses the barcode, queries products
 * and calls OnProductSelected. OnAppearing reloads the lines and totals and sets which controls
 * are enabled from the order's state. FinishOrder asks for confirmation through an optional finish
 * page and then calls OnFinishOrder.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Xamarin.Forms;


using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.Sync;
using TorsaLin.Pages.Elements;
using TorsaLin.Views;
using System.Threading.Tasks;

namespace TorsaLin.Pages.Views
{
    public abstract class OrderLineListPage<TItemTemplate> : BaseView
        where TItemTemplate : OrderLineContextActionsViewCell
    {
        /// <summary>
        /// Input mode read from configuration: 1 builds a search bar with a live product list, 2
        /// builds a scan entry, and any other value builds no input field. It is forced to 0 when
        /// ShowProductSearch is false.
        /// </summary>
        private readonly int _searchType;
        /// <summary>
        /// Passed to every product query on this page; subclasses set it through the ProductLimit
        /// property.
        /// </summary>
        private ProductLimit _productLimit;
        /// <summary>
        /// Exists only in mode 2 and is null otherwise, so every use checks for null first.
        /// </summary>
        private readonly TorsaLin.Elements.ExtendedEntry _txtScan;
        /// <summary>
        /// Exists only in mode 1.
        /// </summary>
        private readonly SearchBar _sbSearch;
        private readonly StackLayout _footer;
        private readonly Label _lblRowCount, _lblQtyCount, _lblSumPrice;
        /// <summary>
        /// The product list exists only in mode 1. It takes the place of the line list while search
        /// text is present.
        /// </summary>
        private readonly ListView _listViewLines, _listViewProducts;
        private readonly Button _btnSearch, _btnScan;
        protected readonly Button _btnFinish;

        protected abstract Order Order { get; }

        protected abstract void OnProductSelected(Product product, Syvidex.Barcodes.BarcodeData barcodedata);
        protected abstract void OnOrderLineSelected(OrderLine line);
        protected abstract void OnFinishOrder();

        /// <summary>
        /// The engine is created once in the constructor for the ProductNumber data type and is
        /// reused by every call to ScanProduct.
        /// </summary>
        private Barcode.BarcodeParserManager barcodeParserManager = new Barcode.BarcodeParserManager();
        private Syvidex.Barcodes.BarcodeParserEngine barcodeParserEngine;

        public OrderLineListPage()
        {
            barcodeParserEngine = barcodeParserManager.CreateEngine(Syvidex.Barcodes.BarcodeDataType.ProductNumber);

            _searchType = TerminalConfiguration.System.GetInteger("OrderLine.ProductSearch", 0);
            // A subclass that overrides ShowProductSearch to return false removes the input field,
            // whatever the configuration says.
            if (!ShowProductSearch)
                _searchType = 0;

            var layout = new StackLayout
            {
                Padding = 0,
                Spacing = 0
            };

            if (_searchType == 2)
            {
                _txtScan = new TorsaLin.Elements.ExtendedEntry()
                {
                    FontSize = TerminalConfiguration.System.GetDouble("ProductScan.FontSize", FontSize.Medium),
                    Placeholder = T("Scan"),
                    Keyboard = TerminalConfiguration.System.GetInteger("ProductScan.Keyboard", 0) == 0 ? Keyboard.Text : Keyboard.Numeric,
                    SelectAllOnFocus = true
                };

                // Fires when the user confirms the entry. Empty text is ignored, so pressing enter
                // on a blank field does nothing.
                _txtScan.Completed += async (s, e) =>
                {
                    if (String.IsNullOrEmpty(_txtScan.Text))
                        return;
                    await ScanProduct(_txtScan.Text);
                };

                layout.Children.Add(_txtScan);
            }
            else if (_searchType == 1)
            {
                _sbSearch = new TorsaLin.Elements.ExtendedSearchBar() { Placeholder = T("Search") };

                // The handler uses _footer and the two lists, which are assigned later in the
                // constructor; this works because the event can only fire after construction.
                // Non-empty text hides the lines and footer and shows the product list, and
                // clearing the text reverses this.
                _sbSearch.TextChanged += (s, e) =>
                {
                    var text = e.NewTextValue;
                    _footer.IsVisible = String.IsNullOrEmpty(text);
                    _listViewLines.IsVisible = String.IsNullOrEmpty(text);
                    _listViewProducts.IsVisible = !String.IsNullOrEmpty(text);

                    if (!String.IsNullOrEmpty(text))
                    {
                        // The list is cleared before the query runs. The OR query with
                        // BeginingLike matches any product whose ID or name starts with the text;
                        // for example, typing "12" lists product "1234" and a product named "12mm
                        // bolt".
                        _listViewProducts.ItemsSource = new Product[]{ };
                        var query = new ProductQuery(QueryOperator.Or) { IDCondition = QueryStringCondition.BeginingLike, NameCondition = QueryStringCondition.BeginingLike, ID = text, Name = text };
                        _listViewProducts.ItemsSource = BusinessLayer.GetProducts(query, _productLimit, 50, 0);
                    }
                };

                layout.Children.Add(_sbSearch);
            }

            layout.Children.Add(new BoxView { HeightRequest = 1, Color = Color.FromHex("CCCCCC") });

            _listViewLines = new ListView();
            _listViewLines.ItemTemplate = new DataTemplate(typeof(TItemTemplate));
            // The template's delete action follows DeleteOrderLineEnabled, so a subclass can hide
            // deletion for every row.
            _listViewLines.ItemTemplate.SetValue(OrderLineContextActionsViewCell.DeleteActionEnabledProperty, DeleteOrderLineEnabled);
            _listViewLines.HasUnevenRows = true;

            _listViewLines.ItemTapped += (s, e) =>
            {
                var line = e.Item as OrderLine;
                if (line != null)
                    OnOrderLineSelected(line);
                // Clearing the selection removes the highlight and lets the same row be tapped
                // again.
                _listViewLines.SelectedItem = null;
            };

            // The delete command reaches the cells through the list's BindingContext. The command
            // parameter is expected to be the OrderLine to delete.
            _listViewLines.BindingContext = new ContextActionsBinding
            {
                OnDelete = new Command(async e =>
                {
                    // Deletion is allowed only while the order can be edited; otherwise the user
                    // gets a locked-order message.
                    if (Order.CanEdit())
                    {
                        var line = e as OrderLine;
                        // If the parameter is not an OrderLine, line is null and the brackets are
                        // empty.
                        var confirm = await DisplayAlert(T("Confirm"), T("ConfirmDeleteElement") + " (" + line?.ProductID + ")", T("Yes"), T("No"));
                        if (confirm)
                        {
                            BusinessLayer.DeleteOrderLine(line);
                            // Reloading after the delete also refreshes the footer totals.
                            UpdateLinesListView();
                        }
                    }
                    else
                        await DisplayAlert(T("Confirm"), T("UnableToDeleteOrderIsLocked"), T("Button.Ok"));
                })
            };

            layout.Children.Add(_listViewLines);

            if (_searchType == 1)
            {
                _listViewProducts = new ListView();
                _listViewProducts.IsVisible = false;

                _listViewProducts.ItemTemplate = new DataTemplate(typeof(ProductViewCell));
                _listViewProducts.HasUnevenRows = true;

                _listViewProducts.ItemTapped += (s, e) =>
                {
                    var product = e.Item as Product;
                    if (product != null)
                        OnProductSelected(product, new Syvidex.Barcodes.BarcodeData());
                    _listViewProducts.SelectedItem = null;
                    // Clearing the text raises TextChanged, which hides the product list and shows
                    // the lines and footer again.
                    _sbSearch.Text = String.Empty;
                };

                layout.Children.Add(_listViewProducts);
            }            

            layout.Children.Add(new BoxView { HeightRequest = 1, Color = Color.FromHex("CCCCCC") });

            _lblRowCount = new Label { HorizontalOptions = LayoutOptions.Start, HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center, LineBreakMode = LineBreakMode.HeadTruncation, FontSize = FontSize.Small };
            _lblQtyCount = new Label { HorizontalOptions = LayoutOptions.FillAndExpand, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center, LineBreakMode = LineBreakMode.HeadTruncation, FontSize = FontSize.Small };
            _lblSumPrice = new Label { HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center, LineBreakMode = LineBreakMode.HeadTruncation, FontSize = FontSize.Small };

            _footer = new StackLayout() { Padding = 5, Spacing = 5, Orientation = StackOrientation.Horizontal};
            _footer.Children.Add(_lblRowCount);
            _footer.Children.Add(_lblQtyCount);
            _footer.Children.Add(_lblSumPrice);
            layout.Children.Add(_footer);

            Content = layout;

            // The advanced search button needs both ShowProductSearch and the configuration flag,
            // which defaults to true.
            if (ShowProductSearch && TerminalConfiguration.System.GetBoolean("OrderLine.ProductSearch.Advanced", true))
            {
                _btnSearch = new Button()
                {
                    Text = T("Search"),
                    Command = new Command(() => AdvancedSearch())
                };

                ButtonColor.Gray(_btnSearch);
                ButtonBar.Add(_btnSearch);
            }

            // The camera button appears only when the configured scanner type is CameraScanning.
            if (TerminalConfiguration.System.GetInteger("Scanner.Type", (int)ScannerType.Default) == (int)ScannerType.CameraScanning)
            {
                _btnScan = new Button()
                {
                    Text = T("Scan"),
                    Command = new Command(() => ScanWithCamera())
                };

                ButtonColor.Gray(_btnScan);
                ButtonBar.Add(_btnScan);
            }

            _btnFinish = new Button()
            {
                Text = T("Finish"),
                Command = new Command(FinishOrder)
            };

            ButtonColor.Green(_btnFinish);
            ButtonBar.Add(_btnFinish);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // A stored order loses its finish button. The null-conditional check means a null
            // Order keeps the button.
            if (Order?.OrderStatus == OrderStatus.Stored)
                ButtonBar.Remove(_btnFinish);

            UpdateLinesListView();

            UpdateGuiState();

            // CanEdit() != false is true for a null Order as well as an editable one. The entry
            // gets focus only with the default scanner type, so input can go straight into it.
            if (Order?.CanEdit() != false && TerminalConfiguration.System.GetInteger("Scanner.Type", (int)ScannerType.Default) == (int)ScannerType.Default)
                _txtScan?.Focus();
        }

        /// <summary>
        /// Search and scan controls follow Order.CanEdit(), and the finish button follows
        /// Order.CanSynchronize(). Each control is checked for null because whether it exists
        /// depends on the configuration.
        /// </summary>
        private void UpdateGuiState()
        {
            if (_btnSearch != null)
            {
                _btnSearch.IsEnabled = Order.CanEdit();
            }
            if (_btnScan != null)
            {
                _btnScan.IsEnabled = Order.CanEdit();
            }
            if (_btnFinish != null)
            {
                _btnFinish.IsEnabled = Order.CanSynchronize();
            }
            if (_txtScan != null)
            {
                _txtScan.IsEnabled = Order.CanEdit();
                _txtScan.IsVisible = Order.CanEdit();
            }
            if (_sbSearch != null)
            {
                _sbSearch.IsEnabled = Order.CanEdit();
                _sbSearch.IsVisible = Order.CanEdit();
            }
        }

        protected override Task OnBarcodeEvent(Barcode.Barcode barcode)
        {
            // Barcodes from the scanner are handled here only while the order is editable;
            // otherwise they go to the base page.
            if (Order.CanEdit())
            {
                if (barcode.Symbology == Barcode.Symbology.GS1DataBar && TerminalConfiguration.System.GetBoolean("BarcodeParser.Syvidex.Barcodes.GS1128BarcodeParser.RequireAim", false))
                     barcode.BarcodeData = "]C1" + barcode.BarcodeData;                

                return ScanProduct(barcode.BarcodeData);
            }

            return base.OnBarcodeEvent(barcode);
        }

        protected async void AdvancedSearch()
        {
            // A product picked on the search page is passed on with an empty BarcodeData, just
            // like a search-bar tap.
            await SearchPages.ProductSearch(Navigation, _productLimit, (product) =>
            {
                OnProductSelected(product, new Syvidex.Barcodes.BarcodeData());
            });
        }

        private async void ScanWithCamera()
        {
            var barcode = await BarcodeScanner.Scan(Navigation, "", "");
            // A null result means nothing was scanned, and it is ignored.
            if (barcode != null)
            {
				await ScanProduct(barcode);
            }
        }

        /// <summary>
        /// Lines are loaded on a background thread; the list and labels are set after the await.
        /// With a null Order the list stays empty and every count shows 0.
        /// </summary>
        public async void UpdateLinesListView()
        {
            IList<OrderLine> orderLines = new List<OrderLine>();

            if (Order != null)
            {
                orderLines = await Task.Run(() => GetOrderLines(Order.ID));
            }

            var totalQty = orderLines.Sum(x => x.Quantity);

            _listViewLines.ItemsSource = orderLines;

            // Short labels are used on phones only when three labels share the footer row.
            var useShortLabels = Device.Idiom == TargetIdiom.Phone && ShowSumPrice;

            _lblRowCount.Text = T(useShortLabels ? "RowCountShort" : "RowCount") + ": " + orderLines.Count;
            // The % 1 test checks for a whole number: a total of 3 shows "3", and 2.5 shows
            // "2.50".
            _lblQtyCount.Text = T(useShortLabels ? "SumQtyShort" : "SumQty") + ": " +  (totalQty % 1 == 0 ? totalQty.ToString("0") : totalQty.ToString("0.00"));

            if (ShowSumPrice)
            {
                _lblSumPrice.IsVisible = true;
                // With the price label shown, the quantity is centered; without it, the quantity
                // moves to the right end.
                _lblQtyCount.HorizontalTextAlignment = TextAlignment.Center;
                var sumPrice = orderLines.Sum(x => x.SumPrice);
                _lblSumPrice.Text = T(useShortLabels ? "SumPriceShort" : "SumPrice") + ": " + sumPrice.ToString("0.00");
            }
            else
            {
                _lblSumPrice.IsVisible = false;
                _lblQtyCount.HorizontalTextAlignment = TextAlignment.End;
            }
        }

        /// <summary>
        /// By default, loads the lines of Order sorted by product ID in ascending order. Subclasses
        /// may override it to change which lines are listed.
        /// </summary>
        protected virtual IList<OrderLine> GetOrderLines(int orderId)
        {
            return BusinessLayer.GetOrderLines(Order.ID, OrderLineOrderBy.ProductID, OrderByDirection.Asc);
        }

        /// <summary>
        /// Steps in order: check the optional format, parse with the barcode engine, take the
        /// product number or batch number, query products, narrow the results, then hand the result
        /// to OnProductSelected. The scan entry is cleared at the end.
        /// </summary>
        private async Task ScanProduct(string barcode)
        {
            // An empty format setting skips the check. Regex.IsMatch accepts a match anywhere in
            // the text unless the pattern is anchored.
            if (!String.IsNullOrEmpty(TerminalConfiguration.System.GetString("OrderLine.ProductSearch.Format", "")) && !System.Text.RegularExpressions.Regex.IsMatch(barcode, TerminalConfiguration.System.GetString("OrderLine.ProductSearch.Format", "")))
            {
                if (TerminalConfiguration.System.GetBoolean("OrderLine.PlayErrorSound", false))
                    Sound.Error();

                if (TerminalConfiguration.System.GetBoolean("OrderLine.ShowToastError", false))
                    Toast.Error(T("InvalidBarcode") + " (" + barcode + ")", ToastPosition.Bottom);
                else
                    await DisplayAlert(T("Error"), T("InvalidBarcode") + " (" + barcode + ")", T("Ok"));

                if (_txtScan != null)
                {
                    // Clears the rejected input so the next scan starts from an empty field.
                    _txtScan.Text = string.Empty;
                    if(_searchType == 0)
                        _txtScan.Focus();
                }

                return;
            }

            Syvidex.Barcodes.BarcodeData barcodedata = null;
            // Any parse exception shows an alert and stops the scan.
            try
            {
                barcodedata = barcodeParserEngine.Parse(barcode);
            }
            catch
            {
                await DisplayAlert(T("Title.Error message"), "Unable to parse data! (" + barcode + ")", T("Button.Ok"));
                return;
            }

            // The product number is preferred. A batch number is used only when no product number
            // is present, and data with neither is rejected.
            if(barcodedata.Contains(Syvidex.Barcodes.BarcodeDataType.ProductNumber))
            {
                barcode = barcodedata.GetData(Syvidex.Barcodes.BarcodeDataType.ProductNumber).ToString();
            }
            else if(barcodedata.Contains(Syvidex.Barcodes.BarcodeDataType.ManufacturingBatchNumber))
            {
                barcode = barcodedata.GetData(Syvidex.Barcodes.BarcodeDataType.ManufacturingBatchNumber).ToString();
            }
            else
            {
                await DisplayAlert(T("Title.Error message"), "The barcode data contains no supported data types.", T("Button.Ok"));
                return;
            }

            // The OR query matches a product if any of ID, ID1, ID2, EpdNumber or Gtin matches the
            // barcode.
            var query = new ProductQuery(QueryOperator.Or) { ID = barcode, ID1 = barcode, ID2 = barcode, EpdNumber = barcode, Gtin = barcode };

            // With ProdID type 5 configured, a 10-character barcode must match ID exactly.
            if (barcode?.Length == 10 && TerminalConfiguration.System.GetInteger("ProductSearch.ProdID.Type", 0) == 5)
                query.IDCondition = QueryStringCondition.Equal;

            var products = BusinessLayer.GetProducts(query, _productLimit, 0, 0);

            // When an exact ID search returns several products, the one whose ID equals the
            // barcode wins; otherwise the product with the highest ID is used. For example,
            // "0000012345" matching products "0000012345" and "A1" picks "0000012345".
            if (products.Count > 1 && query.IDCondition == QueryStringCondition.Equal && !String.IsNullOrWhiteSpace(query.ID))
            {
                var productToShow = products.Where(p => p.ID == query.ID).FirstOrDefault();
                if (productToShow == null)
                    productToShow = products.OrderByDescending(p => p.ID).First();
                products = new List<Product>() { productToShow };
            }

            if (products.Count == 0)
            {
                if (TerminalConfiguration.System.GetBoolean("OrderLine.ProductSearch.AllowNotFound", false))
                {
                    // When not-found products are allowed, a placeholder with the barcode as ID
                    // and an empty name is passed on.
                    OnProductSelected(new Product() { ID = barcode, Name = string.Empty }, barcodedata);
                }
                else
                {
                    if (TerminalConfiguration.System.GetBoolean("OrderLine.PlayErrorSound", false))
                        Sound.Error();

                    if (TerminalConfiguration.System.GetBoolean("OrderLine.ShowToastError", false))
                        Toast.Error(T("ProductNotFound") + " (" + barcode + ")", ToastPosition.Bottom);
                    else
                        await DisplayAlert(T("Error"), T("ProductNotFound") + " (" + barcode + ")", T("Ok"));
                }
            }
            else if (products.Count == 1)
            {
                OnProductSelected(products[0], barcodedata);
            }
            else
            {
                // Several matches open a picker page; a null result means nothing was chosen, and
                // nothing happens.
                var product = await SearchPages.ProductListPage(Navigation, products);
                if (product != null)
                    OnProductSelected(product, barcodedata);
            }

            if (_txtScan != null)
            {
                _txtScan.Text = string.Empty;
                // Refocuses under the same conditions as OnAppearing, so consecutive scans can go
                // into the entry.
                if (Order?.CanEdit() != false && TerminalConfiguration.System.GetInteger("Scanner.Type", (int)ScannerType.Default) == (int)ScannerType.Default)
                    _txtScan?.Focus();
            }
        }

        protected async void FinishOrder()
        {
            // An order with no lines does nothing when Finish is pressed, and no message is shown.
            var finish = BusinessLayer.GetOrderLines(Order.ID, OrderLineOrderBy.ProductID, OrderByDirection.Asc).Count > 0;

            // Without FinishSettings, the finish page is skipped and the order finishes at once.
            if (finish && FinishSettings != null)
            {
                // The finish page completes tcs with the user's choice; OnFinishOrder runs only
                // when it is true.
                var tcs = new TaskCompletionSource<bool>();
                var page = new OrderFinishPage<TItemTemplate>(Order, FinishSettings, tcs);
                await Navigation.PushAsync(page, false);
                finish = await tcs.Task;
            }

            if (finish)
                OnFinishOrder();
        }

        /// <summary>
        /// When null, FinishOrder calls OnFinishOrder without showing the finish page.
        /// </summary>
        protected OrderFinishSettings FinishSettings { get; set; }

        /// <summary>
        /// Limits every product query: search bar, advanced search and scanning.
        /// </summary>
        protected ProductLimit ProductLimit {
            get { return _productLimit; }
            set { _productLimit = value; }
        }

        /// <summary>
        /// Read on every call to UpdateLinesListView. It controls the price label and whether
        /// phones use the short labels.
        /// </summary>
        protected bool ShowSumPrice { get; set; }

        /// <summary>
        /// Read once in the constructor when the line template is built.
        /// </summary>
        protected virtual bool DeleteOrderLineEnabled {
            get { return true; }
        }

        /// <summary>
        /// Read in the constructor, where it decides the input mode and whether the advanced search
        /// button is created.
        /// </summary>
        protected virtual bool ShowProductSearch {
            get { return true; }
        }
    }
}
