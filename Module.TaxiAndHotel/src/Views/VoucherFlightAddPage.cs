/*
 * Shows a form for adding a flight to a department and creates it on the server through the data
 * service client. The constructor builds the entry fields, pickers and buttons and chains them for
 * automatic focus moves. Save checks both flight codes, sends the form and pops the page on
 * success. OnPopped then completes the Result task with the created flight, or with null if none
 * was created, so a caller can await the outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Syvidex;
using TorsaLin;
using TorsaLin.Data;
using TorsaLin.Elements;
using TorsaLin.ValueConverters;
using TorsaLin.ViewModels;
using TorsaLin.Views;
using GARRETRA.DataService.Api.VoucherFlight;
using GARRETRA.DataService.Client;
using Xamarin.Forms;

namespace Module.TaxiAndHotel.Views
{
	internal class VoucherFlightAddPage : BaseView<IsBusyViewModel>
	{
		/// <summary>
		/// Stays null until the server returns a created flight; whatever it holds when the page is
		/// popped becomes the value of Result.
		/// </summary>
		private TaxiAndHotelVoucherFlight _flight;
		private readonly int _departmentId;
		private readonly IList<TorsaLin.Data.Objects.TransactionOption> _delayReasons;

		private readonly ExtendedEntry _txtFlight;
		private readonly ExtendedEntry _txtPayingFlight;
		private readonly ExtendedEntry _txtBaggageCarousel;
		private readonly Picker _cmbFood;
		private readonly Picker _cmbDelayReason;

		private AutomaticNextInput _automaticNextInput;
		public VoucherFlightAddPage(int departmentId)
		{
			Model.Title = T("Title.Add flight");

			_departmentId = departmentId;

			// The list is read once per page and kept in the same order as the delay reason
			// picker's items, so Save can map a picker position back to an entry here.
			_delayReasons = BusinessLayer.GetTransactionOptions("3");

			var layout = GridExtensions.CreateGrid();

			_txtFlight = new ExtendedEntry
			{
				SelectAllOnFocus = true,
				Placeholder = "AB 1234"
			};

			layout.AddView("Flight", _txtFlight);

			_txtPayingFlight = new ExtendedEntry
			{
				SelectAllOnFocus = true,
				Placeholder = "AB 1234"
			};

			layout.AddView("Paying flight", _txtPayingFlight);

			// Items are the names of _delayReasons in list order; SelectedIndex 2 therefore means
			// _delayReasons[2] when the ID is read in Save.
			_cmbDelayReason = new Picker()
			{
				Title = T("Delay reason"),
				VerticalOptions = LayoutOptions.CenterAndExpand,
				ItemsSource = _delayReasons.Select(x => x.Name).ToList(),
				SelectedIndex = 0
			};
			layout.AddView(_cmbDelayReason.Title, _cmbDelayReason);

			_cmbFood = new Picker
			{
				Title = "Food",
				ItemsSource = Module.Food,
				SelectedIndex = 0
			};
			layout.AddView(_cmbFood.Title, _cmbFood);

			_txtBaggageCarousel = new ExtendedEntry
			{
				SelectAllOnFocus = true,
			};
			layout.AddView("Baggage carousel", _txtBaggageCarousel);

			Content = layout;

			// Inputs are registered in the order the user steps through them, and OnAppearing puts
			// focus into this chain.
			_automaticNextInput = new AutomaticNextInput();
			_automaticNextInput.Add(_txtFlight);
			_automaticNextInput.Add(_txtPayingFlight);
			_automaticNextInput.Add(_cmbDelayReason, false);
			_automaticNextInput.Add(_cmbFood, false);
			_automaticNextInput.Add(_txtBaggageCarousel);

			var cancelButton = new Button
			{
				Text = T("Cancel"),
				Command = new Command(async () => await Navigation.PopAsync(false))
			};
			// NegateBooleanConverter turns IsBusy true into IsEnabled false, so neither button can
			// be pressed while a save is running.
			cancelButton.SetBinding(IsEnabledProperty, "IsBusy", BindingMode.Default, new NegateBooleanConverter());
			ButtonBar.Add(cancelButton, TorsaLin.ButtonColor.Color.Gray);

			var saveButton = new Button
			{
				Text = T("Save"),
				Command = new Command(Save)
			};
			saveButton.SetBinding(IsEnabledProperty, "IsBusy", BindingMode.Default, new NegateBooleanConverter());
			ButtonBar.Add(saveButton, TorsaLin.ButtonColor.Color.Blue);
		}

		private async void Save()
		{
			// The text is uppercased and written back before the check, so the user sees the
			// normalised value; null becomes empty and then fails the pattern. For example "ab
			// 1234" becomes "AB 1234" and passes, while "AB1234" fails because it lacks the single
			// space.
			_txtFlight.Text = _txtFlight.Text?.ToUpper() ?? String.Empty;

			// Accepts two or three letters or digits, one space, then two to five digits.
			if (new System.Text.RegularExpressions.Regex("^[A-Z0-9]{2,3} [0-9]{2,5}$").Match(_txtFlight.Text).Success == false)
			{
				await this.DisplayAlert(T("Title.Error message"), T("Text.Flight not set to valid value"), T("Button.Ok"));
				return;
			}

			_txtPayingFlight.Text = _txtPayingFlight.Text?.ToUpper() ?? String.Empty;

			if (new System.Text.RegularExpressions.Regex("^[A-Z0-9]{2,3} [0-9]{2,5}$").Match(_txtPayingFlight.Text).Success == false)
			{
				await this.DisplayAlert(T("Title.Error message"), T("Text.Paying flight not set to valid value"), T("Button.Ok"));
				return;
			}

			try
			{
				Model.IsBusy = true;
				// Disposing the dialog at the end of the using block removes it even when the
				// request throws.
				using (var dlg = UserDialogs.Instance.Loading(String.Empty, null, null, true))
				{
					dlg.Show();
					// Food index 0 is sent as an empty string; any other index sends the text of
					// the selected item.
					_flight = await Module.Current.DataServiceClient.CreateTaxiAndHotelVoucherFlight(new TaxiAndHotelVoucherFlightForm
					{
						BaggageCarousel = _txtBaggageCarousel.Text,
						DelayReasonId = _delayReasons[_cmbDelayReason.SelectedIndex].ID.ToInt32(),
						DepartmentId = _departmentId,
						Flight = _txtFlight.Text,
						Food = _cmbFood.SelectedIndex > 0 ? _cmbFood.SelectedItem.ToString() : String.Empty,
						PayingFlight = _txtPayingFlight.Text,
					});
					await DisplayAlert(Model.Title, "Flight added", T("Button.Ok"));
					// Popping raises OnPopped, which passes the newly created flight to Result.
					await Navigation.PopAsync(false);
				}
			}
			catch (Exception exc)
			{
				// The page stays open with its input kept so the user can retry.
				await this.DisplayAlert(T("Title.Error message"), exc.Message, T("Button.Ok"));
			}
			finally
			{
				Model.IsBusy = false;
			}
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			_automaticNextInput.Focus();
		}

		private readonly TaskCompletionSource<TaxiAndHotelVoucherFlight> _tcs = new TaskCompletionSource<TaxiAndHotelVoucherFlight>();

		protected override void OnPopped()
		{
			base.OnPopped();
			// TrySetResult does nothing if the task is already complete instead of throwing; when
			// the page is left without a successful save the result is null.
			_tcs.TrySetResult(_flight);
		}

		public Task<TaxiAndHotelVoucherFlight> Result { get { return _tcs.Task; } }
	}
}
