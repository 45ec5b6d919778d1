/*
 * Final review step of the voucher flow. All collected settings are shown read-only. Approve
 * confirms any reserved hotel room and creates the voucher from the settings through the data
 * service. It then prints the voucher and removes pages down to RootPage. If the room confirmation
 * fails, the reserved room is cleared and the stack is unwound to VoucherOptionsPage, whose room
 * choice is reset.
 */
using System;
using System.Linq;
using Acr.UserDialogs;
using SolviTo.Business;
using Syvidex;
using TorsaLin;
using TorsaLin.ValueConverters;
using TorsaLin.ViewModels;
using TorsaLin.Views;
using BRIRIVO.Common;
using GARRETRA.DataService.Api.Voucher;
using Xamarin.Forms;
using static BRIRIVO.Common.BoardingPass;

namespace Module.TaxiAndHotel.Views
{
	internal class VoucherApprovePage : BaseView<IsBusyViewModel>
    {
        #region Variables

        private readonly PageSettings _settings;

        #endregion

        #region Constructors

        public VoucherApprovePage(PageSettings settings)
        {
            _settings = settings;
            Model.Title = T("Review and print");

            // The navigation-bar back button is hidden so that leaving goes through the Back
            // button, which is disabled while busy.
            NavigationPage.SetHasBackButton(this, false);

            var grid = GridExtensions.CreateGrid();
            // Expects at least one participant: First throws on an empty collection. The header
            // uses the first participant's flight.
            grid.AddInfo("Flight", _settings.Participants.First().FlightCodeWithSpace);
            grid.AddSpacer(1, Color.FromHex("CCCCCC"));
            foreach (var participant in _settings.Participants)
                grid.AddInfo(participant.PNR, participant.BoardingPass.PassengerName);
            grid.AddSpacer(1, Color.FromHex("CCCCCC"));
            // DelayReason must be set by now; it is read directly here and its ID is used in
            // Approve.
            grid.AddInfo("Delay reason", _settings.DelayReason.Name);
            grid.AddInfo("Paying flight", _settings.PayingFlight);
            grid.AddInfo("Comment", _settings.Comment);
            grid.AddSpacer(1, Color.FromHex("CCCCCC"));
            grid.AddInfo("Label.TAXI check no. 1", _settings.TaxiCheckNo1);
            grid.AddInfo("Label.TAXI check no. 2", _settings.TaxiCheckNo2);
            grid.AddInfo("Food", _settings.Food);
            grid.AddInfo("Baggage carousel", _settings.BaggageCarousel);
            grid.AddInfo("Phone number", _settings.PhoneNumber);
            // The hotel section appears only when a room is reserved. The extra-bed row also needs
            // "ExtraBed.Show", and a null ExtraBed shows "no".
            if (_settings.ReservedRoom != null)
            {
                grid.AddSpacer(1, Color.FromHex("CCCCCC"));
                grid.AddInfo("Hotel", _settings.ReservedRoom.HotelName);
                grid.AddInfo("Room", _settings.ReservedRoom.RoomTypeName);
                if (BaseModule<Module>.Current.Configuration.GetBoolean("ExtraBed.Show", false))
                    grid.AddInfo("Extra bed", _settings.ExtraBed == true ? "yes" : "no");
            }

            // The grid is wrapped in a ScrollView so that long participant lists can scroll.
            Content = new ScrollView { Content = grid };

            var back = new Button()
            {
                Text = T("Button.Back"),
                Command = new Command(async () => await Navigation.PopAsync(false)),
            };
            back.SetBinding(IsEnabledProperty, nameof(IsBusy), converter: new NegateBooleanConverter());
            ButtonBar.Add(back, color: TorsaLin.ButtonColor.Color.Secondary);

            var approve = new Button()
            {
                Text = "Approve",
                Command = new Command(Approve),
            };
            approve.SetBinding(IsEnabledProperty, nameof(IsBusy), converter: new NegateBooleanConverter());
            ButtonBar.Add(approve, color: TorsaLin.ButtonColor.Color.Primary);
        }

        #endregion

        #region Events
        /// <summary>
        /// Confirms the room, then creates and prints the voucher. Any exception shows an alert and
        /// leaves the stack unchanged. If printing fails after the voucher is created, a rescan on
        /// RootPage finds that voucher and offers a reprint.
        /// </summary>
        private async void Approve()
        {
            try
            {
                Model.IsBusy = true;
                using (var dlg = UserDialogs.Instance.Loading("Approving"))
                {
                    dlg.Show();
                    if (_settings.ReservedRoom != null)
                    {
                        dlg.Title = "Confirming reserved room";
                        var reservationConfirmed = await BaseModule<Module>.Current.DataServiceClient.ConfirmRoomReservation(new GARRETRA.DataService.Api.HotelRoom.ConfirmReservationRequest { ReservationId = _settings.ReservedRoom.ReservationId });
                        // False means the reservation is no longer held, and the voucher is not
                        // created.
                        if (!reservationConfirmed)
                        {
                            await DisplayAlert(T("Title.Error message"), "Room reservation has timed out, please try again", T("Button.Ok"));
                            _settings.ReservedRoom = null;
                            // Removes the page beneath this one until VoucherOptionsPage is
                            // directly below. For example, a stack of [Root, Participants,
                            // Options, X, Approve] loses X, so the following pop lands on Options.
                            while (Navigation.NavigationStack[Navigation.NavigationStack.Count - 2] is VoucherOptionsPage == false)
                                Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                            if (Navigation.NavigationStack[Navigation.NavigationStack.Count - 2] is VoucherOptionsPage voucherOptions)
                                voucherOptions.ResetHotelRoom();
                            await Navigation.PopAsync(false);
                            return;
                        }
                    }
                    dlg.Title = "Creating voucher";
                    // Each scanned leg becomes a participant, carrying the same identity fields
                    // RootPage used for lookup, plus the passenger name and PNR.
                    var participants = _settings.Participants.Select(x => new GARRETRA.DataService.Api.Voucher.VoucherParticipantForm
                    {
                        Carrier = x.Carrier,
                        CheckinSequenceNumber = x.CheckinSequenceNumber,
                        DateOfFlight = x.DateOfFlight.ToInt32(),
                        FlightNumber = x.FlightNumber,
                        FromAirport = x.FromAirport,
                        PassengerName = x.BoardingPass.PassengerName,
                        PassengerNameRecord = x.PNR,
                    }).ToList();
                    var voucher = await BaseModule<Module>.Current.DataServiceClient.CreateTaxiAndHotelVoucher(new TaxiAndHotelVoucherForm
                    {
                        DelayReasonId = _settings.DelayReason.ID.ToInt32(),
                        Food = _settings.Food,
                        HotelRoomId = _settings.ReservedRoom?.Id,
                        HotelRoomExtraBed = _settings.ExtraBed == null ? (int?)null : _settings.ExtraBed == true ? 1 : 0,
                        TaxiCheckNumber1 = _settings.TaxiCheckNo1,
                        TaxiCheckNumber2 = _settings.TaxiCheckNo2,
                        PhoneNumber = _settings.PhoneNumber,
                        PayingFlight = _settings.PayingFlight,
                        Comment = _settings.Comment,
                        BaggageCarousel = _settings.BaggageCarousel,
                        Participants = participants,
                    });

                    dlg.Title = "Printing voucher";
                    var parameters = new SolviTo.Business.PrintLabelReportParameters()
                    {
                        ReportID = BaseModule<Module>.Current.Configuration.GetInteger(_settings.PrintService.IsPrinterLocal ? "Local.ReportID" : "Remote.ReportID", 0),
                    };
                    // The created voucher's Id selects what gets printed, with the same report
                    // choice as a reprint from RootPage.
                    parameters.CustomParameters.Add("VoucherId", voucher.Id.ToString());
                    await _settings.PrintService.Print(parameters, default);
                }
                // Removes every page between RootPage and this one, then pops, so the user returns
                // to scanning. For example, [Root, Participants, Options, Approve] becomes [Root].
                while (Navigation.NavigationStack[Navigation.NavigationStack.Count - 2] is RootPage == false)
                    Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                await Navigation.PopAsync(false);
            }
            catch (Exception ex)
            {
                await DisplayAlert(T("Title.Error message"), ex.Message, T("Button.Ok"));
            }
            finally
            {
                // Clearing busy re-enables the Back and Approve buttons through their bindings.
                Model.IsBusy = false;
            }
        }

        #endregion
    }
}
