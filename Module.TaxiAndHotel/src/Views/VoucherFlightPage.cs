/*
 * Lists the flights of one department and lets the user pick one or add a new one. The list is
 * reloaded from the data service each time the page appears and after the add page returns.
 * Tapping a row stores that flight and pops the page, and OnPopped completes Result with it, or
 * with null on cancel. FlightCell shows each flight in two lines and colours the row of the flight
 * just added green.
 */
using System;

using Xamarin.Forms;
using TorsaLin.Views;
using TorsaLin.ViewModels;
using TorsaLin.ValueConverters;
using System.Threading.Tasks;
using TorsaLin;
using TorsaLin.Elements;
using GARRETRA.DataService.Api.VoucherFlight;
using TorsaLin.Data;
using Acr.UserDialogs;
using GARRETRA.DataService.Client;
using Syvidex;
using TorsaLin.Data.Objects;

namespace Module.TaxiAndHotel.Views
{
	internal class VoucherFlightPage : BaseView<IsBusyViewModel>
	{
		private readonly int _departmentId;
		private readonly ListView _lvFlights;

		/// <summary>
		/// The flight the user tapped; it stays null when the page is left through Cancel.
		/// </summary>
		private TaxiAndHotelVoucherFlight _result;
		/// <summary>
		/// Holds the add page's result, which FlightCell compares by Id to highlight the new row.
		/// </summary>
		private TaxiAndHotelVoucherFlight _addedFlight;

		private readonly TaskCompletionSource<TaxiAndHotelVoucherFlight> _tcs = new TaskCompletionSource<TaxiAndHotelVoucherFlight>();

		public VoucherFlightPage(string departmentId)
		{
			_departmentId = departmentId.ToInt32();

			Model.Title = T("Title.Full flight");

			_lvFlights = new ListView
			{
				HasUnevenRows = true,
				ItemTemplate = new DataTemplate(() => new FlightCell(this))
			};

			_lvFlights.ItemSelected += async (s, e) =>
			{
				// Selecting any row ends the page with that flight as the result.
				if (e.SelectedItem is TaxiAndHotelVoucherFlight flight)
				{
					_result = flight;
					await Navigation.PopAsync(false);
				}
			};

			Content = _lvFlights;

			var cancelButton = new Button
			{
				Text = T("Cancel"),
				Command = new Command(async () => await Navigation.PopAsync(false))
			};
			cancelButton.SetBinding(IsEnabledProperty, "IsBusy", BindingMode.Default, new NegateBooleanConverter());
			ButtonBar.Add(cancelButton, TorsaLin.ButtonColor.Color.Gray);

			var addButton = new Button
			{
				Text = T("Add"),
				Command = new Command(Add)
			};
			addButton.SetBinding(IsEnabledProperty, "IsBusy", BindingMode.Default, new NegateBooleanConverter());
			ButtonBar.Add(addButton, TorsaLin.ButtonColor.Color.Blue);
		}

		private async void Add()
		{
			var page = new VoucherFlightAddPage(_departmentId);
			await Navigation.PushAsync(page, false);

			// Resumes only after the add page is popped, whether by Save or Cancel; a null result
			// leaves no row highlighted.
			_addedFlight = await page.Result;
			await UpdateFlightList();
		}

		protected override async void OnAppearing()
		{
			base.OnAppearing();
			await UpdateFlightList();
		}

		protected override void OnPopped()
		{
			base.OnPopped();
			// TrySetResult ignores a second completion, so popping more than once does not throw.
			_tcs.TrySetResult(_result);
		}

		private async Task UpdateFlightList()
		{
			try
			{
				Model.IsBusy = true;
				using (var dlg = UserDialogs.Instance.Loading(T("Text.Loading"), null, null, true))
				{
					dlg.Show();
					// The request runs on a worker thread, while the outer await resumes on the
					// page's context, so ItemsSource is assigned there.
					_lvFlights.ItemsSource =
						await Task.Run(async () =>
							await Module.Current.DataServiceClient.GetTaxiAndHotelVoucherFlightForDepartment(_departmentId).ConfigureAwait(false));
				}
			}
			catch (Exception exc)
			{
				await this.DisplayAlert(T("Title.Error message"), exc.Message, T("Button.Ok"));
			}
			finally
			{
				Model.IsBusy = false;
			}
		}

		public Task<TaxiAndHotelVoucherFlight> Result { get { return _tcs.Task; } }

		internal class FlightCell : ViewCell
		{
			private readonly VoucherFlightPage _page;
			private readonly Label _lblLine1;
			private readonly Label _lblLine2;

			public FlightCell(VoucherFlightPage page)
			{
				_page = page;

				var layout = GridExtensions.CreateGrid();
				_lblLine1 = layout.AddInfo(" ");
				_lblLine2 = layout.AddInfo(" ");
				View = layout;
			}

			protected override void OnBindingContextChanged()
			{
				base.OnBindingContextChanged();
				if (BindingContext is TaxiAndHotelVoucherFlight flightItem)
				{
					_lblLine1.Text = $"{flightItem.Flight} ({flightItem.PayingFlight})";
					_lblLine2.Text = flightItem.DelayReason.Name;
					// Cells can be reused for other rows, so rows that don't match are reset to
					// Default rather than keeping an earlier green.
					View.BackgroundColor = _page._addedFlight?.Id == flightItem.Id ? Color.Green : Color.Default;
				}
			}
		}
	}
}
