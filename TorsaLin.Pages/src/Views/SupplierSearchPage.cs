/*
 * Lets the user pick a supplier by typing into ID and name search fields, with matches listed in
 * pages of 200 loaded as the user scrolls. Text changes, the first appearance and scrolling to the
 * end all call LoadSuppliers, which merges overlapping calls through two flags so only one load
 * loop runs at a time. A tapped supplier goes either to the callback or, when a
 * TaskCompletionSource was given, is returned by popping the page and completing the task in
 * OnPopped.
 */
using MvvmHelpers;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.ValueConverters;
using TorsaLin.ViewModels;
using TorsaLin.Views;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;


namespace TorsaLin.Pages.Views
{
    public class SupplierSearchPage : BaseView
    {
        /// <summary>
        /// Page size for each GetSuppliers call.
        /// </summary>
        const int TAKE = 200;
        private readonly TaskCompletionSource<Supplier> _tcs;
        /// <summary>
        /// Kept between the tap and OnPopped so the task result can be set after navigation.
        /// </summary>
        private Supplier _selectedSupplier;

        private readonly IsBusyViewModel _model;
        private readonly System.Action<Supplier> _callback;
        private readonly ObservableRangeCollection<Supplier> _suppliers = new ObservableRangeCollection<Supplier>();
        private readonly Grid _gridEntry;
        private readonly Entry _txtSupNo;
        private readonly Entry _txtSupNm;
        private readonly ListView _listViewSuppliers;

        private readonly SupplierQuery _supplierQuery = new SupplierQuery();
        /// <summary>
        /// Offset of the next page: 0 makes the next load clear the list, and -1 means every
        /// matching row is loaded, which stops SupplierAppearing from fetching more.
        /// </summary>
        private int _skip = 0;
        /// <summary>
        /// Set by text changes so the next pass rebuilds the query from both entries and restarts
        /// at offset 0.
        /// </summary>
        private bool _newSupplierSearch;
        /// <summary>
        /// _updateRequested records that a load is wanted; _updateRunning marks an active loop, so
        /// a call arriving mid-load only sets the request and the running loop picks it up.
        /// </summary>
        private bool _updateRequested;
        private bool _updateRunning;
        /// <summary>
        /// OnAppearing runs each time the page is shown; this flag limits focusing and the first
        /// load to the first showing.
        /// </summary>
        private bool _appeared;

        public SupplierSearchPage(TaskCompletionSource<Supplier> tcs) : this(null, tcs) { }
        public SupplierSearchPage(System.Action<Supplier> callback) : this(callback, null) { }

        /// <summary>
        /// The public constructors pass null for one of the two; SupplierTapped chooses the result
        /// path by whether _tcs is null.
        /// </summary>
        private SupplierSearchPage(System.Action<Supplier> callback, TaskCompletionSource<Supplier> tcs)
        {
            _callback = callback;
            _tcs = tcs;
            _model = new IsBusyViewModel { Title = T("SupplierSearch") };
            BindingContext = _model;
            // These conditions apply to the first load from OnAppearing, before any text change
            // has made LoadSuppliers parse the entries.
            _supplierQuery.IDCondition = QueryStringCondition.Contains;
            _supplierQuery.NameCondition = QueryStringCondition.Like;

            _gridEntry = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Auto }, new ColumnDefinition { Width = GridLength.Star } },
                ColumnSpacing = 5,
                RowSpacing = 0,
                Padding = new Thickness(10)
            };

            // Each call appends a grid row, so the fields appear in call order: number first, name
            // second.
            _txtSupNo = AddSearchField("SupNo");
            _txtSupNm = AddSearchField("SupNm");

            _listViewSuppliers = new ListView();
            _listViewSuppliers.ItemTemplate = new DataTemplate(typeof(TextCell));
            _listViewSuppliers.ItemTemplate.SetBinding(TextCell.TextProperty, "ID");
            _listViewSuppliers.ItemTemplate.SetBinding(TextCell.DetailProperty, "Name");
            _listViewSuppliers.ItemTemplate.SetValue(TextCell.TextColorProperty, Color.Black);
            _listViewSuppliers.HasUnevenRows = true;
            _listViewSuppliers.ItemTapped += SupplierTapped;
            // Drives paging: showing the last loaded item fetches the next page.
            _listViewSuppliers.ItemAppearing += SupplierAppearing;
            _listViewSuppliers.ItemsSource = _suppliers;

            BoxView progressBar = new BoxView
            {
                HeightRequest = 3,
                Color = Color.Blue
            };

            // The bar's color tracks IsBusy through the converter, so the Color set above is
            // replaced once the binding applies.
            progressBar.SetBinding(BoxView.ColorProperty, "IsBusy", converter: new BooleanToColorConverter(Color.FromHex("CCCCCC"), Color.Blue));

            Label stackStatus = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Fill,
                Margin = 3
            };
            // Status is written by LoadSuppliers after each page with the loaded and total counts.
            stackStatus.SetBinding(Label.TextProperty, "Status");

            // Pages layout contents
            Content = new StackLayout
            {
                Spacing = 0,
                Children =
                {
                    _gridEntry,
                    progressBar,
                    _listViewSuppliers,
                    new BoxView
                    {
                        HeightRequest = 1,
                        Color = Color.FromHex("CCCCCC")
                    },
                    stackStatus
                }
            };
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
            if (_appeared) return;
            _appeared = true;

            _txtSupNo.Focus();
            await LoadSuppliers();
        }

        private async void SupplierAppearing(object sender, ItemVisibilityEventArgs e)
        {
            Supplier supplier = e.Item as Supplier;

            // _skip > 0 means a page has loaded and more rows remain; the item must be the current
            // last one. E.g. with 200 of 450 loaded, showing item 200 loads rows 200 to 399.
            if (_skip > 0 && supplier == _suppliers[_suppliers.Count - 1])
            {
                // Unhooking during the await keeps further appearing events from starting more
                // loads; the handler is reattached afterwards.
                _listViewSuppliers.ItemAppearing -= SupplierAppearing;
                await LoadSuppliers();
                _listViewSuppliers.ItemAppearing += SupplierAppearing;
            }
        }

        private Entry AddSearchField(string field)
        {
            Label label = new Label
            {
                Text = L10N.GetText(field) + ":",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = FontSize.Small
            };

            TorsaLin.Elements.ExtendedEntry txt = new TorsaLin.Elements.ExtendedEntry
            {
                HorizontalOptions = LayoutOptions.Fill,
                SelectAllOnFocus = true,
                FontSize = FontSize.Small
            };

            // Every text change in either field starts a new search.
            txt.TextChanged += EntryChanged;

            _gridEntry.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // RowDefinitions.Count() - 1 is the index of the row just added, so label and entry
            // share it.
            _gridEntry.Children.Add(label, 0, _gridEntry.RowDefinitions.Count() - 1);
            _gridEntry.Children.Add(txt, 1, _gridEntry.RowDefinitions.Count() - 1);
            return txt;
        }

        private async void EntryChanged(object sender, System.EventArgs e)
        {
            _newSupplierSearch = true;
            await LoadSuppliers();
        }

        private async Task LoadSuppliers()
        {
            // Setting the request before the running check means a call made during a load still
            // causes one more pass of the loop below.
            _updateRequested = true;
            if (_updateRunning) return;
            _updateRunning = true;

            _model.IsBusy = true;

            // Loops until no request arrived during the last pass; several calls during one pass
            // collapse into a single extra pass.
            while (_updateRequested)
            {
                _updateRequested = false;

                if (_newSupplierSearch)
                {
                    _newSupplierSearch = false;
                    // ParseStringCondition returns the search value and hands its condition back
                    // through cOut, with the given condition passed as the default.
                    _supplierQuery.ID = QueryHelper.ParseStringCondition(_txtSupNo.Text, out QueryStringCondition cOut, QueryStringCondition.Contains);
                    _supplierQuery.IDCondition = cOut;
                    _supplierQuery.Name = QueryHelper.ParseStringCondition(_txtSupNm.Text, out cOut, QueryStringCondition.Like);
                    _supplierQuery.NameCondition = cOut;
                    _skip = 0;
                }

                // Both queries run on the thread pool through Task.Run.
                int total = await Task.Run(() => BusinessLayer.CountSuppliers(_supplierQuery));

                IList<Supplier> loadedSuppliers = await Task.Run(() => BusinessLayer.GetSuppliers(_supplierQuery, TAKE, _skip, SupplierOrderBy.ID_ASC));

                // Only a new search or the first load clears the list; later pages append.
                if (_skip == 0)
                    _suppliers.Clear();

                _suppliers.AddRange(loadedSuppliers);

                // Paging stops on an empty page or when the list reaches the count. E.g. total
                // 450: _skip goes 0, 200, 400, and after the 50-row page the count equals 450, so
                // _skip becomes -1.
                if (loadedSuppliers.Count == 0 || _suppliers.Count == total)
                    _skip = -1; // all already received - nothing to do
                else
                    _skip += loadedSuppliers.Count;

                _model.Status = T("Text.PaginationFooter", _suppliers.Count(), total);
            }

            // Cleared only after the loop, so IsBusy stays true across merged passes.
            _model.IsBusy = false;
            _updateRunning = false;
        }

        private async void SupplierTapped(object sender, ItemTappedEventArgs e)
        {
            _selectedSupplier = e.Item as Supplier;

            if (_selectedSupplier != null)
            {
                // With a task the result is set in OnPopped after PopAsync; with a callback the
                // page is not popped here.
                if (_tcs == null)
                {
                    _callback(_selectedSupplier);
                }
                else
                {
                    await Navigation.PopAsync(false);
                }
            }

            _listViewSuppliers.SelectedItem = null;
        }

        protected override void OnPopped()
        {
            // Completes the awaiting task with the tapped supplier, or null if the page was left
            // without a tap on a supplier.
            _tcs?.SetResult(_selectedSupplier);
        }
    }


}
