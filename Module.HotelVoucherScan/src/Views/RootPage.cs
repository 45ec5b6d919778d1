/*
 * Shows a scanning screen for the supplier named by the SupplierID setting and checks each scanned
 * code against voucher data from the data service. The optional typed entry and the camera button
 * both feed OnBarcodeEvent, which is also the override of the base view's barcode handler. It
 * reads either a boarding pass, looking up one voucher per leg, or a serial starting with SASHT,
 * and keeps only vouchers whose hotel room belongs to this supplier. HandleVoucher registers a
 * voucher that has not been scanned yet and sets a coloured footer, ShowVoucher fills the middle
 * area, and any failure puts a red message in the footer instead. The _lastScan timestamp is
 * shared with a timer that returns the page to its background and logo once the last scan is over
 * a minute old.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Syvidex;
using TorsaLin;
using TorsaLin.Barcode;
using TorsaLin.Elements;
using TorsaLin.Helpers;
using TorsaLin.ValueConverters;
using TorsaLin.Views;
using BRIRIVO.Common;
using GARRETRA.DataService.Api.Voucher;
using Xamarin.Forms;

namespace Module.HotelVoucherScan.Views
{
	class RootPage : TorsaLin.Views.BaseView<TorsaLin.ViewModels.IsBusyViewModel>
	{
		private readonly TorsaLin.Data.Objects.Supplier _supplier;

		private readonly ContentView _content;
		private readonly ContentView _footer;
		private readonly StackLayout _logo;
		private readonly Image _background;

		/// <summary>
		/// Null means no scan is pending a reset: the lifted subtraction then yields null, the
		/// timer's comparison is false, and the timer changes nothing.
		/// </summary>
		private DateTime? _lastScan;

		public RootPage()
		{
			_logo = new StackLayout
			{
				Padding = new Thickness(0),
				Margin = new Thickness(0),
				Children =
				{
					new Xamarin.Forms.Image
					{
						Source = BaseModule<Module>.Current.GetEmbeddedImageSource("GARRETRA_Logo.png"),
						Aspect = Xamarin.Forms.Aspect.AspectFit
					}
				}
			};

			_background = new Xamarin.Forms.Image
			{
				Source = BaseModule<Module>.Current.GetEmbeddedImageSource("GARRETRA_Background.png"),
				Aspect = Xamarin.Forms.Aspect.AspectFit
			};

			Model.Title = Module.Current.Title;
			// If no supplier is found, the constructor stops early and _content and _footer are
			// never assigned. The timer still runs, but OnBarcodeEvent returns before setting
			// _lastScan, so the timer never touches those views.
			_supplier = TorsaLin.Data.BusinessLayer.GetSupplier(BaseModule<Module>.Current.Configuration.GetString("SupplierID", ""));

			// Returning true keeps the timer running every 10 seconds. Because of that interval, a
			// scan is cleared between 60 and 70 seconds after it was made, not at exactly one
			// minute.
			Device.StartTimer(TimeSpan.FromSeconds(10), () =>
			{
				if ((DateTime.Now - _lastScan) > TimeSpan.FromMinutes(1))
				{
					_lastScan = null;
					_content.Content = _background;
					_footer.Content = _logo;
				}
				return true;
			});

			// The page then shows only this error. No grid, entry or Scan button is built.
			if (_supplier == null)
			{
				var message = $"Data is missing for supplier #{BaseModule<Module>.Current.Configuration.GetString("SupplierID", "")}";

				var layout = new StackLayout
				{
					Padding = new Thickness(10),
					Margin = new Thickness(0),
					Children =
					{
						new Label
						{
							FontSize = FontSize.Large,
							FontAttributes = FontAttributes.Bold,
							VerticalOptions = LayoutOptions.Center,
							HorizontalOptions = LayoutOptions.Start,
							TextColor = Xamarin.Forms.Color.Red,
							Text = message
						}
					}
				};

				Content = layout;
				return;
			}

			var grid = GridExtensions.CreateGrid();
			grid.AddHeader(_supplier.Name);
			grid.AddSpacer(3);
			grid.AddInfo("Scan hotel voucher");

			if (BaseModule<Module>.Current.Configuration.GetBoolean("ScanInput.Show", false))
			{
				var txtScan = new ExtendedEntry
				{
					SelectAllOnFocus = true,
					Placeholder = "scan qr code"
				};

				// The handler awaits the lookup before clearing the text, so the scanned value
				// stays visible while it is processed. Null text is sent as an empty string.
				txtScan.Completed += async (s, e) =>
				{
					await OnBarcodeEvent(new Barcode { BarcodeData = (txtScan.Text ?? string.Empty).Trim() });
					txtScan.Text = string.Empty;
				};

				grid.AddView(txtScan);
				// Binding to the negated IsBusy disables the entry while a lookup runs.
				txtScan.SetBinding(IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
			}

			grid.AddSpacer(1, Color.FromHex("CCCCCC"));

			_content = new ContentView
			{
				Padding = new Thickness(0),
				Margin = new Thickness(0)
			};
			grid.AddView(_content);
			// The content row is the last row at this point. Giving it star height lets it take
			// all the space the other rows leave.
			grid.RowDefinitions[grid.RowDefinitions.Count - 1].Height = GridLength.Star;

			grid.AddSpacer(1, Color.FromHex("CCCCCC"));

			_footer = new ContentView
			{
				Padding = new Thickness(0),
				Margin = new Thickness(0)
			};
			grid.AddView(_footer);

			// On tablets the footer row just added gets a fixed height of 175.
			if (Device.Idiom == TargetIdiom.Tablet)
				grid.RowDefinitions[grid.RowDefinitions.Count - 1].Height = new GridLength(175, GridUnitType.Absolute);

			_content.Content = _background;
			_footer.Content = _logo;

			Content = grid;

			// The Scan button is added only for camera scanning. A null result from the scanner is
			// ignored.
			if (TorsaLin.Application.Instance.Configuration.GetInteger("Scanner.Type") == (int)ScannerType.CameraScanning)
			{
				var scanButton = new Button
				{
					Text = T("Scan"),
					Command = new Command(async () =>
					{
						string serial = await BarcodeScanner.Scan(Navigation);
						if (serial != null)
							await OnBarcodeEvent(new Barcode { BarcodeData = serial });
					})
				};

				scanButton.SetBinding(IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());

				scanButton.Blue();
				ButtonBar.Add(scanButton);
			}
		}

		protected override async Task OnBarcodeEvent(Barcode barcode)
		{
			// A scan that arrives while another is running is dropped, not queued.
			if (_supplier == null || Model.IsBusy)
				return;

			// This is set before the try, so error results also stay on screen for about a minute.
			_lastScan = DateTime.Now;

			try
			{
				Model.IsBusy = true;
				// Legs whose lookup returns null, or whose voucher is for another hotel, are
				// skipped. If two legs both carry vouchers for this supplier, the one with the
				// later Created value is handled.
				if (BoardingPass.TryParse(barcode.BarcodeData, out var boardingPass))
					using (UserDialogs.Instance.Loading("Fetching voucher"))
					{
						List<TaxiAndHotelVoucher> vouchers = new List<TaxiAndHotelVoucher>();

						foreach (var leg in boardingPass.Legs)
						{
							var identity = new VoucherParticipantIdentity
							{
								Carrier = leg.Carrier,
								CheckinSequenceNumber = leg.CheckinSequenceNumber,
								DateOfFlight = leg.DateOfFlight.ToInt32(),
								FlightNumber = leg.FlightNumber,
								FromAirport = leg.FromAirport
							};

							var voucher = await FindVoucher(() => BaseModule<Module>.Current.DataServiceClient.GetTaxiAndHotelVoucher(identity));

							var hotelId = voucher?.HotelRoom?.HotelId;
							if (hotelId.HasValue && hotelId.Value == _supplier.ID.ToInt32())
								vouchers.Add(voucher);
						}

						if (vouchers.Count == 0)
							throw new Exception("Boarding pass did not contain a valid hotel voucher");

						await HandleVoucher(vouchers.OrderByDescending(x => x.Created).First());
					}
				else
				{
					// Split always returns at least one element, so index 0 exists even without a
					// comma. For example, "SASHT123,x" gives the serial "SASHT123".
					string serial = barcode.BarcodeData.Split(',')[0];
					// Math.Min keeps Substring from throwing on serials shorter than five
					// characters.
					if (serial.Substring(0, Math.Min(serial.Length, 5)) == "SASHT")
						using (UserDialogs.Instance.Loading("Fetching voucher"))
						{
							var voucher = await FindVoucher(() => BaseModule<Module>.Current.DataServiceClient.GetTaxiAndHotelVoucher(serial));

							// Each failed check throws, and the catch below shows that message in
							// red.
							if (voucher == null)
								throw new Exception($"Voucher {serial} was not found");

							if (voucher.HotelRoom == null)
								throw new Exception($"Voucher {serial} does not contain a hotel room");

							if (voucher.HotelRoom.HotelId != _supplier.ID.ToInt32())
								throw new Exception($"Voucher {serial} does not contain a hotel room for {_supplier.Name}");

							await HandleVoucher(voucher);
						}
					else
						throw new Exception("QR did not contain a valid hotel voucher");
				}
			}
			catch (Exception ex)
			{
				// Every exception lands here, including network and service errors, and its
				// Message is shown as is. ShowVoucher(null) puts the background back in the
				// content area.
				ShowVoucher(null);
				_footer.Content = new Frame
				{
					BackgroundColor = Color.Red,
					Padding = new Thickness(20),
					Content = new Label
					{
						HorizontalTextAlignment = TextAlignment.Center,
						VerticalTextAlignment = TextAlignment.Center,
						FontSize = FontSize.Large,
						FontAttributes = FontAttributes.Bold,
						TextColor = Color.Black,
						Text = ex.Message
					}
				};
			}
			finally
			{
				// Clearing IsBusy re-enables the entry and Scan button and lets the next scan
				// through.
				Model.IsBusy = false;
			}
		}

		/// <summary>
		/// The client throws NotFound for an unknown voucher; the callers take that as null.
		/// </summary>
		private static async Task<TaxiAndHotelVoucher> FindVoucher(Func<Task<TaxiAndHotelVoucher>> get)
		{
			try
			{
				// The call runs through Task.Run on a pool thread. Exceptions other than NotFound,
				// including other DataServiceException codes, reach OnBarcodeEvent's catch.
				return await Task.Run(async () => await get().ConfigureAwait(false));
			}
			catch (GARRETRA.DataService.DataServiceException ex) when (ex.ExceptionCode == GARRETRA.DataService.DataServiceExceptionCode.NotFound)
			{
				return null;
			}
		}

		private async Task HandleVoucher(TaxiAndHotelVoucher voucher)
		{
			// Only an unscanned voucher is registered with the service. The voucher returned by
			// the service replaces the local one, so the details shown include the new scanned
			// date. An already scanned voucher makes no service call and gets an orange footer.
			if (voucher.ScannedDate == null)
			{
				var result = await BaseModule<Module>.Current.DataServiceClient.ScanTaxiAndHotelVoucher(voucher.VoucherId, new ScanTaxiAndHotelVoucherForm());
				voucher = result.Voucher;

				_footer.Content = new Frame
				{
					BackgroundColor = Color.Green,
					Padding = new Thickness(20),
					Content = new Label
					{
						HorizontalTextAlignment = TextAlignment.Center,
						VerticalTextAlignment = TextAlignment.Center,
						FontSize = FontSize.Large,
						FontAttributes = FontAttributes.Bold,
						TextColor = Color.Black,
						Text = "Voucher scanned and registered"
					}
				};
			}
			else
			{
				_footer.Content = new Frame
				{
					BackgroundColor = Color.Orange,
					Padding = new Thickness(20),
					Content = new Label
					{
						HorizontalTextAlignment = TextAlignment.Center,
						VerticalTextAlignment = TextAlignment.Center,
						FontSize = FontSize.Large,
						FontAttributes = FontAttributes.Bold,
						TextColor = Color.Black,
						Text = "Voucher already scanned"
					}
				};
			}

			ShowVoucher(voucher);
		}

		private void ShowVoucher(TaxiAndHotelVoucher voucher)
		{
			// The background is restored first, so a null voucher leaves only the background
			// showing.
			_content.Content = _background;

			if (voucher != null)
			{
				var grid = GridExtensions.CreateGrid();
				grid.Padding = new Thickness(10, 0);

				grid.AddHeader(voucher.VoucherIdShort);
				grid.AddInfo("Scanned date", voucher.ScannedDate?.ToString("dd'.'MM'.'yyyy HH'.'mm"));
				// Flight details come from the first participant only.
				grid.AddInfo("Flight", $"{voucher.Participants?.FirstOrDefault()?.Carrier} {voucher.Participants?.FirstOrDefault()?.FlightNumber}");
				grid.AddSpacer(1, Color.FromHex("CCCCCC"));

				// Null Participants is treated as an empty list, so no participant rows are added.
				foreach (var participant in voucher.Participants ?? new List<VoucherParticipant>())
					grid.AddInfo(participant.PassengerNameRecord, participant.PassengerName);

				grid.AddSpacer(1, Color.FromHex("CCCCCC"));

				grid.AddInfo("Delay reason", voucher.DelayReason?.Name);

				grid.AddInfo("Paying flight", voucher.PayingFlight);

				grid.AddSpacer(1, Color.FromHex("CCCCCC"));

				grid.AddInfo("Label.TAXI check no. 1", voucher.TaxiCheckNumber1);

				grid.AddInfo("Label.TAXI check no. 2", voucher.TaxiCheckNumber2);

				grid.AddInfo("Food", voucher.Food);

				grid.AddInfo("Baggage carousel", voucher.BaggageCarousel);

				grid.AddInfo("Phone number", voucher.PhoneNumber);

				// The null-conditional Count gives false when Comments is null. Only the first
				// comment is shown.
				if (voucher.Comments?.Count > 0)
					grid.AddInfo("Comment", voucher.Comments.First().Comment);

				if (voucher.HotelRoom != null)
				{
					grid.AddSpacer(1, Color.FromHex("CCCCCC"));
					grid.AddInfo("Hotel", voucher.HotelRoom.HotelName);
					grid.AddInfo("Room", voucher.HotelRoom.RoomTypeName);

					// A null extra-bed count is treated as zero, so it shows "no".
					if (BaseModule<Module>.Current.Configuration.GetBoolean("ExtraBed.Show", false))
						grid.AddInfo("Extra bed", (voucher.HotelRoomExtraBed ?? 0) > 0 ? "yes" : "no");
				}

				_content.Content = new ScrollView
				{
					Content = grid
				};
			}
		}
	}
}
