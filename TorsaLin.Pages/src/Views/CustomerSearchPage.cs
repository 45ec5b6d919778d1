/*
 * Presents a searchable, paged list of customers filtered by number and name. The chosen customer
 * goes back either through a callback or by completing a TaskCompletionSource when the page is
 * popped. Typing in either search field, the first appearance and scrolling to the last loaded row
 * all lead into LoadCustomers, which merges overlapping requests into one running loop. Each pass
 * counts the matching customers and fetches the next page of at most TAKE rows, keeping the offset
 * in _skip, where -1 means no more rows remain. Barcode scans fill whichever search field has
 * focus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TorsaLin;
using TorsaLin.Barcode;
using MvvmHelpers;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.Elements;
using TorsaLin.ValueConverters;
using TorsaLin.ViewModels;
using TorsaLin.Views;
using Xamarin.Forms;

namespace TorsaLin.Pages.Views
{
	public class CustomerSearchPage : BaseView
    {
        /// <summary>
        /// Page size: each LoadCustomers pass asks for at most 200 customers.
        /// </summary>
        private const int TAKE = 200;

        /// <summary>
        /// The public constructors each pass null for one of these two; a null _tcs makes a
        /// selection call _callback directly instead of popping the page.
        /// </summary>
        private readonly Action<Customer> _callback;
        private readonly TaskCompletionSource<Customer> _tcs;
        /// <summary>
        /// Last chosen customer; OnPopped hands it to _tcs, so it stays null if the page is popped
        /// without a choice.
        /// </summary>
        private Customer _selectedCustomer;
        private readonly IsBusyViewModel _model;
        private readonly ObservableRangeCollection<Customer> _customers = new ObservableRangeCollection<Customer>();
        private readonly Grid _gridEntry;
        private readonly Xamarin.Forms.Entry _txtCustNo;
        private readonly Xamarin.Forms.Entry _txtCustNm;
        private readonly ListView _listViewCustomers;
        private readonly CustomerQuery _customerQuery = new CustomerQuery();
        /// <summary>
        /// Offset for the next page: 0 starts a fresh search that clears the list, a positive value
        /// appends, and -1 means all matches are loaded, which stops CustomerAppearing from
        /// fetching more.
        /// </summary>
        private int _skip;
        /// <summary>
        /// _newCustomerSearch asks the next pass to re-read the search fields, _updateRequested
        /// records that another pass is needed, and _updateRunning keeps only one LoadCustomers
        /// loop active at a time.
        /// </summary>
        private bool _newCustomerSearch;
        private bool _updateRequested;
        private bool _updateRunning;

        /// <summary>
        /// Makes focus and the first load happen only on the first appearance, not each time the
        /// page reappears.
        /// </summary>
        private bool _appeared;

        public CustomerSearchPage(TaskCompletionSource<Customer> tcs, CustomerQuery customerQuery = null) : this(null, tcs, customerQuery)
        {
        }

        public CustomerSearchPage(Action<Customer> callback) : this(callback, null)
        {
        }

        private CustomerSearchPage(Action<Customer> callback, TaskCompletionSource<Customer> tcs, CustomerQuery customerQuery = null)
        {
			_callback = callback;
			_tcs = tcs;
            // A query given by the caller is changed in place by the searches; without one a new
            // query is created.
            _customerQuery = customerQuery;
            if (_customerQuery == null)
                _customerQuery = new CustomerQuery();
            
            _model = new IsBusyViewModel() { Title = T("CustomerSearch") };
            BindingContext = _model;

            // The first load from OnAppearing runs with _newCustomerSearch false, so it uses these
            // conditions and whatever ID and Name the query already holds; later new searches
            // overwrite both.
            _customerQuery.IDCondition = QueryStringCondition.EQUAL;
            _customerQuery.NameCondition = QueryStringCondition.CONTAINS;

            _gridEntry = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                ColumnSpacing = 5,
                RowSpacing = 0,
                Padding = new Thickness(10)
            };
            _gridEntry.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            _gridEntry.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            // A CustomerSearch.Type setting of 1 gives the customer-number field a numeric
            // keyboard; any other value, including the default 0, keeps text input.
            var custnoKeyboard = (TerminalConfiguration.System.GetInteger("CustomerSearch.Type", 0) == 1) ? Keyboard.Numeric : Keyboard.Text;
            _txtCustNo = AddSearchField("CustNo", custnoKeyboard);

            _txtCustNm = AddSearchField("CustNm");

            _listViewCustomers = new ListView();
            _listViewCustomers.ItemTemplate = new DataTemplate(typeof(TextCell));
            _listViewCustomers.ItemTemplate.SetBinding(TextCell.TextProperty, "ID");
            _listViewCustomers.ItemTemplate.SetBinding(TextCell.DetailProperty, "Name");
            _listViewCustomers.ItemTemplate.SetValue(TextCell.TextColorProperty, Color.Black);
            _listViewCustomers.HasUnevenRows = true;
            _listViewCustomers.ItemTapped += CustomerTapped;
            _listViewCustomers.ItemAppearing += CustomerAppearing;
            _listViewCustomers.ItemsSource = _customers;

            var busyBar = new BoxView
            {
                HeightRequest = 3,
                Color = Color.Blue
            };
            busyBar.SetBinding(BoxView.ColorProperty, nameof(IsBusyViewModel.IsBusy)
                , converter: new BooleanToColorConverter(Color.FromHex("CCCCCC"), Color.Blue));

            var statusBar = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Fill,
                Margin = 3
            };
            statusBar.SetBinding(Label.TextProperty, nameof(IsBusyViewModel.Status));

            Content = new StackLayout
            {
                Spacing = 0,
                Children = {
                    _gridEntry,
                    busyBar,
                    _listViewCustomers,
                    new BoxView
                    {
                        HeightRequest = 1,
                        Color = Color.FromHex("CCCCCC")
                    },
                    statusBar
                }
            };
        }

        protected override async void OnAppearing()
        {
           base.OnAppearing();

           if (!_appeared)
           {
               _appeared = true;
               _txtCustNo.Focus();
               await LoadCustomers();
           }
        }

        /// <summary>
        /// When the last loaded item becomes visible and more rows remain (_skip &gt; 0), the next
        /// page is fetched. The handler is detached during the load so items appearing as the new
        /// page is added do not start further loads.
        /// </summary>
        private async void CustomerAppearing(object sender, ItemVisibilityEventArgs e)
		{
			var customer = e.Item as Customer;
			// For example, after a first page of 200 out of 450 matches, _skip is 200, so reaching
			// row 200 loads rows 201 to 400.
			if (_skip > 0 && customer == _customers[_customers.Count - 1])
            {
                _listViewCustomers.ItemAppearing -= CustomerAppearing;
				await LoadCustomers();
                _listViewCustomers.ItemAppearing += CustomerAppearing;
            }
        }

        /// <summary>
        /// Adds one label and entry row to _gridEntry and wires the entry's text changes and
        /// Completed event into the search; rows are appended in call order, so the number field
        /// sits above the name field.
        /// </summary>
        private Xamarin.Forms.Entry AddSearchField(string field, Keyboard keyboard = null)
        {
            var label = new Label
            {
                Text = L10N.GetText(field) + ":",
                FontSize = FontSize.Small,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            var entry = new ExtendedEntry
            {
                FontSize = FontSize.Small,
                SelectAllOnFocus = true,
                Keyboard = keyboard ?? Keyboard.Text,
                HorizontalOptions = LayoutOptions.Fill
            };
            entry.TextChanged += EntryChanged;
            entry.Completed += async (s, e) =>
            {
                // On Enter the first listed customer becomes the selection, but it is returned
                // only when it is the sole match: through _callback, or by popping so that
                // OnPopped completes _tcs.
                if (_customers.Count > 0)
                {
                    _selectedCustomer = _customers[0];
                    if (_customers?.Count == 1)
                    {
                        if (_tcs == null)
                        {
                            _callback(_selectedCustomer);
                        }
                        else
                        {
                            await Navigation.PopAsync(false);
                        }
                    }
                }
            };

            _gridEntry.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // The row count minus one is the index of the row just added.
            _gridEntry.Children.Add(label, 0, _gridEntry.RowDefinitions.Count() - 1);
            _gridEntry.Children.Add(entry, 1, _gridEntry.RowDefinitions.Count() - 1);

            return entry;
        }

		/// <summary>
		/// Every keystroke marks a new search; if a load is already running, its next loop pass
		/// picks up the flag instead of a second load starting.
		/// </summary>
		private async void EntryChanged(object sender, EventArgs e)
		{
			_newCustomerSearch = true;
			await LoadCustomers();
		}

        /// <summary>
        /// A call made while a pass is in flight only sets _updateRequested and returns; the
        /// running loop repeats until no request is left.
        /// </summary>
        private async Task LoadCustomers()
        {
            _updateRequested = true;
            if (_updateRunning)
                return;

            _updateRunning = true;
            _model.IsBusy = true;

			while (_updateRequested)
			{
				// Cleared before querying, so a request arriving during the awaits below causes
				// exactly one more pass.
				_updateRequested = false;

				if (_newCustomerSearch)
				{
					_newCustomerSearch = false;
					_skip = 0;
					QueryStringCondition condition = default(QueryStringCondition);
					// ParseStringCondition returns the search value and puts out its condition,
					// with EQUAL for the number and CONTAINS for the name as defaults.
					_customerQuery.ID = QueryHelper.ParseStringCondition(_txtCustNo.Text, out condition, QueryStringCondition.EQUAL);
					_customerQuery.IDCondition = condition;
					_customerQuery.Name = QueryHelper.ParseStringCondition(_txtCustNm.Text, out condition, QueryStringCondition.CONTAINS);
					_customerQuery.NameCondition = condition;
				}

                // Count and page run on the thread pool; the count is taken again on each pass so
                // the footer and the end-of-data test match the current query.
                var totalCount = await Task.Run(() => BusinessLayer.CountCustomers(_customerQuery));
                var customerArray = await Task.Run(() => BusinessLayer.GetCustomers(_customerQuery, TAKE, _skip));

                if (_skip == 0) 
                {
                    _customers.Clear();
                }

                _customers.AddRange(customerArray);

                // Paging ends on an empty page or when the list holds every match; for 450 matches
                // the passes add 200, 200 and 50, and after the third the count equals 450, so
                // _skip becomes -1.
                if (customerArray.Count == 0 || _customers.Count == totalCount)
                {
                    _skip = -1;
                }
                else
                {
                    _skip += customerArray.Count;
                }

                // Footer shows the loaded count against the total count.
                _model.Status = T("Text.PaginationFooter", _customers.Count(), totalCount);
            }

            _model.IsBusy = false;
            _updateRunning = false;
        }

        /// <summary>
        /// A tapped customer is returned the same way as in the Completed handler; clearing
        /// SelectedItem afterwards keeps the row from staying highlighted.
        /// </summary>
        private async void CustomerTapped(object sender, ItemTappedEventArgs e)
		{
			_selectedCustomer = e.Item as Customer;
            if (_selectedCustomer != null)
			{
				if (_tcs == null)
				{
					_callback(_selectedCustomer);
				}
				else
				{
					await Navigation.PopAsync(false);
				}
			}

            _listViewCustomers.SelectedItem = null;
		}

        /// <summary>
        /// A scanned code replaces the text of the focused search field, which raises TextChanged
        /// and so starts a new search; with neither field focused, no text changes. The base
        /// handler runs in every case.
        /// </summary>
        protected override Task OnBarcodeEvent(Barcode.Barcode barcode)
        {
            if (_txtCustNo.IsFocused)
                _txtCustNo.Text = barcode.BarcodeData;
            else if (_txtCustNm.IsFocused)
                _txtCustNm.Text = barcode.BarcodeData;

            return base.OnBarcodeEvent(barcode);
        }

        /// <summary>
        /// In TaskCompletionSource mode the awaiting caller gets the selection, or null if none was
        /// made; in callback mode _tcs is null and nothing happens.
        /// </summary>
        protected override void OnPopped()
		{
            _tcs?.SetResult(_selectedCustomer);
        }
    }
}
