/*
 * Shows a product search page that builds product queries from configurable entry fields and an
 * optional barcode entry, loads matching products in pages, and hands chosen products back through
 * a callback. The runtime type of the config decides the mode: a ProductSearchPageConfig returns
 * one product on tap, while any other ProductsSearchPageConfig lets the user tick rows and return
 * them with an OK toolbar item. Entry events, first appearance and scrolling to the last row all
 * go through LoadProducts, which merges overlapping requests through shared flags and the _skip
 * paging offset. Scanned barcodes, from the camera button or the barcode event, are looked up
 * directly and skip the list.
 */
using TorsaLin.Barcode;
using MvvmHelpers;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.Elements;
using TorsaLin.Pages.Elements;
using TorsaLin.ValueConverters;
using TorsaLin.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace TorsaLin.Pages.Views
{
    public class ProductSearchPage : BaseView
    {
        /// <summary>
        /// Page size passed to BusinessLayer.GetProducts; with 450 matches the list fills in three
        /// loads of 200, 200 and 50 rows.
        /// </summary>
        private const int TAKE = 200;

        /// <summary>
        /// Read once from the ProductSearch.Barcode setting; when false, _barcodeSearch stays null
        /// and _productQueryBarcode keeps its initial values.
        /// </summary>
        private readonly bool _useBarcode;

        /// <summary>
        /// True only when the config is the single-product subclass; it picks tap-to-return over
        /// tick-and-save throughout the page.
        /// </summary>
        private readonly bool _searchSingleProduct;
        private readonly ProductsSearchPageConfig _config;

        private readonly Action<Product> _singleProductCallback;

        private readonly Action<IList<Product>> _multiProductCallback;

        private readonly ToolbarItem _okToolbarItem;

        private readonly ToolbarItem _selectAllToolbarItem;

        private readonly TorsaLin.ViewModels.IsBusyViewModel _model;

        private readonly ListView _listViewProducts;
        private readonly Entry _barcodeSearch;

        /// <summary>
        /// Backing collection of the list view; it is cleared when a load starts at offset zero and
        /// appended to for later pages.
        /// </summary>
        private readonly ObservableRangeCollection<ProductWithSelection> _products;

        /// <summary>
        /// OR query filled from the barcode entry so one scanned value can match ID, ID1, EpdNumber
        /// or Gtin; it is sent alongside _productQuery on every load.
        /// </summary>
        private readonly ProductQuery _productQueryBarcode;
        /// <summary>
        /// AND query rebuilt from the visible search fields whenever _newProductSearch is set.
        /// </summary>
        private readonly ProductQuery _productQuery;
        private readonly List<SearchField> _searchFields;
        private readonly Grid _gridEntry;

        /// <summary>
        /// Offset of the next page: 0 before the first load and after a new search, positive while
        /// more rows remain, and -1 once all rows are loaded, which stops ProductAppearing from
        /// loading more.
        /// </summary>
        private int _skip;

        /// <summary>
        /// Set by entry events so the next pass of LoadProducts rebuilds _productQuery and restarts
        /// paging at offset zero.
        /// </summary>
        private bool _newProductSearch;

        /// <summary>
        /// Set by every LoadProducts call; a running load loop checks it and does one more pass, so
        /// requests made during a load are not lost.
        /// </summary>
        private bool _updateRequested;

        /// <summary>
        /// Guards LoadProducts so only one load loop runs at a time.
        /// </summary>
        private bool _updateRunning;

        /// <summary>
        /// Ensures the initial load happens on the first appearance only, not each time the page is
        /// shown again.
        /// </summary>
        private bool _appeared;

        public ProductSearchPage(ProductsSearchPageConfig config)
        {
            _useBarcode = TerminalConfiguration.System.GetBoolean("ProductSearch.Barcode", false);
            _products = new ObservableRangeCollection<ProductWithSelection>();
            _productQueryBarcode = new ProductQuery(QueryOperator.Or);
            _productQuery = new ProductQuery(QueryOperator.And);
            _searchFields = new List<SearchField>();

            _config = config;

            // The subclass check must come first, because a ProductSearchPageConfig also matches
            // the base type test below.
            _searchSingleProduct = _config is ProductSearchPageConfig;
            if (_config is ProductSearchPageConfig singleProductConfig)
            {
                _singleProductCallback = singleProductConfig.Callback;
            }
            else if (_config is ProductsSearchPageConfig productListConfig)
            {
                // Through the base-typed parameter this reads the base Callback, which takes a
                // product list.
                _multiProductCallback = config.Callback;
            }

            _model = new TorsaLin.ViewModels.IsBusyViewModel { Title = T("ProductSearch") };
            this.BindingContext = _model;

            // Toolbar items supplied by the caller come before the page's own All and OK items.
            foreach (var item in _config.ToolbarItems)
            {
                ToolbarItems.Add(item);
            }

            // Selection toolbar items exist only in multi-product mode; UpdateSelectAllToolbarItem
            // returns early when _selectAllToolbarItem is null.
            if (!_searchSingleProduct)
            {
                _selectAllToolbarItem = new ToolbarItem(T("All"), Icons.Toolbar.SelectAll, SelectUnselectAll);
                _okToolbarItem = new ToolbarItem(T("Button.Ok"), Icons.Toolbar.Save, Save);

                ToolbarItems.Add(_selectAllToolbarItem);
                ToolbarItems.Add(_okToolbarItem);
            }

            // Two-column form: labels in the auto-sized column, entries in the star column; each
            // search field appends its own row.
            _gridEntry = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                ColumnDefinitions =
                {
                    new ColumnDefinition{ Width = GridLength.Auto },
                    new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star) },
                },
                ColumnSpacing = 5,
                RowSpacing = 0,
                Padding = new Thickness(10),
            };

            // The barcode entry takes the first row across both columns and always searches on
            // Completed, not on every keystroke.
            if (_useBarcode)
            {
                _barcodeSearch = new ExtendedEntry
                {
                    FontSize = FontSize.Small,
                    HorizontalOptions = LayoutOptions.Fill,
                    Placeholder = T("Scan"),
                    Keyboard = TerminalConfiguration.System.GetInteger("ProductScan.Keyboard", 0) == 1 ? Keyboard.Numeric : Keyboard.Text,
                    SelectAllOnFocus = true
                };
                _barcodeSearch.Completed += EntryChanged;
                _gridEntry.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                _gridEntry.Children.Add(_barcodeSearch, 0, _gridEntry.RowDefinitions.Count() - 1);
                Grid.SetColumnSpan(_barcodeSearch, 2);
            }

            // Only ProdID and ProdNm default to type 1 (shown, Contains); the other fields stay
            // hidden unless their ProductSearch.<field>.Type setting is above zero. Rows appear in
            // this call order.
            AddSearchField("ProdID", x => x.ID, x => x.IDCondition, 1, TerminalConfiguration.System.GetInteger("ProductSearch.ProdIdOnlyNumeric", 0) == 1 ? Keyboard.Numeric : Keyboard.Text);
            AddSearchField("ProdNm", x => x.Name, x => x.NameCondition, 1);
            AddSearchField("EpdNo", x => x.EpdNumber, x => x.EpdNumberCondition);
            AddSearchField("Gtin", x => x.Gtin, x => x.GtinCondition);
            AddSearchField("ProdID1", x => x.ID1, x => x.ID1Condition);
            AddSearchField("ProdID2", x => x.ID2, x => x.ID2Condition);
            AddSearchField("Inf1", x => x.Info1, x => x.Info1Condition);
            AddSearchField("Inf2", x => x.Info2, x => x.Info2Condition);
            AddSearchField("Inf3", x => x.Info3, x => x.Info3Condition);

            _listViewProducts = new ListView()
            {
                ItemTemplate = new DataTemplate(typeof(ProductWithSelectionViewCell)),
                HasUnevenRows = true
            };
            _listViewProducts.ItemTapped += ProductTapped;
            _listViewProducts.ItemAppearing += ProductAppearing;
            _listViewProducts.ItemsSource = _products;

            // Context actions in the cell template bind to this object; OnFavorite flips the flag
            // at once and saves the product on a background task without waiting for it.
            _listViewProducts.BindingContext = new ProductContextActionsBinding
            {
                OnFavorite = new Command(e =>
                {
                    var product = e as ProductWithSelection;
                    product.IsFavorite = !product.IsFavorite;

                    new Task(() =>
                    {
                        BusinessLayer.UpdateProduct(product.Product);
                    }).Start();
                }),
            };

            var wait = new BoxView { HeightRequest = 3, Color = Color.Blue };
            // The progress bar turns blue while IsBusy is true and grey otherwise, so it shows
            // when LoadProducts is running.
            wait.SetBinding(BoxView.ColorProperty, "IsBusy", converter: new BooleanToColorConverter(Color.FromHex("CCCCCC"), Color.Blue));

            // The camera scan button is added only when the configured scanner type is camera
            // scanning; a null result means the scan returned nothing and no lookup is made.
            if (TerminalConfiguration.System.GetInteger("Scanner.Type", (int)ScannerType.Default) == (int)ScannerType.CameraScanning)
            {
                var buttonScanProduct = new Button
                {
                    Text = T("Scan"),
                    Image = Icons.Button.Camera,
                    Command = new Command(async () =>
                    {
                        var barcode = await BarcodeScanner.Scan(Navigation);
                        if (barcode != null)
                        {
                            await ScanProduct(barcode);
                        }
                    })
                };
                ButtonBar.Add(buttonScanProduct);
            }

            var statusLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Fill,
                Margin = 3
            };
            statusLabel.SetBinding(Label.TextProperty, "Status");

            this.Content = new StackLayout
            {
                Spacing = 0,
                Children =
                {
                    _gridEntry,
                    wait,
                    _listViewProducts,
                    new BoxView { HeightRequest = 1, Color = Color.FromHex("CCCCCC") },
                    statusLabel
                }
            };
        }

        /// <summary>
        /// Toggles the whole list: if every row is already ticked all are cleared, otherwise all
        /// are ticked. An empty list is left as is.
        /// </summary>
        private void SelectUnselectAll()
        {
            if (_products.Count == 0)
            {
                return;
            }
            var allSelected = _products.All(x => x.IsSelected);
            foreach (var product in _products)
            {
                product.IsSelected = !allSelected;
            }

            UpdateSelectAllToolbarItem();
        }

        /// <summary>
        /// Returns the ticked products, unwrapped from their selection wrappers, through the list
        /// callback.
        /// </summary>
        private void Save()
        {
            _multiProductCallback?.Invoke(_products.Where(x => x.IsSelected).Select(x => x.Product).ToList());
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();

            // The initial load runs once; the barcode entry, when present, gets focus on every
            // appearance so a scan can go straight into it.
            if (!_appeared)
            {
                _appeared = true;
                await LoadProducts();
            }

            _barcodeSearch?.Focus();
        }

        /// <summary>
        /// Loads the next page when the last row in the collection scrolls into view and more rows
        /// remain (_skip &gt; 0). The handler is detached during the load so rows appearing
        /// meanwhile cannot start another page request.
        /// </summary>
        private async void ProductAppearing(object sender, ItemVisibilityEventArgs e)
        {
            var product = e.Item as ProductWithSelection;
            if (_skip > 0 && product == _products[_products.Count - 1])
            {
                _listViewProducts.ItemAppearing -= ProductAppearing;
                await LoadProducts();
                _listViewProducts.ItemAppearing += ProductAppearing;
            }
        }

        /// <summary>
        /// Adds a label and entry row for one ProductQuery property when its configured type is
        /// above zero. The two expressions name the value property and its condition property,
        /// which SearchField.UpdateQuery sets through reflection; both must be plain property
        /// accesses.
        /// </summary>
        private void AddSearchField(string field, Expression<Func<ProductQuery, string>> fieldLambda, Expression<Func<ProductQuery, QueryStringCondition>> conditionLamda, int defaultType = 0, Keyboard keyboard = null)
        {
            var type = TerminalConfiguration.System.GetInteger($"ProductSearch.{field}.Type", defaultType);

            if (type > 0)
            {
                var label = new Label { Text = L10N.GetText(field) + ":", VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = FontSize.Small };
                var entry = new ExtendedEntry { FontSize = FontSize.Small, HorizontalOptions = LayoutOptions.Fill, SelectAllOnFocus = true, Keyboard = keyboard ?? Keyboard.Text };

                _gridEntry.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                _gridEntry.Children.Add(label, 0, _gridEntry.RowDefinitions.Count() - 1);
                _gridEntry.Children.Add(entry, 1, _gridEntry.RowDefinitions.Count() - 1);

                // ProductSearch.Trigger 0 searches on each keystroke; any other value searches
                // only when the entry is completed.
                if (TerminalConfiguration.System.GetInteger("ProductSearch.Trigger", 0) == 0)
                {
                    entry.TextChanged += EntryChanged;
                }
                else
                {
                    entry.Completed += EntryChanged;
                }

                var searchField = new SearchField { FieldLamda = fieldLambda, ConditionLamda = conditionLamda, Entry = entry };

                // Maps the configured type to the default match mode: 1 Contains, 2 StartsWith, 3
                // EndsWith, 4 ExactMatch, 5 ExactMatchIgnoringZeros; any other positive value
                // falls back to Contains.
                switch (type)
                {
                    case 1:
                        searchField.QueryCondition = QueryStringCondition.Contains;
                        break;
                    case 2:
                        searchField.QueryCondition = QueryStringCondition.StartsWith;
                        break;
                    case 3:
                        searchField.QueryCondition = QueryStringCondition.EndsWith;
                        break;
                    case 4:
                        searchField.QueryCondition = QueryStringCondition.ExactMatch;
                        break;
                    case 5:
                        searchField.QueryCondition = QueryStringCondition.ExactMatchIgnoringZeros;
                        break;
                    default:
                        searchField.QueryCondition = QueryStringCondition.Contains;
                        break;
                }
                _searchFields.Add(searchField);
            }
        }

        /// <summary>
        /// Links one visible entry to a value property and a condition property of ProductQuery.
        /// </summary>
        private class SearchField
        {
            public Expression<Func<ProductQuery, string>> FieldLamda { get; set; }

            public Entry Entry { get; set; }

            public QueryStringCondition QueryCondition { get; internal set; }

            public Expression<Func<ProductQuery, QueryStringCondition>> ConditionLamda { get; internal set; }

            /// <summary>
            /// Copies the entry text into the query, with an empty entry becoming null. Leading or
            /// trailing '*' or '%' override the configured mode: "*abc*" gives Contains "abc",
            /// "*abc" gives EndsWith "abc", and "abc%" gives StartsWith "abc". Trim strips every
            /// such character at both ends, not just one.
            /// </summary>
            internal void UpdateQuery(ProductQuery productQuery)
            {
                string value = Entry.Text;
                QueryStringCondition queryCondition = QueryCondition;

                switch (value)
                {
                    case "":
                        value = null;
                        break;
                }

                if (value != null)
                {
                    if ((value.StartsWith("*") || value.StartsWith("%")) && (value.EndsWith("*") || value.EndsWith("%")))
                    {
                        value = value.Trim('*', '%');
                        queryCondition = QueryStringCondition.Contains;
                    }
                    else if (value.StartsWith("*") || value.StartsWith("%"))
                    {
                        value = value.Trim('*', '%');
                        queryCondition = QueryStringCondition.EndsWith;
                    }
                    else if (value.EndsWith("*") || value.EndsWith("%"))
                    {
                        value = value.Trim('*', '%');
                        queryCondition = QueryStringCondition.StartsWith;
                    }
                }

                ((FieldLamda.Body as MemberExpression).Member as PropertyInfo).SetValue(productQuery, value);
                ((ConditionLamda.Body as MemberExpression).Member as PropertyInfo).SetValue(productQuery, queryCondition);
            }
        }

        /// <summary>
        /// Caller settings for the page: Limit is passed to every product query, and the runtime
        /// type of the instance picks the mode.
        /// </summary>
        public class ProductsSearchPageConfig
        {
            public ProductLimit Limit { get; set; }

            public Action<IList<Product>> Callback { get; set; }

            public List<ToolbarItem> ToolbarItems { get; } = new List<ToolbarItem>();
        }

        /// <summary>
        /// Hides the base Callback with a single-product one; the page reads this property only
        /// when the config is this subclass.
        /// </summary>
        public class ProductSearchPageConfig : ProductsSearchPageConfig
        {
            public new Action<Product> Callback { get; set; }
        }

        /// <summary>
        /// Shared handler for all entries. It marks a new search, copies the barcode text into the
        /// OR query's four properties, and asks for a load; only a change in the barcode entry may
        /// pick a lone match automatically.
        /// </summary>
        private async void EntryChanged(object sender, EventArgs e)
        {
            if (sender == _barcodeSearch)
            {
                _barcodeSearch?.Focus();
            }

            _newProductSearch = true;

            if (_useBarcode)
            {
                string searchText = _barcodeSearch.Text;
                switch (searchText)
                {
                    case "":
                        searchText = null;
                        break;
                }

                _productQueryBarcode.ID = searchText;
                _productQueryBarcode.ID1 = searchText;
                _productQueryBarcode.EpdNumber = searchText;
                _productQueryBarcode.Gtin = searchText;
            }

            await LoadProducts(sender == _barcodeSearch);
        }

        /// <summary>
        /// Runs the load loop: a call made while a loop is running only sets _updateRequested and
        /// returns, and the running loop makes another pass. Each pass counts matches and fetches
        /// one page on worker threads, then updates the list and the status footer.
        /// </summary>
        private async Task LoadProducts(bool selectWhenOne = false)
        {
            _updateRequested = true;
            if (!_updateRunning)
            {
                _updateRunning = true;
                _model.IsBusy = true;
                while (_updateRequested)
                {
                    _updateRequested = false;

                    if (_newProductSearch)
                    {
                        _newProductSearch = false;

                        // Query fields are rebuilt only for a new search, so paging passes reuse
                        // the same query.
                        foreach (var item in _searchFields)
                        {
                            item.UpdateQuery(_productQuery);
                        }
                        _skip = 0;
                    }

                    var productCount = await Task.Run(() => BusinessLayer.CountProducts(new ProductQuery[] { _productQuery, _productQueryBarcode }, _config.Limit));
                    IList<Product> list = await Task.Run(() => BusinessLayer.GetProducts(new ProductQuery[] { _productQuery, _productQueryBarcode }, _config.Limit, TAKE, _skip, ProductOrderBy.Name));

                    // With ExactMatchIgnoringZeros on a non-blank ID, several hits are collapsed
                    // to one: the product whose ID equals the entry exactly, or else the one with
                    // the highest ID under descending order. The count is forced to 1 so paging
                    // ends.
                    if (list.Count > 1 && _productQuery.IDCondition == QueryStringCondition.ExactMatchIgnoringZeros && !string.IsNullOrWhiteSpace(_productQuery.ID))
                    {
                        var productToShow = list.Where(p => p.ID == _productQuery.ID).FirstOrDefault();
                        if (productToShow == null)
                        {
                            productToShow = list.OrderByDescending(p => p.ID).First();
                        }

                        list = new List<Product> { productToShow };
                        productCount = 1;
                    }

                    if (_skip == 0)
                    {
                        _products.Clear();
                    }

                    _products.AddRange(ProductWithSelection.Wrap(list));

                    // Paging stops when a page comes back empty or the list holds every counted
                    // product; with 450 matches, offsets go 0, 200, 400 and then -1.
                    if (list.Count == 0 || _products.Count == productCount)
                    {
                        _skip = -1;
                    }
                    else
                    {
                        _skip += list.Count;
                    }
                    _model.Status = T("Text.PaginationFooter", _products.Count(), productCount);
                }
                _model.IsBusy = false;
                _updateRunning = false;

                // Only the call that started the loop reaches this point, so automatic selection
                // happens only if that call asked for it.
                if (selectWhenOne && _products.Count == 1)
                {
                    ChooseFirstProduct(_products);
                }
            }
        }

        /// <summary>
        /// Single mode returns the tapped product; multi mode toggles its tick and refreshes the
        /// All/None label. The list selection is cleared so no row stays highlighted.
        /// </summary>
        private void ProductTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item is ProductWithSelection x)
            {
                if (_searchSingleProduct)
                {
                    _singleProductCallback?.Invoke(x.Product);
                }
                else
                {
                    x.IsSelected = !x.IsSelected;
                    UpdateSelectAllToolbarItem();
                }
            }
            _listViewProducts.SelectedItem = null;
        }

        /// <summary>
        /// Shows "None" when every row is ticked, since the next press clears them, and "All"
        /// otherwise; an empty list counts as all ticked.
        /// </summary>
        private void UpdateSelectAllToolbarItem()
        {
            if (_selectAllToolbarItem == null)
            {
                return;
            }
            var allSelected = _products.All(x => x.IsSelected);
            _selectAllToolbarItem.Text = T(allSelected ? "None" : "All");
        }

        /// <summary>
        /// Looks a scanned value up in ID, ID1, ID2, EpdNumber and Gtin at once. No match shows an
        /// error, one match is returned at once, and several open a picker whose choice goes to the
        /// callback for the current mode.
        /// </summary>
        private async Task ScanProduct(string barcode)
        {
            var query = new ProductQuery(QueryOperator.Or)
            {
                ID = barcode,
                ID1 = barcode,
                ID2 = barcode,
                EpdNumber = barcode,
                Gtin = barcode
            };
            // A 10-character code is matched on ID ignoring zeros, but only when the ProdID field
            // is configured as type 5.
            if (barcode?.Length == 10 && TerminalConfiguration.System.GetInteger("ProductSearch.ProdID.Type", 0) == 5)
            {
                query.IDCondition = QueryStringCondition.ExactMatchIgnoringZeros;
            }

            // Called directly rather than through Task.Run as in LoadProducts, with 0 for both
            // take and skip.
            var productsFound = BusinessLayer.GetProducts(query, _config.Limit, 0, 0);
            if (productsFound.Count == 0)
            {
                await this.DisplayAlert(T("Error"), T("ProductNotFound") + $" ({barcode})", T("Ok"));
            }
            else if (productsFound.Count == 1)
            {
                ChooseFirstProduct(productsFound);
            }
            else
            {
                var product = await SearchPages.ProductListPage(this.Navigation, productsFound);
                if (product != null)
                {
                    if (_searchSingleProduct)
                    {
                        _singleProductCallback?.Invoke(product);
                    }
                    else
                    {
                        _multiProductCallback?.Invoke(new List<Product> { product });
                    }
                }
            }
        }

        /// <summary>
        /// Barcodes delivered to the view go through the same lookup as the camera button.
        /// </summary>
        protected async override Task OnBarcodeEvent(Barcode.Barcode barcode)
        {
            await ScanProduct(barcode.BarcodeData);
        }

        /// <summary>
        /// Unwraps the first row so both overloads return products the same way.
        /// </summary>
        private void ChooseFirstProduct(IList<ProductWithSelection> listWithSingle)
        {
            ChooseFirstProduct(listWithSingle.Take(1).Select(x => x.Product).ToList());
        }

        /// <summary>
        /// Single mode gets the first product; multi mode gets a one-element list, so the callback
        /// sees the same type as from Save.
        /// </summary>
        private void ChooseFirstProduct(IList<Product> listWithSingle)
        {
            if (_searchSingleProduct)
            {
                _singleProductCallback?.Invoke(listWithSingle.First());
            }
            else
            {
                _multiProductCallback?.Invoke(listWithSingle.Take(1).ToList());
            }
        }
    }
}
