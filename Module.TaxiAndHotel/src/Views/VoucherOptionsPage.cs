/*
 * Collects voucher options for a group of boarding-pass legs and writes them into the shared
 * PageSettings object before moving on to approval. The constructor builds a scrolling grid of
 * info rows and inputs prefilled from those settings; when the settings mark a full flight, the
 * delay reason, paying flight, food and carousel inputs are disabled. Add hotel opens
 * VoucherHotelPage and, on a non-null result, swaps its button for hotel and room rows, which
 * ResetHotelRoom can take out again. Next validates the paying flight, copies the inputs and held
 * room into the same settings and pushes VoucherApprovePage, while popping this page releases any
 * room still held.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Acr.UserDialogs;
using TorsaLin;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.Elements;
using TorsaLin.ViewModels;
using static BRIRIVO.Common.BoardingPass;
using GARRETRA.DataService.Api.HotelRoom;
using Xamarin.Forms;

namespace Module.TaxiAndHotel.Views
{
	internal class VoucherOptionsPage : TorsaLin.Views.BaseView<BaseViewModel>
	{
		private readonly PageSettings _settings;

		private readonly AutomaticNextInput _automaticNextInput;

		private readonly Grid _gridEntry;

		/// <summary>
		/// Loaded with option code "3"; the delay picker lists these names in the same order, so a
		/// picker index maps straight into this list.
		/// </summary>
		private readonly IList<TransactionOption> _delayReasons;

		private readonly ExtendedEntry _txtBaggageCarousel;

		private readonly ExtendedEntry _txtPhoneNumber;

		private readonly ExtendedEntry _txtPayingFlight;

		private readonly ExtendedEntry _txtTaxiCheckNo1, _txtTaxiCheckNo2;

		private readonly Picker _cmbDelayReason;

		private readonly Editor _txtComment;

		private readonly Picker _cmbFood;

		private readonly Button _btnAddHotel;

		/// <summary>
		/// Set on the first appearance so the initial focus happens only once.
		/// </summary>
		private bool _appeared;

		private Label _lblHotel;

		private Label _lblRoom;

		/// <summary>
		/// Room held by this page; it stays null until the hotel page returns a room, and OnPopped
		/// releases it.
		/// </summary>
		private ReservedRoom _reservedRoom;

		private Switch _swExtraBed;

		public VoucherOptionsPage(PageSettings settings)
		{
			_settings = settings;
			Model.Title = T("Options");
			NavigationPage.SetHasBackButton(this, false);
			
			_delayReasons = BusinessLayer.GetTransactionOptions("3");
			_gridEntry = GridExtensions.CreateGrid();
			// Participants must hold at least one leg, because First() is used here and for the
			// paying flight default.
			GridExtensions.AddInfo(_gridEntry, "Flight", _settings.Participants.First().FlightCodeWithSpace, default(Color));
			GridExtensions.AddSpacer(_gridEntry, 1, Color.FromHex("CCCCCC"));
			
			foreach (Leg participant in _settings.Participants)
			{
				GridExtensions.AddInfo(_gridEntry, participant.PNR, participant.BoardingPass.PassengerName, default(Color));
			}

			GridExtensions.AddSpacer(_gridEntry, 1, Color.FromHex("CCCCCC"));
			
			// When DelayReason is null or its ID is not in the list, FirstOrDefault gives null and
			// IndexOf returns -1; Math.Max then selects index 0, the first reason.
			int delayReasonIndex = _delayReasons.IndexOf(_delayReasons.FirstOrDefault(x => x.ID == _settings.DelayReason?.ID));
			_cmbDelayReason = new Picker { Title = T("Delay reason"), VerticalOptions = LayoutOptions.CenterAndExpand, ItemsSource = _delayReasons.Select(x => x.Name).ToList(), SelectedIndex = Math.Max(delayReasonIndex, 0), IsEnabled = !_settings.IsFullFlight };
			GridExtensions.AddView(_gridEntry, _cmbDelayReason.Title, _cmbDelayReason);

			// A full flight shows the stored paying flight; otherwise the field starts with the
			// first participant's flight code.
			_txtPayingFlight = new ExtendedEntry { SelectAllOnFocus = true, Text = _settings.IsFullFlight ? _settings.PayingFlight : _settings.Participants.First().FlightCodeWithSpace, IsEnabled = !_settings.IsFullFlight };
			GridExtensions.AddView(_gridEntry, "Paying flight", _txtPayingFlight);

			_txtTaxiCheckNo1 = new ExtendedEntry { SelectAllOnFocus = true, MaxLength = 6, Keyboard = Keyboard.Numeric };
			GridExtensions.AddView(_gridEntry, "Label.TAXI check no. 1", _txtTaxiCheckNo1);
			
			_txtTaxiCheckNo2 = new ExtendedEntry { SelectAllOnFocus = true, MaxLength = 6, Keyboard = Keyboard.Numeric };
			GridExtensions.AddView(_gridEntry, "Label.TAXI check no. 2", _txtTaxiCheckNo2);
			
			// A food value not in Module.Food gives -1 and falls back to index 0, which Next
			// stores as an empty string.
			int foodIndex = Array.IndexOf(Module.Food, _settings.Food);
			_cmbFood = new Picker { Title = "Food", ItemsSource = Module.Food, SelectedIndex = Math.Max(foodIndex, 0), IsEnabled = !_settings.IsFullFlight };
			GridExtensions.AddView(_gridEntry, _cmbFood.Title, _cmbFood);
			
			_txtBaggageCarousel = new ExtendedEntry { SelectAllOnFocus = true, Text = _settings.BaggageCarousel, IsEnabled = !_settings.IsFullFlight };
			GridExtensions.AddView(_gridEntry, "Baggage carousel", _txtBaggageCarousel);
			
			_txtPhoneNumber = new ExtendedEntry { SelectAllOnFocus = true, Keyboard = Keyboard.Telephone, HorizontalOptions = LayoutOptions.FillAndExpand };
			GridExtensions.AddView(_gridEntry, "Phone number", _txtPhoneNumber);
			
			_txtComment = new Editor { AutoSize = EditorAutoSizeOption.TextChanges };
			GridExtensions.AddView(_gridEntry, "Comment", _txtComment);
			
			GridExtensions.AddSpacer(_gridEntry, 1, Color.FromHex("CCCCCC"));

			_btnAddHotel = new Button
			{
				Text = "Add hotel",
				Command = new Command(async () =>
				{
					VoucherHotelPage page = new VoucherHotelPage(_settings.Participants.Count);
					await Navigation.PushAsync(page);
					// The hotel page's Result completes with the chosen room; a null result leaves
					// the grid and held room unchanged.
					_reservedRoom = await page.Result;
					
					if (_reservedRoom != null)
					{
						// The button's row definition is removed with it, so the hotel and room
						// rows are appended where the button was.
						if (_gridEntry.Children.Contains(_btnAddHotel))
						{
							_gridEntry.Children.Remove(_btnAddHotel);
							_gridEntry.RowDefinitions.RemoveAt(Grid.GetRow(_btnAddHotel));
						}

						_lblHotel = GridExtensions.AddInfo(_gridEntry, "Hotel", _reservedRoom.HotelName, default(Color));
						_lblRoom = GridExtensions.AddInfo(_gridEntry, "Room", _reservedRoom.RoomTypeName, default(Color));

						// The extra-bed switch is only created when the ExtraBed.Show setting is
						// true; it defaults to false.
						if (BaseModule<Module>.Current.Configuration.GetBoolean("ExtraBed.Show", false))
						{
							_swExtraBed = new Switch();
							GridExtensions.AddView(_gridEntry, "Extra bed", _swExtraBed);
						}
					}
				})
			};
			GridExtensions.AddView(_gridEntry, _btnAddHotel);

			Content = new ScrollView { Content = _gridEntry };

			_automaticNextInput = new AutomaticNextInput();
			// Order of adds sets the focus chain; the two pickers are added with false, unlike the
			// entries.
			_automaticNextInput.Add(_cmbDelayReason, false);
			_automaticNextInput.Add(_txtPayingFlight);
			_automaticNextInput.Add(_txtTaxiCheckNo1);
			_automaticNextInput.Add(_txtTaxiCheckNo2);
			_automaticNextInput.Add(_cmbFood, false);
			_automaticNextInput.Add(_txtBaggageCarousel);
			_automaticNextInput.Add(_txtPhoneNumber);

			Button btnBack = new Button { Text = T("Button.Back"), Command = new Command(async () => { await Navigation.PopAsync(false); }) };
			ButtonBar.Add(btnBack, ButtonColor.Color.Gray);

			Button btnNext = new Button { Text = T("Button.Next"), Command = new Command(Next) };
			ButtonBar.Add(btnNext, ButtonColor.Color.Blue);
		}

		/// <summary>
		/// Clears the held room and takes its rows out of the grid: the extra-bed switch, room, then
		/// hotel. Each row's children are removed along with its row definition. Afterwards the
		/// Add hotel button is put back if it is not shown.
		/// </summary>
		internal void ResetHotelRoom()
		{
			_reservedRoom = null;
			
			// The rows are removed from the bottom up: extra bed, room, then hotel, so each removal
			// leaves the row indexes above it unchanged.
			if (_swExtraBed != null && _gridEntry.Children.Contains(_swExtraBed))
			{
				int row = Grid.GetRow(_swExtraBed);
				// ToList takes a snapshot first, so removing children does not change the
				// collection being enumerated; this clears both the caption and the value in that
				// row.
				_gridEntry.Children.Where(x => Grid.GetRow(x) == row).ToList().ForEach(x => _gridEntry.Children.Remove(x));
				_gridEntry.RowDefinitions.RemoveAt(row);
			}

			if (_lblRoom != null && _gridEntry.Children.Contains(_lblRoom))
			{
				int row = Grid.GetRow(_lblRoom);
				_gridEntry.Children.Where(x => Grid.GetRow(x) == row).ToList().ForEach(x => _gridEntry.Children.Remove(x));
				_gridEntry.RowDefinitions.RemoveAt(row);
			}

			if (_lblHotel != null && _gridEntry.Children.Contains(_lblHotel))
			{
				int row = Grid.GetRow(_lblHotel);
				_gridEntry.Children.Where(x => Grid.GetRow(x) == row).ToList().ForEach(x => _gridEntry.Children.Remove(x));
				_gridEntry.RowDefinitions.RemoveAt(row);
			}

			if (!_gridEntry.Children.Contains(_btnAddHotel))
			{
				// The button is appended as a new row at the bottom of the grid.
				GridExtensions.AddView(_gridEntry, _btnAddHotel);
			}
		}

		protected override async void OnPopped()
		{
			base.OnPopped();
			
			// A room still held when the page leaves the stack is released, including one already
			// copied into the settings by Next.
			if (_reservedRoom != null)
			{
				using (IProgressDialog dlg = UserDialogs.Instance.Loading("Releasing reserved room"))
				{
					dlg.Show();

					try
					{
						// Any failure of the release call is swallowed, and the loading dialog
						// closes when the using block ends.
						await BaseModule<Module>.Current.DataServiceClient.ReleaseRoomReservation(new ReleaseReservationRequest { ReservationId = _reservedRoom.ReservationId }, CancellationToken.None);
					}
					catch
					{
					}
				}
			}
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			// Returning from the hotel or approval page raises OnAppearing again, but focus is not
			// moved back to the first input.
			if (!_appeared)
			{
				_appeared = true;
				_automaticNextInput.Focus();
			}
		}

		private async void Next()
		{
			// Upper-casing first lets lower-case input pass the pattern, so "sk 1234" becomes "SK
			// 1234" and matches; a null text becomes empty and fails.
			_txtPayingFlight.Text = _txtPayingFlight.Text?.ToUpper() ?? string.Empty;

			// Requires two or three letters or digits, one space, then two to five digits;
			// "SK1234" without the space is rejected.
			Match flightMatch = (new Regex("^[A-Z0-9]{2,3} [0-9]{2,5}$")).Match(_txtPayingFlight.Text);
			if (!flightMatch.Success)
			{
				await DisplayAlert(T("Title.Error message"), T("Text.Paying flight not set to valid value"), T("Button.Ok"));
				return;
			}
			
			// Fields disabled for a full flight are not copied, so their settings values stay as
			// they were.
			if (!_settings.IsFullFlight)
			{
				_settings.BaggageCarousel = _txtBaggageCarousel.Text;
				// The picker's index reads straight into _delayReasons, relying on both having the
				// same order.
				_settings.DelayReason = _delayReasons[_cmbDelayReason.SelectedIndex];
				// Index 0 of the food list is stored as an empty string rather than its text.
				_settings.Food = _cmbFood.SelectedIndex > 0 ? _cmbFood.SelectedItem.ToString() : string.Empty;
				_settings.PayingFlight = _txtPayingFlight.Text;
			}

			_settings.PhoneNumber = _txtPhoneNumber.Text;
			
			_settings.ReservedRoom = _reservedRoom;
			// Null when the extra-bed switch was never shown.
			_settings.ExtraBed = _swExtraBed?.IsToggled;

			_settings.TaxiCheckNo1 = _txtTaxiCheckNo1.Text;
			_settings.TaxiCheckNo2 = _txtTaxiCheckNo2.Text;
			
			_settings.Comment = _txtComment.Text;

			// The same settings instance is passed on, so the approval page sees every value set
			// above.
			VoucherApprovePage page = new VoucherApprovePage(_settings);
			await Navigation.PushAsync(page, false);
		}
	}
}
