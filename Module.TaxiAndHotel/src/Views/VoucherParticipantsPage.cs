/*
 * Shows the passengers collected for one flight and lets more be added by scanning boarding
 * passes. The page edits the shared PageSettings.Participants collection directly. Its
 * CollectionChanged handler keeps the Next button and the scan icon in step, and the same
 * collection is handed on to VoucherOptionsPage. Scans arrive through OnBarcodeEvent, either
 * through the base view's override hook or from the camera button. A leg is added only after the
 * flight-match, duplicate and server-side voucher checks pass. Deletion runs from each row's
 * context menu through the view model's OnDelete command back to Delete.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TorsaLin;
using TorsaLin.Barcode;
using TorsaLin.Views;
using BRIRIVO.Common;
using GARRETRA.DataService.Api.Voucher;
using Xamarin.Forms;
using static Syvidex.Extensions;
using static TorsaLin.L10N;

namespace Module.TaxiAndHotel.Views
{
    internal class VoucherParticipantsPage : BaseView<VoucherParticipantsViewModel>
    {
        /// <summary>
        /// Shared with the next page; its Participants collection is both the list's source and the
        /// place where accepted scans are added.
        /// </summary>
        private readonly PageSettings _settings;
        /// <summary>
        /// Spaced flight code of the first participant, fixed at construction; every later scan
        /// must contain a leg with exactly this code.
        /// </summary>
        private readonly string _flight;
        private readonly Button _btnNext;
        private readonly ImageButton _btnScan;

        public VoucherParticipantsPage(PageSettings settings)
        {
            _settings = settings;
            Model.Title = T("Passengers");

            Model.OnDelete = new Command(Delete);

            // Scans and deletions both raise this event, which recomputes the Next button's state
            // and the scan icon.
            _settings.Participants.CollectionChanged += Participants_CollectionChanged;

            NavigationPage.SetHasBackButton(this, false);
            // First() throws if Participants is empty, so the page must be opened with at least
            // one participant.
            _flight = _settings.Participants.First().FlightCodeWithSpace;

            var grdFlight = GridExtensions.CreateGrid();
            grdFlight.Padding = new Thickness(10, 0);
            grdFlight.AddInfo("Flight", _flight);

            // Each row receives the page's BindingContext, so its delete menu item can bind to the
            // view model's OnDelete.
            var lvParticipants = new ListView
            {
                ItemsSource = _settings.Participants,
                HasUnevenRows = true,
                ItemTemplate = new DataTemplate(() => new LegCell(this.BindingContext))
            };

            lvParticipants.ItemTemplate.SetBinding(LegCell.NameProperty, "BoardingPass.PassengerName");
            lvParticipants.ItemTemplate.SetBinding(LegCell.PassengerNameRecordProperty, "PNR");
            lvParticipants.ItemTemplate.SetBinding(LegCell.FlightCodeProperty, "FlightCodeWithSpace");

            // Clearing the selection immediately keeps rows from staying highlighted; rows act
            // only through their context menu.
            lvParticipants.ItemSelected += (s, e) => { lvParticipants.SelectedItem = null; };

            Content = new StackLayout
            {
                Children =
                {
                    new BoxView {HeightRequest=1,Color = Color.FromHex("cccccc")},
                    grdFlight,
                    new BoxView {HeightRequest=1,Color = Color.FromHex("cccccc")},
                    lvParticipants
                }
            };

            var btn = new Button
            {
                Text = T("Button.Cancel"),
                Command = new Command(async () => await Navigation.PopAsync(false))
            };

            ButtonBar.Add(btn, ButtonColor.Color.Grey);

            // The scan button exists only for camera scanning, so _btnScan stays null otherwise and
            // must be checked before use.
            if (TorsaLin.Application.Instance.Configuration.GetInteger("Scanner.Type") == (int)ScannerType.CameraScanning)
            {
                _btnScan = new ImageButton
                {
                    Source =
                        ImageSource.FromResource(
                            "Module.TaxiAndHotel.Rom.png"),
                    Command = new Command(async () =>
                    {
                        // A null result is treated as a cancelled scan, so nothing is processed.
                        var res = await BarcodeScanner.Scan(this.Navigation, "", "");
                        if (res != null)
                        {
                            await OnBarcodeEvent(new Barcode { BarcodeData = res });
                        }
                    })
                };

                ButtonBar.Add(_btnScan, ButtonColor.Color.White);
            }

            _btnNext = new Button { Text = T("Button.Next"), Command = new Command(Next) };
            ButtonBar.Add(_btnNext, ButtonColor.Color.Gold);
        }


        private void Participants_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Next only starts as an enabled Button; this handler disables it once deletions empty
            // the list and enables it again when a leg is added.
            _btnNext.IsEnabled = _settings.Participants.Any();

            if (_btnScan != null)
            {
                // With 0 or 1 participants the plain resource name is used; with 2 or more a "+"
                // is inserted before ".png".
                _btnScan.Source =
                    ImageSource.FromResource(
                        $"Module.TaxiAndHotel.Rom{(_settings.Participants.Count < 2 ? "" : "+")}.png");
            }
        }

        private async void Next()
        {
            // The same settings object is passed on, so the next page sees the participant list
            // exactly as edited here.
            var page = new VoucherOptionsPage(_settings);
            await Navigation.PushAsync(page, false);
        }

        private async void Delete(object obj)
        {
            // CommandParameter is the row's binding context, a Leg; any other object is ignored.
            if (obj is BoardingPass.Leg item)
            {
                if (await DisplayAlert(Model.Title, T("ConfirmDeleteElement"), T("Yes"), T("No")))
                {
                    _settings.Participants.Remove(item);
                }
            }
        }

        protected override async Task OnBarcodeEvent(Barcode barcode)
        {
            barcode.BarcodeData.Trim();
            BoardingPass pass;

            try
            {
                pass = BoardingPass.Parse(barcode.BarcodeData);

                // Only the leg whose spaced flight code equals the page's flight counts; other
                // legs on a multi-leg pass are ignored.
                var leg = pass.Legs.FirstOrDefault(o => o.FlightCodeWithSpace == _flight);

                if (leg == null)
                {
                    await DisplayAlert(T("Title.Error message"), $"Boarding pass did not contain {_flight}", T("Button.Ok"));
                    return;
                }

                // A duplicate is a participant with the same PNR and passenger name, for example
                // when the same pass is scanned twice.
                if (_settings.Participants.Any(o => o.PNR == leg.PNR && o.BoardingPass.PassengerName == leg.BoardingPass.PassengerName))
                {
                    await DisplayAlert(T("Title.Error message"), T("Text.Boarding pass already scanned"), T("Button.Ok"));
                    return;
                }

                // This server lookup runs only after the local checks, so a wrong-flight or
                // duplicate scan never triggers a request.
                if (await CheckForExistingVoucherForLeg(leg))
                {
                    await DisplayAlert(Module.Current.Title, "This boarding pass/flight is alredy registered on a voucher", T("Button.Ok"));
                    return;
                }

                _settings.Participants.Add(leg);
            }
            catch (BoardingPassException)
            {
                 // Just eat boarding pass exeptions - just rescan no feedback
            }
            catch (Exception ex)
            {
                // Any other failure, including one from the voucher lookup, is shown with its
                // exception message.
                await DisplayAlert(T("Title.Error message"), ex.Message, T("Button.Ok"));
            }
        }


        /// <summary>
        /// Returns true when the data service already holds a voucher for this leg's carrier,
        /// flight number, flight date, departure airport and check-in sequence. A loading dialog
        /// stays up while the call runs.
        /// </summary>
        private async Task<bool> CheckForExistingVoucherForLeg(BoardingPass.Leg leg)
        {
            // Disposing the dialog at the end of the using block closes it, even when the lookup
            // throws.
            using (var dlg = Acr.UserDialogs.UserDialogs.Instance.Loading(T("Text.Loading data")))
            {
                dlg.Show();

                var identity = new VoucherParticipantIdentity
                {
                    Carrier = leg.Carrier,
                    CheckinSequenceNumber = leg.CheckinSequenceNumber,
                    DateOfFlight = leg.DateOfFlight.ToInt32(),
                    FlightNumber = leg.FlightNumber,
                    FromAirport = leg.FromAirport
                };

                // The request runs on the thread pool; the outer await resumes on the caller's
                // context before returning.
                var voucher =
                    await
                        Task.Run(
                            async () =>
                                await BaseModule<Module>.Current.DataServiceClient
                                            .GetTaxiAndHotelVoucher(identity)
                                            .ConfigureAwait(false));

                return voucher != null;
            }
        }

        /// <summary>
        /// List row that shows the passenger name in bold with "flight – PNR" below it, plus a
        /// destructive Delete context action.
        /// </summary>
        private class LegCell : ViewCell
        {

            /// <summary>
            /// These three properties are bound by the page's item template to the leg's passenger
            /// name, PNR and spaced flight code.
            /// </summary>
            public static BindableProperty NameProperty =
                BindableProperty.Create(
                    propertyName: "Name",
                    returnType: typeof(string),
                    declaringType: typeof(LegCell),
                    defaultBindingMode: BindingMode.OneWay);

            public static BindableProperty PassengerNameRecordProperty =
                BindableProperty.Create(
                    propertyName: "PassengerNameRecord",
                    returnType: typeof(string),
                    declaringType: typeof(LegCell),
                    defaultBindingMode: BindingMode.OneWay);

            public static BindableProperty FlightCodeProperty =
                BindableProperty.Create(
                    propertyName: "FlightCode",
                    returnType: typeof(string),
                    declaringType: typeof(LegCell),
                    defaultBindingMode: BindingMode.OneWay);

            readonly Label _lblName;
            readonly Label _lblFlightAndPnr;

            public string Name
            {
                get { return (string)GetValue(NameProperty); }
                set { SetValue(NameProperty, value); }
            }

            public string PassengerNameRecord
            {
                get { return (string)GetValue(PassengerNameRecordProperty); }
                set { SetValue(PassengerNameRecordProperty, value); }
            }
            public string FlightCode
            {
                get { return (string)GetValue(FlightCodeProperty); }
                set { SetValue(FlightCodeProperty, value); }
            }

            public LegCell(object model)
            {
                var grid = new Grid()
                {
                    HorizontalOptions = LayoutOptions.Fill,
                    ColumnSpacing = 5,
                    RowSpacing = 2,
                    Padding = new Thickness(2, 0, 0, 0),
                    RowDefinitions =
                    {
                        new RowDefinition
                        {
                            Height = GridLength.Auto
                        },
                        new RowDefinition
                        {
                            Height = GridLength.Auto
                        }
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition
                        {
                            Width = GridLength.Auto
                        },
                        new ColumnDefinition
                        {
                            Width = new GridLength(1, GridUnitType.Star)
                        }
                    }
                };

                grid.Children.Add(_lblName = new Label { FontSize = FontSize.Medium, FontAttributes = FontAttributes.Bold }, 0, 0);

                grid.Children.Add(_lblFlightAndPnr = new Label { FontSize = FontSize.Medium }, 0, 1);

                View = grid;

                var mi = new MenuItem { Text = L10N.GetText("Delete"), IsDestructive = true };
                // The command comes from the model passed in by the page, while the parameter
                // binds to the row's own context, the Leg.
                mi.SetBinding(MenuItem.CommandProperty, new Binding("OnDelete", source: model));
                mi.SetBinding(MenuItem.CommandParameterProperty, new Binding("."));
                this.ContextActions.Add(mi);
            }

            protected override void OnPropertyChanged(string propertyName = null)
            {
                // Copies bound values into the labels. The second label is rebuilt when either the
                // PNR or the flight code changes, so until both are set one side may be empty,
                // e.g. " – ABC123".
                if (propertyName == NameProperty.PropertyName)
                {
                    _lblName.Text = Name;
                }
                else if (propertyName == PassengerNameRecordProperty.PropertyName || propertyName == FlightCodeProperty.PropertyName)
                {
                    _lblFlightAndPnr.Text = $"{FlightCode} – {PassengerNameRecord}";
                }

                base.OnPropertyChanged(propertyName);
            }
        }
    }
}
