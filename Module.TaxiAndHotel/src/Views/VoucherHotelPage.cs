/*
 * Shows a page that lists rooms available to the configured department, lets the user narrow the
 * list by hotel and room type, and reserves the room they tap. The list is fetched once when the
 * page first appears and again on pull-to-refresh; each fetch replaces `_availableRooms`, after
 * which `UpdateLists` rebuilds both pickers and `SelectedIndexChanged` re-filters the list. A
 * confirmed reservation stores the returned room in `_result` and pops the page, while Cancel
 * clears it and pops. `OnPopped` hands `_result` to whoever awaits `Result`, so the page reports
 * exactly one outcome per instance. The shared `IsBusy` flag disables every control while a
 * request runs.
 */
using TorsaLin;
using TorsaLin.Data;
using TorsaLin.ValueConverters;
using TorsaLin.ViewModels;
using TorsaLin.Views;
using GARRETRA.DataService.Api.HotelRoom;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Color = TorsaLin.ButtonColor.Color;

namespace Module.TaxiAndHotel.Views
{
    class VoucherHotelPage : BaseView<IsBusyViewModel>
    {
	    readonly Picker _cmbHotel;
	    readonly Picker _cmbRoom;
	    readonly ListView _lvRooms;
        /// <summary>
        /// Completed in `OnPopped`; `TrySetResult` ignores any later pop, so `Result` keeps the
        /// first outcome.
        /// </summary>
        private readonly TaskCompletionSource<ReservedRoom> _tcs = new TaskCompletionSource<ReservedRoom>();
		/// <summary>
		/// Picks which room category `UpdateLists` preselects: more than 2 beds selects 50001,
		/// otherwise 50000.
		/// </summary>
		private readonly int _beds;
		/// <summary>
		/// Stays null unless a reservation succeeded, so a cancel or back navigation reports null
		/// through `Result`.
		/// </summary>
		private ReservedRoom _result;

        public VoucherHotelPage(int beds)
        {
            _beds = beds;
            Model.Title = BaseModule<Module>.Current.Title;
            // Starts busy so the pickers, list and Cancel stay disabled until the first load in
            // `OnAppearing` clears the flag.
            Model.IsBusy = true;

            NavigationPage.SetHasBackButton(this, false);

            var finderGrid = GridExtensions.CreateGrid();

            _cmbHotel = new Picker { Title = "Hotel" };
            // Index 0 is always this placeholder, which is why filtering treats only indexes above
            // 0 as a real choice.
            _cmbHotel.Items.Add(T("NoneSelected"));
            _cmbHotel.SelectedIndex = 0;
            _cmbHotel.SetBinding(IsEnabledProperty, nameof(IsBusyViewModel.IsBusy), converter: new NegateBooleanConverter());
            _cmbHotel.SelectedIndexChanged += SelectedIndexChanged;
            finderGrid.AddView(_cmbHotel.Title, _cmbHotel);

            _cmbRoom = new Picker { Title = $"Room", SelectedIndex = 0 };
            _cmbRoom.Items.Add(T("NoneSelected"));
            _cmbRoom.SelectedIndex = 0;
            _cmbRoom.SetBinding(IsEnabledProperty, nameof(IsBusyViewModel.IsBusy), converter: new NegateBooleanConverter());
            _cmbRoom.SelectedIndexChanged += SelectedIndexChanged;
            finderGrid.AddView(_cmbRoom.Title, _cmbRoom);

	        _lvRooms = new ListView { HasUnevenRows = true, ItemTemplate = new DataTemplate(typeof(HotelRoomCell)) };
            _lvRooms.SetBinding(IsEnabledProperty, nameof(IsBusyViewModel.IsBusy), converter: new NegateBooleanConverter());
            _lvRooms.ItemTemplate.SetBinding(HotelRoomCell.HotelNameProperty, nameof(AvailableRoom.HotelName));
            _lvRooms.ItemTemplate.SetBinding(HotelRoomCell.RoomTypeNameProperty, nameof(AvailableRoom.RoomTypeName));
            _lvRooms.ItemTemplate.SetBinding(HotelRoomCell.RoomTypeCategoryProperty, nameof(AvailableRoom.RoomTypeCategory));
            _lvRooms.ItemTemplate.SetBinding(HotelRoomCell.AvailableProperty, nameof(AvailableRoom.Available));
            _lvRooms.IsPullToRefreshEnabled = true;
            _lvRooms.Refreshing += async (s, e) =>
            {
                Model.IsBusy = true;
                _lvRooms.IsRefreshing = true;

                // The fetch runs off the UI thread, and the alert is marshalled back to it. A
                // failed fetch returns null, which falls back to the current list instead of
                // emptying it. The outer await resumes on the UI context, so `UpdateLists` touches
                // the controls safely.
                _availableRooms = await Task.Run(async () =>
                {
                    try
                    {
                        return await BaseModule<Module>.Current.DataServiceClient.GetAvailableRoomForDepartment(BaseModule<Module>.Current.Configuration.GetInteger("DepartmentID"), default).ConfigureAwait(false);
                    }
                    catch (Exception ex)
                    {
                        await Device.InvokeOnMainThreadAsync(() => DisplayAlert(T("Title.Error message"), ex.Message, T("Button.Ok")));
                    }

                    return null;
                }) ?? _availableRooms;

                UpdateLists();

                _lvRooms.IsRefreshing = false;
                Model.IsBusy = false;
            };

	        _lvRooms.ItemSelected += async (s, e) =>
	        {
		        // Setting `SelectedItem` to null below raises this event again with a null item;
		        // this branch absorbs that re-entry without prompting.
		        if (!(e.SelectedItem is AvailableRoom room))
		        {
		            _lvRooms.SelectedItem = null;
			        return;
		        }

                var confirm = $"Reserve room '{room.RoomTypeName}' at '{room.HotelName}'?";
		        var response = await DisplayAlert(BaseModule<Module>.Current.Title, confirm, T("Button.Yes"), T("Button.No"));
		        if (!response)
		        {
		            _lvRooms.SelectedItem = null;
		            return;
		        }

				try
				{
		            using (var dlg = Acr.UserDialogs.UserDialogs.Instance.Loading("Reserving room"))
		            {
		                dlg.Show();
		                Model.IsBusy = true;
		                // A null reply is turned into an exception so the same catch shows it. The
		                // `using` closes the loading dialog before the page is popped.
		                _result = await BaseModule<Module>.Current.DataServiceClient.ReserveRoom(new ReserveRoomRequest { HotelId = room.HotelId, RoomTypeId = room.RoomTypeId }) ?? throw new Exception("Unable to reserve room. Refresh list and try again.");
		            }
					await Navigation.PopAsync(false);
				}
				catch (Exception ex)
				{
					await DisplayAlert(T("Title.Error message"), ex.Message, T("Button.Ok"));
				}
				finally
				{
		            Model.IsBusy = false;
					// Clearing the selection lets the same row be tapped again after a failed or
					// declined reservation.
					_lvRooms.SelectedItem = null;
				}
	        };

	        var loading = new ActivityIndicator();
            loading.SetBinding(IsVisibleProperty, nameof(IsBusyViewModel.IsBusy));
            loading.SetBinding(ActivityIndicator.IsRunningProperty, nameof(IsBusyViewModel.IsBusy));

	        Content = new StackLayout
	        {
		        Children =
		        {
			        finderGrid,
			        _lvRooms,
		            loading
		        }
	        };

	        var button = new Button { Text = "Cancel", Command = new Command(async () => {
	            // Explicitly null so the awaiting caller sees the reservation as cancelled.
	            _result = null;
                await Navigation.PopAsync(false);
            })};
            button.SetBinding(IsEnabledProperty, nameof(IsBusyViewModel.IsBusy), converter: new NegateBooleanConverter());
            ButtonBar.Add(button, Color.Negative);
        }

	    /// <summary>
	    /// Rebuilds both pickers from `_availableRooms` and then filters the list once. Both
	    /// handlers are detached first, because clearing items and resetting indexes would
	    /// otherwise fire a separate filter pass for every change. The room picker is then
	    /// preselected to the type of the first room whose category matches `_beds`. For example,
	    /// with `_beds` = 3, the first room of category 50001 decides the selected type. If no room
	    /// has that category, the picker stays on the placeholder.
	    /// </summary>
	    void UpdateLists()
	    {
            _cmbRoom.SelectedIndexChanged -= SelectedIndexChanged;
            _cmbHotel.SelectedIndexChanged -= SelectedIndexChanged;

            // `Distinct` keeps the first-seen order of hotel names, so picker order follows the
            // service's order, not alphabetical order.
            var hotels = _availableRooms.Select(x => x.HotelName).Distinct().ToList();
            _cmbHotel.Items.Clear();
            _cmbHotel.Items.Add(T("NoneSelected"));
            _cmbHotel.SelectedIndex = 0;
            hotels.ForEach(x => _cmbHotel.Items.Add(x));
            
            var roomTypes = _availableRooms.Select(x => x.RoomTypeName).Distinct().ToList();
            _cmbRoom.Items.Clear();
            _cmbRoom.Items.Add(T("NoneSelected"));
            _cmbRoom.SelectedIndex = 0;
            roomTypes.ForEach(x => _cmbRoom.Items.Add(x));

            var roomTypeCategory = 50000;
            if (_beds > 2)
                roomTypeCategory = 50001;

            var roomTypeName = _availableRooms.FirstOrDefault(x => x.RoomTypeCategory == roomTypeCategory)?.RoomTypeName;
            if (roomTypeName != null)
                _cmbRoom.SelectedIndex = _cmbRoom.Items.IndexOf(roomTypeName);

            // Called directly because the handlers are detached; it applies the preselection to
            // the list.
            SelectedIndexChanged(null, null);

            _cmbRoom.SelectedIndexChanged += SelectedIndexChanged;
            _cmbHotel.SelectedIndexChanged += SelectedIndexChanged;
	    }

	    /// <summary>
	    /// Starts empty so the filter and `UpdateLists` never see null, even before the first
	    /// fetch.
	    /// </summary>
	    private IEnumerable<AvailableRoom> _availableRooms = Enumerable.Empty<AvailableRoom>();

        /// <summary>
        /// Filters the last fetched rooms by whichever pickers are past the placeholder, then sorts
        /// by hotel and room type. For example, with hotel items [None, A, B] and index 2 selected,
        /// only rooms whose `HotelName` is "B" remain. `ToList` takes a snapshot, so later picker
        /// changes need another call.
        /// </summary>
        void SelectedIndexChanged(object sender, EventArgs e)
	    {
		    var rooms = _availableRooms.AsQueryable();

		    if (_cmbHotel.SelectedIndex > 0)
			    rooms = rooms.Where(x => x.HotelName == _cmbHotel.SelectedItem.ToString());

		    if (_cmbRoom.SelectedIndex > 0)
			    rooms = rooms.Where(x => x.RoomTypeName == _cmbRoom.SelectedItem.ToString());

		    _lvRooms.ItemsSource = rooms.OrderBy(x => x.HotelName).ThenBy(x => x.RoomTypeName).ToList();
        }

        private bool _appeared;

        protected override void OnAppearing()
        {
            // Loads only on the first appearance, so returning to this page from a dialog or
            // another page does not refetch or reset the pickers.
            if (!_appeared)
            {
                Task.Run(async () =>
                {
                    try
                    {
                        IEnumerable<AvailableRoom> result;
                        try
                        {
                            result = await BaseModule<Module>.Current.DataServiceClient.GetAvailableRoomForDepartment(BaseModule<Module>.Current.Configuration.GetInteger("DepartmentID"), default).ConfigureAwait(false);
                        }
                        catch (Exception ex)
                        {
                            await Device.InvokeOnMainThreadAsync(() => DisplayAlert(T("Title.Error message"), ex.Message, T("Button.Ok")));
                            return;
                        }

                        // Queued before the busy reset in `finally`, so the list is filled before
                        // the controls are re-enabled.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            _availableRooms = result;
                            UpdateLists();
                        });
                    }
                    finally
                    {
                        // Runs on both paths, including after the error alert, so the page never
                        // stays locked.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            Model.IsBusy = false;
                        });
                    }
                });
                _appeared = true;
            }

            base.OnAppearing();
        }

        /// <summary>
        /// Returning true marks the back press as handled, so hardware back is blocked while a
        /// request is running.
        /// </summary>
        protected override bool OnBackButtonPressed() => Model.IsBusy;

        protected override void OnPopped()
        {
            // Publishes whatever `_result` holds at pop time: the reserved room, or null after a
            // cancel or back navigation.
            _tcs.TrySetResult(_result);
        }

        public Task<ReservedRoom> Result => _tcs.Task;
    }

    /// <summary>
    /// Draws one available room: an icon on the left spanning two rows, the hotel and room type
    /// stacked in the middle, and the available count spanning both rows on the right.
    /// </summary>
    class HotelRoomCell : ViewCell
    {
        public static readonly BindableProperty HotelNameProperty = BindableProperty.Create(nameof(HotelName), typeof(string), typeof(HotelRoomCell), default, BindingMode.OneWay);
        public static readonly BindableProperty RoomTypeNameProperty = BindableProperty.Create(nameof(RoomTypeName), typeof(string), typeof(HotelRoomCell), default, BindingMode.OneWay);
        public static readonly BindableProperty AvailableProperty = BindableProperty.Create(nameof(Available), typeof(int), typeof(HotelRoomCell), 0, BindingMode.OneWay);
        /// <summary>
        /// Nullable so a missing category can reach the switch below and fall to the default, which
        /// clears the icon.
        /// </summary>
        public static readonly BindableProperty RoomTypeCategoryProperty = BindableProperty.Create(nameof(RoomTypeCategory), typeof(int?), typeof(HotelRoomCell), default, BindingMode.OneWay);

        public string HotelName
        {
            get => (string)GetValue(HotelNameProperty);
            set => SetValue(HotelNameProperty, value);
        }
        public string RoomTypeName
        {
            get => (string)GetValue(RoomTypeNameProperty);
            set => SetValue(RoomTypeNameProperty, value);
        }
        public int Available
        {
            get => (int)GetValue(AvailableProperty);
            set => SetValue(AvailableProperty, value);
        }
        public int? RoomTypeCategory
        {
            get => (int?)GetValue(RoomTypeCategoryProperty);
            set => SetValue(RoomTypeCategoryProperty, value);
        }

        private readonly Label _lblHotelName;
        private readonly Label _lblRoomTypeName;
        private readonly Label _lblAvailable;
        private readonly Image _icon;

        public HotelRoomCell()
        {
            var grid = new Grid { ColumnSpacing = 5, RowSpacing = 5, Padding = 5, HorizontalOptions = LayoutOptions.FillAndExpand };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 50 });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            // The icon shown until a `RoomTypeCategory` change replaces it.
            _icon = new Image { Source = ImageSource.FromResource("Module.TaxiAndHotel.Rom+.png") };
            grid.Children.Add(_icon, 0, 1, 0, 2);

            _lblHotelName = new Label { FontSize = FontSize.Large };
            grid.Children.Add(_lblHotelName, 1, 0);

            _lblRoomTypeName = new Label { FontSize = FontSize.Large };
            grid.Children.Add(_lblRoomTypeName, 1, 1);

            _lblAvailable = new Label { FontSize = FontSize.Large };
            // Arguments are left, right, top, bottom, so this spans column 2 across rows 0 and 1.
            grid.Children.Add(_lblAvailable, 2, 3, 0, 2);
            View = grid;

        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // All three labels are rewritten on every property change; this also covers the
            // `BindingContext` change that happens when a cell is reused.
            _lblHotelName.Text = HotelName;
            _lblRoomTypeName.Text = RoomTypeName;
            _lblAvailable.Text = Available.ToString();

            // The icon changes only when the category itself changes, so unrelated updates do not
            // reload the image.
            if (propertyName == RoomTypeCategoryProperty.PropertyName)
                switch (RoomTypeCategory)
                {
                    case 50000:
                        _icon.Source = ImageSource.FromResource("Module.TaxiAndHotel.Rom.png"); 
                        break;
                        
                    case 50001:
                        _icon.Source = ImageSource.FromResource("Module.TaxiAndHotel.Rom+.png");
                        break;

                    default:
                        _icon.Source = null;
                        break;
                }
        }
    }
}
