/*
 * Start page after login. It shows the airport and country, plus full-flight details once chosen.
 * It lets the user pick a printer or set a full flight, and turns scanned boarding passes into the
 * voucher flow. A scan is first offered to the print service as printer configuration; otherwise
 * it is parsed and one leg is chosen. The data service is then asked whether a voucher already
 * exists for that leg: if so, a reprint is offered, otherwise a PageSettings is built and
 * VoucherParticipantsPage is pushed. Model.IsBusy covers printer setup and scan handling, so scans
 * arriving meanwhile are dropped.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using SolviTo.Business;
using Syvidex;
using TorsaLin;
using TorsaLin.Barcode;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.ValueConverters;
using TorsaLin.ViewModels;
using TorsaLin.Views;
using BRIRIVO.Common;
using BRIRIVO.Common.Print;
using GARRETRA.DataService.Api.Voucher;
using Xamarin.Forms;
using static BRIRIVO.Common.BoardingPass;

namespace Module.TaxiAndHotel.Views
{
	internal class RootPage : BaseView<IsBusyViewModel>
	{
		#region Variables

		/// <summary>
		/// Read from the "DepartmentID" setting as a string; the print service reads the same key
		/// as an integer, defaulting to 0.
		/// </summary>
		private readonly Department _department;
        private readonly IPrintService _printService;
        private readonly System.Collections.Generic.IList<TransactionOption> _delayReasons;
        /// <summary>
        /// Stays null until a full flight is picked from the menu. Once set, BuildGui shows its
        /// fields, scans must contain its flight, and new vouchers are prefilled from it.
        /// </summary>
        private GARRETRA.DataService.Api.VoucherFlight.TaxiAndHotelVoucherFlight _flight;

        #endregion

        #region Constructors

        public RootPage()
        {
            Model.Title = BaseModule<Module>.Current.Title;
            // An absent DepartmentID gives an empty ID, so _department may be null; BuildGui
            // and Menu's full-flight option guard this.
            _department = BusinessLayer.GetDepartmentByID(BaseModule<Module>.Current.Configuration.GetString("DepartmentID", ""));
            _delayReasons = BusinessLayer.GetTransactionOptions("3");
            // The print service is tied to this page and the logged-in provider, and is shared
            // with later pages through PageSettings.
            _printService = new PrintService<Module>(this, BaseModule<Module>.Current.BusinessProvider)
            {
                DepartmentID = BaseModule<Module>.Current.Configuration.GetInteger("DepartmentID", 0)
            };

            // At construction _flight is still null, so only the department and print info are
            // shown.
            Content = BuildGui();
            ToolbarItems.Add(new ToolbarItem(T("Menu"), Icons.Toolbar.MoreVertical, Menu));
            // Camera scanning gets an on-screen scan button that feeds the camera result into the
            // same handler as hardware scans.
            if (TorsaLin.Application.Instance.Configuration.GetInteger("Scanner.Type", 0) == (int)ScannerType.CameraScanning)
            {
                // Starts disabled; the binding below enables it whenever the page is not busy.
                var button = new Button() { Text = "Scan", Command = new Xamarin.Forms.Command(async () =>
                {
                    // A null result, such as a cancelled scan, does nothing.
                    var result = await BarcodeScanner.Scan(Navigation);
                    if (result != null)
                        await OnBarcodeEvent(new Barcode { BarcodeData = result });
                }), IsEnabled = false
                };
                ButtonBar.Add(button);
                // NegateBooleanConverter makes the button enabled exactly while IsBusy is false.
                button.SetBinding(IsEnabledProperty, nameof(IsBusy), converter: new NegateBooleanConverter());
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Builds a fresh grid on every call; Menu reassigns Content with it after a full flight is
        /// chosen.
        /// </summary>
        private View BuildGui()
        {
            var grid = GridExtensions.CreateGrid();
            grid.VerticalOptions = LayoutOptions.FillAndExpand;
            grid.Padding = new Thickness(10, 10, 10, 0);
            grid.AddInfo("Airport", _department?.Name);
            grid.AddInfo("Country", _department?.Country?.Name);
            if (_flight != null)
            {
                grid.AddInfo("Flight", _flight.Flight);
                grid.AddInfo("Paying flight", _flight.PayingFlight);
                grid.AddInfo("Delay reason", _flight.DelayReason?.Name);
                grid.AddInfo("Food", _flight.Food);
                grid.AddInfo("Baggage carousel", _flight.BaggageCarousel);
            }
            // The background goes in a star-height row appended after the info rows, at index
            // Count - 1, spanning every column so it fills the remaining height.
            var bg = new Image() { Source = ImageSource.FromStream(() => BaseModule<Module>.Current.GetStreamFromFile("GARRETRA_Background.png")), Aspect = Aspect.AspectFill };
            grid.RowDefinitions.Add(new RowDefinition { Height = Xamarin.Forms.GridLength.Star });
            grid.Children.Add(bg, 0, grid.RowDefinitions.Count - 1);
            Grid.SetColumnSpan(bg, grid.ColumnDefinitions.Count);

            grid.AddView(new PrintServiceInfo(_printService));
            return grid;
        }

        private async void Menu()
        {
            // While a scan or printer setup is running, the menu does not open.
            if (!Model.IsBusy)
            {
                // The result is compared with the same T() translations passed in, so matching
                // works in any language; Cancel matches neither branch.
                var result = await DisplayActionSheet(T("Menu"), T("Cancel"), null, new[] { T("Select printer"), T("Full flight") });
                if (result == T("Select printer"))
                    await _printService.SelectPrinter();
                else if (result == T("Full flight"))
                {
                    if (_department == null)
                    {
                        await DisplayAlert(T("Title.Error message"), "No department configured", T("Button.Ok"));
                        return;
                    }
                    var page = new VoucherFlightPage(_department.ID);
                    await Navigation.PushAsync(page);
                    // Whatever the page yields becomes the full flight; a null result leaves
                    // full-flight mode off.
                    _flight = await page.Result;
                    Content = BuildGui();
                }
            }
        }

        #endregion

		#region Overrides

		/// <summary>
		/// Runs each time the page appears, including on return from pushed pages, so printer setup
		/// repeats. Errors are shown as an alert, and busy is always cleared.
		/// </summary>
		protected override async void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                Model.IsBusy = true;
                await _printService.Initialize();
            }
            catch (Exception ex)
            {
                await DisplayAlert(T("Title.Error message"), ex.Message, T("Button.Ok"));
            }
            finally
            {
                Model.IsBusy = false;
            }
        }

        protected override async Task OnBarcodeEvent(Barcode barcode)
        {
            // The busy flag drops hardware scans that arrive while an earlier one is still
            // running.
            if (Model.IsBusy)
            {
                // Ignore events when processing
                return;
            }

            // A barcode consumed as printer configuration ends the handling here. This check runs
            // before the printer check, so a first configuration scan can set up the printer.
            if (_printService.ConfigureFromBarcode(barcode.BarcodeData))
                return;

            if (_printService.Printer == null)
            {
                await DisplayAlert(T("Title.Error message"), "No printer selected", T("Button.Ok"));
                return;
            }
            try
            {
                Model.IsBusy = true;

                var boardingPassInput = barcode.BarcodeData.Trim();
                if (_printService.Printer == null)
                {
                    await DisplayAlert(T("Title.Error message"), "No printer selected", T("Button.Ok"));
                    return;
                }
                BoardingPass boardingPass;
                try
                {
                    // Unparsable barcodes are ignored silently; the finally block still clears
                    // busy.
                    boardingPass = BoardingPass.Parse(barcode.BarcodeData);
                }
                catch
                {
                    return;
                }
                // The default is the first leg. An empty leg list makes First throw, which the
                // outer catch reports as an alert.
                Leg leg = boardingPass.Legs.First();
                if (_flight != null)
                {
                    // In full-flight mode the leg must match _flight.Flight exactly. With no
                    // match, leg becomes null, an alert is shown, and nothing further happens.
                    leg = boardingPass.Legs.FirstOrDefault(x => x.FlightCodeWithSpace == _flight.Flight);
                    if (leg == null)
                        await DisplayAlert(T("Title.Error message"), $"Boarding pass did not contain {_flight.Flight}", T("Button.Ok"));
                }
                else
                {
                    // A multi-leg pass outside full-flight mode asks the user to choose a leg; a
                    // single-leg pass keeps its first leg.
                    if(boardingPass.Legs.Count() > 1)
                    {
                        leg = null;
                        var selectedFlightCode = await DisplayActionSheet(T("Select flight"), T("Cancel"), null, boardingPass.Legs.Select(x => x.FlightCodeWithSpace).ToArray());
                        // A Cancel or dismissed sheet leaves leg null, which ends the handling
                        // quietly. When two legs share a code, the first match wins.
                        if (selectedFlightCode == T("Cancel"))
                            selectedFlightCode = null;
                        if (selectedFlightCode != null)
                            leg = boardingPass.Legs.First(x => x.FlightCodeWithSpace == selectedFlightCode);
                    }
                }

                if (leg != null)
                {
                    TaxiAndHotelVoucher voucher;
                    // The loading dialog is disposed once the lookup finishes, before any reprint
                    // prompt.
                    using (var dlg = UserDialogs.Instance.Loading("Loading"))
                    {
                        dlg.Show();
                        // The existing-voucher lookup keys on carrier, check-in sequence number,
                        // flight date, flight number and origin airport.
                        var identity = new VoucherParticipantIdentity()
                        {
                            Carrier = leg.Carrier,
                            CheckinSequenceNumber = leg.CheckinSequenceNumber,
                            DateOfFlight = leg.DateOfFlight.ToInt32(),
                            FlightNumber = leg.FlightNumber,
                            FromAirport = leg.FromAirport,
                        };
                        // Task.Run with ConfigureAwait(false) keeps the request off the UI thread;
                        // the outer await resumes on the page's context before any dialog is
                        // shown.
                        voucher = await System.Threading.Tasks.Task.Run(async () => await BaseModule<Module>.Current.DataServiceClient.GetTaxiAndHotelVoucher(identity).ConfigureAwait(false));
                    }
                    // A voucher already exists for this leg. Whether or not it is reprinted, no
                    // new voucher flow starts.
                    if (voucher != null)
                    {
                        if (await DisplayAlert(BaseModule<Module>.Current.Title, "This boarding pass/flight is alredy registered. Reprint?", T("Button.Yes"), T("Button.No")))
                        {
                            using (var dlg2 = UserDialogs.Instance.Loading("Printing voucher"))
                            {
                                dlg2.Show();
                                var parameters = new SolviTo.Business.PrintLabelReportParameters()
                                {
                                    ReportID = BaseModule<Module>.Current.Configuration.GetInteger(_printService.IsPrinterLocal ? "Local.ReportID" : "Remote.ReportID", 0),
                                };
                                parameters.CustomParameters.Add("VoucherId", voucher.Id.ToString());
                                await _printService.Print(parameters, default);
                            }
                        }
                        return;
                    }

                    // A new settings object is built for each scan, so choices from an earlier
                    // voucher never carry over.
                    var settings = new PageSettings
                    {
                        Department = _department,
                        PrintService = _printService,
                    };
                    if (_flight != null)
                    {
                        settings.IsFullFlight = true;
                        settings.Flight = _flight.Flight;
                        settings.PayingFlight = _flight.PayingFlight;
                        settings.Food = _flight.Food;
                        settings.BaggageCarousel = _flight.BaggageCarousel;
                        // The flight's delay reason is looked up by its Id as a string to get the
                        // matching TransactionOption; it is null when the flight has none.
                        settings.DelayReason = _flight.DelayReason != null ? BusinessLayer.GetTransactionOptionByID(_flight.DelayReason.Id.ToString()) : null;
                    }
                    settings.Participants.Clear();
                    settings.Participants.Add(leg);
                    var participantsPage = new VoucherParticipantsPage(settings);
                    // The push is not animated; busy is cleared by the finally block once the push
                    // completes.
                    await Navigation.PushAsync(participantsPage, false);
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert(T("Title.Error message"), ex.Message, T("Button.Ok"));
            }
            finally
            {
                Model.IsBusy = false;
            }
        }

        #endregion
    }
}
