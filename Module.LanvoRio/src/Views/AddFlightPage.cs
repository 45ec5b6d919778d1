/*
 * Provides a form page that builds one boarding-pass leg between two given airports from a
 * carrier, flight number and date that the user enters. The caller passes a TaskCompletionSource
 * and awaits it. When the page is popped, OnPopped completes the task with the leg, which is null
 * unless Add flight passed validation first. Header rows show the department found through the
 * "DepartmentID" setting, with the two airports below.
 */
using TorsaLin;
using TorsaLin.Data;
using TorsaLin.Views;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Module.LanvoRio.Views
{
    class AddFlightPage : BaseView
    {
        private readonly TaskCompletionSource<BRIRIVO.Common.BoardingPass.Leg> _tcs;
        private readonly string _from;
        private readonly string _to;
        private readonly TorsaLin.Data.Objects.Department _department;
        private readonly TorsaLin.Elements.ExtendedEntry _txtCarrier;
        private readonly TorsaLin.Elements.ExtendedEntry _txtFlightNumber;
        private readonly DatePicker _dpDateOfFlight;
        /// <summary>
        /// Stays null until AddFlight validates the input. OnPopped reads it as the page's result.
        /// </summary>
        private BRIRIVO.Common.BoardingPass.Leg _leg;
        private readonly AutomaticNextInput _automaticNextInput;

        public AddFlightPage(TaskCompletionSource<BRIRIVO.Common.BoardingPass.Leg> tcs, string from, string to)
        {
            _tcs = tcs;
            _from = from;
            _to = to;

            Title = "Add flight";

            // Receives the carrier entry and then the flight-number entry. OnAppearing calls its
            // Focus.
            _automaticNextInput = new AutomaticNextInput();

            var stackLayout = new StackLayout();

            var grid = new Grid()
            {
                HorizontalOptions = LayoutOptions.Fill,
                ColumnSpacing = 10,
                RowSpacing = 5,
                Padding = new Thickness(10),
                ColumnDefinitions =
                {
                    new ColumnDefinition{ Width = GridLength.Auto },
                    new ColumnDefinition{ Width = GridLength.Star }
                }
            };
            stackLayout.Children.Add(grid);

            // The department may be null. The null-conditional reads then show blank values, for
            // example " ()" in the airport row.
            _department = BusinessLayer.GetDepartmentByID(Module.Current.Configuration.GetString("DepartmentID", ""));
            grid.AddInfo("Airport", $"{_department?.Name} ({_department?.Info1})");
            grid.AddInfo("Country", _department?.Country?.Name);
            grid.AddSpacer(7);
            grid.AddInfo("From airport", from);
            grid.AddInfo("To airport", to);

            _txtCarrier = new TorsaLin.Elements.ExtendedEntry { SelectAllOnFocus = true, Text = "SK"};
            grid.AddView("Carrier", _txtCarrier);
            _automaticNextInput.Add(_txtCarrier);

            _txtFlightNumber = new TorsaLin.Elements.ExtendedEntry { SelectAllOnFocus = true, Keyboard = Keyboard.Numeric };
            grid.AddView("Flight number", _txtFlightNumber);
            _automaticNextInput.Add(_txtFlightNumber);

            _dpDateOfFlight = new DatePicker() { Date = DateTime.Now };
            grid.AddView("Date of flight", _dpDateOfFlight);


            Content = stackLayout;

            var buttonCancel = new Button
            {
                Text = "Cancel",
                Command = new Command(async () =>
                {
                    // Popping here leaves _leg null, so the caller receives null.
                    await Navigation.PopAsync(false);
                })
            };

            ButtonBar.Add(buttonCancel, TorsaLin.ButtonColor.Color.FlatRed);

            var buttonAdd = new Button
            {
                Text = "Add flight",
                Command = new Command(AddFlight)
            };
            
            ButtonBar.Add(buttonAdd, TorsaLin.ButtonColor.Color.FlatGreen);
        }

        private async void AddFlight()
        {
            // The carrier must be 2 or 3 characters long. On failure an alert is shown and the
            // page stays open.
            if (string.IsNullOrWhiteSpace(_txtCarrier.Text) || _txtCarrier.Text.Length < 2 || _txtCarrier.Text?.Length > 3)
            {
                await DisplayAlert(T("Title.Error message"), "Carrier not set to valid value", T("Button.Ok"));
                return;
            }

            // The flight number needs at least 3 characters. It is stored as typed, without
            // upper-casing.
            if (string.IsNullOrWhiteSpace(_txtFlightNumber.Text) || _txtFlightNumber.Text.Length < 3)
            {
                await DisplayAlert(T("Title.Error message"), "Flight number not set to valid value", T("Button.Ok"));
                return;
            }

            // DateOfFlight is the day of the year as text. Subtracting the day before 1 January
            // makes 1 January day 1, so 1 February gives 32 and 31 December gives 365, or 366 in a
            // leap year.
            _leg = new BRIRIVO.Common.BoardingPass.Leg(null)
            {
                FromAirport = _from,
                ToAirport = _to,
                Carrier = _txtCarrier.Text.ToUpper(),
                CheckinSequenceNumber = null,
                FlightNumber = _txtFlightNumber.Text,
                DateOfFlight = ((int)((_dpDateOfFlight.Date - new DateTime(_dpDateOfFlight.Date.Year, 1, 1).AddDays(-1)).TotalDays)).ToString(),
                CompartmentCode = string.Empty,
                PNR = string.Empty
            };

            // The leg reaches the caller only through OnPopped after this pop.
            await Navigation.PopAsync(false);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _automaticNextInput.Focus();
        }

        protected override void OnPopped()
        {
            // Hands _leg, or null if no valid submit happened, to the awaiting caller.
            _tcs.SetResult(_leg);
        }
    }
}
