/*
 * Runs a boarding-pass bag-tag screen. A scanned barcode either sets the Bluetooth printer address
 * or is parsed as a boarding pass whose legs fill the flight list. Each leg is flagged once the
 * route has departed from the configured department's airport. Print fills a ZPL template with up
 * to four flagged legs, newest leg first, and sends one or two copies over a lazily opened
 * Bluetooth connection. That connection is closed after an idle timeout, on app sleep, on
 * disappearing, or when the printer address changes. The shared IsBusy flag serialises scanning,
 * adding flights and printing, and drives which buttons are enabled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using SolviTo.DataService;
using TorsaLin;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.Helpers;
using TorsaLin.Pages;
using TorsaLin.ValueConverters;
using TorsaLin.ViewModels;
using TorsaLin.Views;
using BRIRIVO.Common;
using Xamarin.Forms;
using Application = TorsaLin.Application;

namespace Module.LanvoRio.Views
{
    internal class RootPage : BaseView
    {
        /// <summary>
        /// View model bound as BindingContext; its Flights collection is cleared and refilled by
        /// UpdateFlightList, never replaced.
        /// </summary>
        private readonly RootPageViewModel _model;
        private readonly Department _department;
        private readonly DelayedExecution _delayedExecution;
        /// <summary>
        /// Last successfully parsed boarding pass; Print reads its passenger name, while the legs
        /// themselves come from Flights.
        /// </summary>
        private BoardingPass _boardingPass;
        /// <summary>
        /// Open printer connection, or null. It is opened on first print and reused for every later
        /// copy until ClosePrinter disposes it.
        /// </summary>
        private TorsaLin.DependencyServices.IBluetoothDevice _device;
        private readonly Label _lblPrinter;
        private readonly Picker _pickerTagCount;
        private readonly ListView _listView;
        private readonly Button _btnAddFlight;
        private readonly Button _btnPrint;

        public RootPage()
        {
            if (Device.RuntimePlatform == Device.Android)
                NavigationPage.SetHasBackButton(this, false);

            _model = new RootPageViewModel
            {
                Title = Module.Current.Title,
                Flights = new ObservableCollection<LegProxy>()
            };
            // Button states are recomputed only when IsBusy changes, so flight-list edits show up
            // once the surrounding operation sets IsBusy back to false.
            _model.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "IsBusy")
                {
                    _btnPrint.IsEnabled = _model.Flights.Any(x => x.FoundFrom) && !_model.IsBusy;
                    // Add flight needs at least one listed leg, because AddFlight starts from the
                    // last leg's arrival airport. It is disabled once four flagged legs exist,
                    // which matches the four leg slots Print fills.
                    _btnAddFlight.IsEnabled = _model.Flights.Any() && _model.Flights.Where(x => x.FoundFrom).Count() < 4 && !_model.IsBusy;
                }
            };
            BindingContext = _model;

            MessagingCenter.Subscribe<TorsaLin.SyncMessage>(this, TorsaLin.SyncMessage.AppSleep, AppSleep);
            // The idle timeout is read in minutes from Printer.Timeout, default 1. When it fires,
            // the printer connection is closed.
            _delayedExecution = new DelayedExecution(this, TimeSpan.FromMinutes(Module.Current.Configuration.GetInteger("Printer.Timeout", 1)));
            _delayedExecution.Execute += (s, e) =>
            {
                ClosePrinter();
            };

            var content = new StackLayout();
            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                ColumnSpacing = 10,
                RowSpacing = 5,
                Padding = new Thickness(10),
                ColumnDefinitions =
                {
                    new ColumnDefinition {Width = GridLength.Auto},
                    new ColumnDefinition {Width = new GridLength(1, GridUnitType.Star)}
                }
            };
            content.Children.Add(grid);
            // The department's Info1 is shown next to the airport name and is the value leg
            // departure airports are matched against in UpdateFlightList.
            _department = BusinessLayer.GetDepartmentByID(Module.Current.Configuration.GetString("DepartmentID", ""));
            grid.AddInfo("Airport", $"{_department?.Name} ({_department?.Info1})");
            grid.AddInfo("Country", _department?.Country?.Name);
            grid.AddSpacer(7);
            _lblPrinter = grid.AddInfo("Printer", Module.Current.LocalConfiguration.GetString("printer.address", ""));

            _pickerTagCount = new Picker
            {
                Title = "Tag count",
                ItemsSource = new[] { "1", "2" },
                SelectedIndex = 0
            };
            // The negating converter disables the picker while IsBusy is true. The scan button
            // below uses the same binding.
            _pickerTagCount.SetBinding(IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
            grid.AddView(_pickerTagCount.Title, _pickerTagCount);
            _listView = new ListView
            {
                ItemTemplate = new DataTemplate(typeof(LegCell)),
                HasUnevenRows = true
            };
            _listView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "Flights");
            // Clearing the selection straight away makes the list display-only, with no lasting
            // selected row.
            _listView.ItemSelected += (s, e) => _listView.SelectedItem = null;
            _listView.ItemTemplate.SetBinding(LegCell.HeaderProperty, "Header");
            _listView.ItemTemplate.SetBinding(LegCell.DetailsProperty, "Details");
            _listView.ItemTemplate.SetBinding(LegCell.FoundFromProperty, "FoundFrom");
            content.Children.Add(_listView);
            Content = content;
            // An on-screen Scan button is added only for camera scanning. Its result is routed
            // through OnBarcodeEvent, exactly like a hardware scan.
            if (Application.Instance.Configuration.GetInteger("Scanner.Type", 0) == (int)ScannerType.CameraScanning)
            {
                var button = new Button
                {
                    Text = "Scan",
                    Command = new Command(async () =>
                    {
                        var code = await TorsaLin.BarcodeScanner.Scan(Navigation);
                        if (code != null)
                            await OnBarcodeEvent(new TorsaLin.Barcode.Barcode { BarcodeData = code });
                    })
                };
                ButtonBar.Add(button);
                button.SetBinding(IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
            }

            _btnAddFlight = new Button
            {
                Text = "Add flight",
                Command = new Command(AddFlight),
                IsEnabled = false
            };
            ButtonBar.Add(_btnAddFlight);

            _btnPrint = new Button
            {
                Text = "Print",
                Command = new Command(Print),
                IsEnabled = false
            };
            ButtonBar.Add(_btnPrint, TorsaLin.ButtonColor.Color.Accept);
        }

        /// <summary>
        /// Rebuilds Flights from the given legs. The flag is sticky: once a leg departs from the
        /// department airport, that leg and every later one are flagged. Example with department
        /// code BBB and legs AAA→BBB, BBB→CCC, CCC→DDD gives the flags false, true, true. The
        /// comparison ignores case; a null department matches nothing.
        /// </summary>
        private void UpdateFlightList(IEnumerable<BoardingPass.Leg> legs)
        {
            _model.Flights.Clear();
            var foundFrom = false;
            foreach (var leg in legs)
            {
                foundFrom |= leg.FromAirport.ToUpper() == _department?.Info1?.ToUpper();
                _model.Flights.Add(new LegProxy(leg, foundFrom));
            }
        }

        /// <summary>
        /// Returning true suppresses the default back navigation, and the page is popped only if
        /// the user confirms in the dialog.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var question = $"Do you want to exit {Module.Current.Title}";
                if (await DisplayAlert(Module.Current.Title, question, T("Button.Yes"), T("Button.No")))
                    await Navigation.PopAsync(false);
            });

            return true;
        }

        protected override void OnDisappearing()
        {
            ClosePrinter();
            base.OnDisappearing();
        }

        /// <summary>
        /// Flights are added from the arrival airport of the last leg in the list. The new list is
        /// rebuilt from the listed legs plus this one, so added flights accumulate. _boardingPass
        /// is not modified.
        /// </summary>
        private async void AddFlight()
        {
            // IsBusy stays true across both pushed pages, so scans and prints are ignored until
            // the user finishes or cancels.
            _model.IsBusy = true;

            // Choose the target airport for the newly added flight
            var targetAirportTcs = new TaskCompletionSource<Airport>();
            await Navigation.PushAsync(new ChooseAirportPage(targetAirportTcs), false);
            Airport toAirport = await targetAirportTcs.Task;
            // A null airport from the chooser is treated as a cancel, and the list is left
            // unchanged.
            if (toAirport != null)
            {
                var legTcs = new TaskCompletionSource<BoardingPass.Leg>();
                var fromAirport = _model.Flights.Last().Leg.ToAirport;

                await Navigation.PushAsync(new AddFlightPage(legTcs, fromAirport, toAirport.ID), false);

                // The pattern check also skips a null result from AddFlightPage. The new leg then
                // goes through UpdateFlightList, so its flag is computed with the same sticky rule
                // as the existing legs.
                if (await legTcs.Task is BoardingPass.Leg leg)
                {
                    var legs = _model.Flights.Select(x => x.Leg).ToList();
                    legs.Add(leg);
                    UpdateFlightList(legs);
                }
            }
            _model.IsBusy = false;
        }

        private async void Print()
        {
            // Guards against a second tap while a print or scan is running, because the command
            // stays bound even while the button is disabled.
            if (_model.IsBusy)
                return;

            try
            {
                _model.IsBusy = true;
                // The exception is caught below and shown to the user as an error alert.
                if (string.IsNullOrEmpty(Module.Current.LocalConfiguration.GetString("printer.address", "")))
                    throw new Exception("No printer selected");

                var assembly = typeof(Module).Assembly;
                var resourceName = "Module.LanvoRio.print.zpl";

                // Print the bagtags
                var printCount = _pickerTagCount.SelectedIndex + 1;
                for (var i = 0; i < printCount; i++)
                {
                    // Generate print mask
                    string zpl = string.Empty;
                    // A template file on device storage, if present and non-empty, takes priority
                    // over the embedded print.zpl resource. The template is reloaded for each
                    // copy.
                    if (File.Exists("/storage/emulated/0/Download/Bagasjelapp.zpl"))
                    {
                        zpl = File.ReadAllText("/storage/emulated/0/Download/Bagasjelapp.zpl");
                    }
                    if (string.IsNullOrEmpty(zpl))
                    {
                        using (var stream = assembly.GetManifestResourceStream(resourceName))
                        using (var reader = new StreamReader(stream))
                            zpl = reader.ReadToEnd();
                    }

                    // Only flagged legs are printed, in reverse order, so slot A–F holds the last
                    // leg in the list and later slots hold earlier legs. Any flagged legs beyond
                    // four are not printed.
                    var legs = _model.Flights.Where(x => x.FoundFrom).Select(x => x.Leg).Reverse().ToList();
                    // The counter is fetched inside the loop, so each copy makes its own call.
                    var counter = await Module.Current.BusinessProvider.GetCounter("SASBT");

                    // Only the last six digits of the counter are kept, zero padded; for example,
                    // 1234567 becomes "234567" and 42 becomes "000042".
                    zpl = zpl.Replace("000000", (counter % 1000000).ToString("D6"));
                    // The terminal ID is left padded to six digits; for example, department code
                    // BBB and terminal 42 give "BBB/000042".
                    zpl = zpl.Replace("XXX/XXXXXX", $"{_department?.Info1}/{(Settings.AppConfiguration as TorsaLin.SolviToConfiguration).TerminalID.ToString().PadLeft(6, '0')}");

                    zpl = zpl.Replace("$NAME$", _boardingPass.PassengerName);
                    zpl = zpl.Replace("$PNR$", legs.First().PNR);


                    var tempLeg = legs.Skip(0).FirstOrDefault();
                    // Each slot's first field is the first word of the destination airport's name
                    // from the database, or empty if the airport is unknown.
                    zpl = zpl.Replace("^FD$A", $"^FD{Database.GetAirportByID(tempLeg?.ToAirport)?.Name?.Split(' ').FirstOrDefault() ?? string.Empty}");
                    zpl = zpl.Replace("^FD$B", $"^FD{tempLeg?.ToAirport ?? string.Empty}");
                    zpl = zpl.Replace("^FD$C", $"^FD{tempLeg?.Carrier ?? string.Empty}");
                    zpl = zpl.Replace("^FD$D", $"^FD{tempLeg?.FlightNumber ?? string.Empty}");
                    zpl = zpl.Replace("^FD$E", $"^FD{ (tempLeg != null ? "BN" + tempLeg.CheckinSequenceNumber : string.Empty)}");
                    // DateOfFlight is read as a day of the current year. For example, "045"
                    // becomes January 1 plus 44 days, which is 14 Feb and prints as "14FEB".
                    zpl = zpl.Replace("^FD$F", $"^FD{(tempLeg != null ? new DateTime(DateTime.Now.Year, 1, 1).AddDays(Convert.ToInt32(tempLeg.DateOfFlight) - 1).ToString("ddMMM", System.Globalization.CultureInfo.InvariantCulture).ToUpper() : string.Empty)}");

                    // These space-prefixed placeholders are replaced after the ^FD forms, so the
                    // ^FD$C, ^FD$D and ^FD$F fields have already been consumed. Only the remaining
                    // occurrences get the first slot's values.
                    zpl = zpl.Replace(" $C", $" {tempLeg?.Carrier ?? string.Empty}");
                    zpl = zpl.Replace(" $D", $" {tempLeg?.FlightNumber ?? string.Empty}");
                    zpl = zpl.Replace(" $F", $" {(tempLeg != null ? new DateTime(DateTime.Now.Year, 1, 1).AddDays(Convert.ToInt32(tempLeg.DateOfFlight) - 1).ToString("ddMMM", System.Globalization.CultureInfo.InvariantCulture).ToUpper() : string.Empty)}");

                    // Slots two to four repeat the same six fields. A missing leg blanks its slot
                    // instead of leaving placeholders in the label.
                    tempLeg = legs.Skip(1).FirstOrDefault();
                    zpl = zpl.Replace("^FD$G", $"^FD{Database.GetAirportByID(tempLeg?.ToAirport)?.Name?.Split(' ').FirstOrDefault() ?? string.Empty}");
                    zpl = zpl.Replace("^FD$H", $"^FD{tempLeg?.ToAirport ?? string.Empty}");
                    zpl = zpl.Replace("^FD$I", $"^FD{tempLeg?.Carrier ?? string.Empty}");
                    zpl = zpl.Replace("^FD$J", $"^FD{tempLeg?.FlightNumber ?? string.Empty}");
                    zpl = zpl.Replace("^FD$K", $"^FD{(tempLeg != null ? "BN" + tempLeg.CheckinSequenceNumber : string.Empty)}");
                    zpl = zpl.Replace("^FD$L", $"^FD{(tempLeg != null ? new DateTime(DateTime.Now.Year, 1, 1).AddDays(Convert.ToInt32(tempLeg.DateOfFlight) - 1).ToString("ddMMM", System.Globalization.CultureInfo.InvariantCulture).ToUpper() : string.Empty)}");

                    tempLeg = legs.Skip(2).FirstOrDefault();
                    zpl = zpl.Replace("^FD$M", $"^FD{Database.GetAirportByID(tempLeg?.ToAirport)?.Name?.Split(' ').FirstOrDefault() ?? string.Empty}");
                    zpl = zpl.Replace("^FD$N", $"^FD{tempLeg?.ToAirport ?? string.Empty}");
                    zpl = zpl.Replace("^FD$O", $"^FD{tempLeg?.Carrier ?? string.Empty}");
                    zpl = zpl.Replace("^FD$P", $"^FD{tempLeg?.FlightNumber ?? string.Empty}");
                    zpl = zpl.Replace("^FD$Q", $"^FD{(tempLeg != null ? "BN" + tempLeg.CheckinSequenceNumber : string.Empty)}");
                    zpl = zpl.Replace("^FD$R", $"^FD{(tempLeg != null ? new DateTime(DateTime.Now.Year, 1, 1).AddDays(Convert.ToInt32(tempLeg.DateOfFlight) - 1).ToString("ddMMM", System.Globalization.CultureInfo.InvariantCulture).ToUpper() : string.Empty)}");

                    tempLeg = legs.Skip(3).FirstOrDefault();
                    zpl = zpl.Replace("^FD$S", $"^FD{Database.GetAirportByID(tempLeg?.ToAirport)?.Name?.Split(' ').FirstOrDefault() ?? string.Empty}");
                    zpl = zpl.Replace("^FD$T", $"^FD{tempLeg?.ToAirport ?? string.Empty}");
                    zpl = zpl.Replace("^FD$U", $"^FD{tempLeg?.Carrier ?? string.Empty}");
                    zpl = zpl.Replace("^FD$V", $"^FD{tempLeg?.FlightNumber ?? string.Empty}");
                    zpl = zpl.Replace("^FD$W", $"^FD{(tempLeg != null ? "BN" + tempLeg.CheckinSequenceNumber : string.Empty)}");
                    zpl = zpl.Replace("^FD$X", $"^FD{(tempLeg != null ? new DateTime(DateTime.Now.Year, 1, 1).AddDays(Convert.ToInt32(tempLeg.DateOfFlight) - 1).ToString("ddMMM", System.Globalization.CultureInfo.InvariantCulture).ToUpper() : string.Empty)}");

                    // Reset BT schedule
                    _delayedExecution.Schedule();

                    // Connect to the printer and send the tag
                    var address = Module.Current.LocalConfiguration.GetString("printer.address", "");
                    if (_device == null)
                        _device = DependencyService.Get<TorsaLin.DependencyServices.IBluetoothPrint>(DependencyFetchTarget.GlobalInstance).Open(address);

                    _lblPrinter.TextColor = _device == null ? Color.Default : Color.Green;
                    _device.Write(Encoding.UTF8.GetBytes(zpl));
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert(T("Title.Error message"), ex.Message, T("Button.Ok"));
            }
            finally
            {
                // Resetting IsBusy in finally also re-evaluates the button states through the
                // PropertyChanged handler.
                _model.IsBusy = false;
            }
        }

        protected override async Task OnBarcodeEvent(TorsaLin.Barcode.Barcode barcode)
        {
            if (_model.IsBusy)
                return;

            try
            {
                _model.IsBusy = true;
                var barcodeData = barcode.BarcodeData.Trim();
                // Printer configuration barcodes are checked first, on the trimmed text, and
                // consume the scan without touching the flight list.
                if (ConfigurePrinterFromBarcode(barcodeData))
                    return;

                try
                {
                    // The untrimmed barcode is parsed here. Any parse failure ends the scan
                    // silently, keeping the previous boarding pass and flight list.
                    _boardingPass = BoardingPass.Parse(barcode.BarcodeData);
                }
                catch
                {
                    return;
                }

                UpdateFlightList(_boardingPass.Legs);

                // With no flagged legs the list is still shown, but the Print button stays
                // disabled and an error sound and alert are given.
                if (!_model.Flights.Any(x => x.FoundFrom))
                {
                    TorsaLin.Sound.Error();
                    var message = $"None of the flights is departing from {_department?.Info1}";
                    await DisplayAlert(T("Title.Error message"), message, T("Button.Ok"));
                    return;
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert(T("Title.Error message"), ex.Message, T("Button.Ok"));
            }
            finally
            {
                _model.IsBusy = false;
            }
        }

        /// <summary>
        /// Returns true when the text is a printer address, after saving it, dropping any open
        /// connection and showing the new address.
        /// </summary>
        private bool ConfigurePrinterFromBarcode(string barcode)
        {
            // Zebras hard to get serials are of the form [ZEBRACFG][MAC][ff:ff:ff:ff:ff:ff][EOL]
            if (barcode.StartsWith("[ZEBRACFG][MAC][") && barcode.EndsWith("]"))
            {
                // The prefix is 16 characters long, and a colon-separated MAC address is 17, so
                // this takes the address from inside the last bracket.
                barcode = barcode.Substring(16, 17);
                Module.Current.LocalConfiguration.SetString("printer.address", barcode);
                ClosePrinter();
                _lblPrinter.Text = barcode;
                return true;
            }

            // But we will accept serials such as ffffffffffff
            if (barcode.Length == 12 && barcode.All(Uri.IsHexDigit))
            {
                var newBarcode = barcode;
                int offset = 0;
                // Inserts a colon before every second character after the first pair. Each insert
                // shifts later positions by one, hence offset. For example, "aabbccddeeff" becomes
                // "aa:bb:cc:dd:ee:ff".
                for (int i = 2; i < barcode.Length; i += 2)
                    newBarcode = newBarcode.Insert(i + offset++, ":");

                Module.Current.LocalConfiguration.SetString("printer.address", newBarcode);
                ClosePrinter();
                _lblPrinter.Text = newBarcode;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Handler for the app-sleep message subscribed in the constructor; drops the printer
        /// connection when the app is backgrounded.
        /// </summary>
        private void AppSleep(TorsaLin.SyncMessage obj)
        {
            ClosePrinter();
        }

        /// <summary>
        /// Closes the printer connection; the next print opens it again. _device is always null
        /// after this, so the label colour always goes back to default.
        /// </summary>
        private void ClosePrinter()
        {
            _device?.Dispose();
            _device = null;
            _lblPrinter.TextColor = _device == null ? Color.Default : Color.Green;
        }

        protected override void OnPopped()
        {
            // Disposes the connection on pop without nulling the field or resetting the label
            // colour, unlike ClosePrinter.
            _device?.Dispose();
        }

        /// <summary>
        /// Read-only row wrapper for the list. Header, Details and FoundFrom are fixed at
        /// construction, so a changed flag needs a new proxy from UpdateFlightList.
        /// </summary>
        public class LegProxy
        {
            private readonly BoardingPass.Leg _leg;

            public LegProxy(BoardingPass.Leg leg, bool foundFrom)
            {
                Header = leg.FlightCode;
                Details = $"{leg.FromAirport}–{leg.ToAirport}";
                FoundFrom = foundFrom;
                _leg = leg;
            }

            public BoardingPass.Leg Leg => _leg;

            public string Header { get; }

            public string Details { get; }

            public bool FoundFrom { get; }
        }
    }
}
