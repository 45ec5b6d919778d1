/*
 * Lets the user pick a Bluetooth LE RFID reader and checks whether it is in range. The chosen
 * device id is saved under "RfidReader.ID" in the local configuration and read back when the page
 * is built. UpdateStatus starts a scan, and BluetoothDeviceDiscovered marks the reader present and
 * stops the scan when a device with the saved id is found. UpdateGui rebuilds the whole page from
 * _id, _name, _isPresent and _bluetoothState after each selection, scan or Bluetooth state change.
 * Handlers are attached in OnAppearing and detached in OnDisappearing, and OnPopped cancels any
 * running scan.
 */
using System;
using Xamarin.Forms;
using Plugin.BLE;
using Plugin.BLE.Abstractions.Contracts;
using TorsaLin.ViewModels;
using TorsaLin.ValueConverters;

using Plugin.BLE.Abstractions.EventArgs;
using System.Threading;
using System.Threading.Tasks;

namespace TorsaLin.Views
{
    class RfidReaderSetupPage : BaseView
    {
        readonly IsBusyViewModel _model;
        readonly IBluetoothLE _bluetoothLE;
        readonly IAdapter _adapter;
        /// <summary>
        /// A new source is created for each scan in UpdateStatus. It stays null until the first
        /// scan, which is why OnPopped uses ?. on it.
        /// </summary>
        CancellationTokenSource _cancellationTokenSource;
        string _id;
        string _name;
        bool _isPresent;
        BluetoothState _bluetoothState;

        public RfidReaderSetupPage()
        {
            _model = new IsBusyViewModel { Title = T("RFID reader") };
            BindingContext = _model;

            _id = TorsaLin.Application.Instance.LocalConfiguration.GetString("RfidReader.ID", String.Empty);
            _name = "n/a";
            _isPresent = false;

            // This first draw still shows the default _bluetoothState, because the real state is
            // set by the call below.
            UpdateGui();

            _bluetoothLE = CrossBluetoothLE.Current;
            _adapter = CrossBluetoothLE.Current.Adapter;
            // The handler is called directly to record the current adapter state and redraw.
            // StateChanged is only subscribed in OnAppearing and only reports changes.
            BluetoothStateChanged(_bluetoothLE, new BluetoothStateChangedArgs(BluetoothState.Unknown, _bluetoothLE.State));

            var selectButton = new Button
            { 
                Text = "Select reader", 
                Command = new Command(async () => 
                {
                    // The selection page receives this TaskCompletionSource. Awaiting its Task
                    // resumes here once that page sets a result. A null result keeps the reader
                    // that was chosen before.
                    var tcs = new TaskCompletionSource<IDevice>();

                    await Navigation.PushAsync(
                        new SelectRfidReaderPage(tcs),
                        false
                    );

                    var selectedDevice = await tcs.Task;
                    if (selectedDevice != null)
                    {
                        _id = selectedDevice.Id.ToString();
                        _name = selectedDevice.Name;
                        // A device picked from the selection page is marked present right away,
                        // with no new scan.
                        _isPresent = true;
                        TorsaLin.Application.Instance.LocalConfiguration.SetString("RfidReader.ID", _id);
                        UpdateGui();
                    }

                })
            };
            selectButton.SetBinding(VisualElement.IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
            ButtonBar.Add(selectButton, color: ButtonColor.Color.Grey);
            

            var statusButton = new Button
            {
                Text = T("Update status"),
                Command = new Command(UpdateStatus)
            };
            statusButton.SetBinding(VisualElement.IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
            ButtonBar.Add(statusButton, color: ButtonColor.Color.Grey);
        }


        async private void UpdateStatus()
        {
            try
            {
                _model.IsBusy = true;
                // These values are cleared before scanning, so a reader that this scan does not
                // find ends up shown as "Not present".
                _name = string.Empty;
                _isPresent = false;
                this._cancellationTokenSource = new CancellationTokenSource();
                
                // The await lasts as long as the scan. BluetoothDeviceDiscovered can end it early
                // by stopping the scan, and OnPopped can end it by cancelling the token. The
                // finally block then redraws the page with what the scan found.
                await _adapter.StartScanningForDevicesAsync(cancellationToken: this._cancellationTokenSource.Token);
            }
            catch (Exception e)
            {
                await DisplayAlert(T("Title.Error message"), e.Message, T("Button.Ok"));
            }
            finally
            {
                _model.IsBusy = false;
                UpdateGui();
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _bluetoothLE.StateChanged += BluetoothStateChanged;
            _adapter.DeviceDiscovered += BluetoothDeviceDiscovered;

            // A scan starts by itself only when a reader id is saved and that reader is not yet
            // known to be present.
            if (!String.IsNullOrEmpty(_id) && !_isPresent) UpdateStatus();
        }

        protected override void OnDisappearing()
        {
            // Detaching here stops plugin events from changing the fields and redrawing this page
            // after it has left the screen.
            _adapter.DeviceDiscovered -= BluetoothDeviceDiscovered;
            _bluetoothLE.StateChanged -= BluetoothStateChanged;
            base.OnDisappearing();
        }

        private void UpdateGui()
        {
            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                ColumnSpacing = 10,
                RowSpacing = 5,
                Padding = new Thickness(10, 10, 10, 10),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                }
            };

            grid.AddHeader("Selected RFID reader");
            grid.AddInfo("ID", _id);
            grid.AddInfo("Name", _name);
            grid.AddInfo("Status", _isPresent ? "Present" : "Not present", _isPresent ? Color.Green : Color.Red);
            grid.AddSpacer(7);

            grid.AddInfo("Bluetooth", _bluetoothState.ToString(), _bluetoothState == BluetoothState.On ? Color.Green : Color.Red);

            this.Content = new ScrollView { Content = grid };
        }

        async private void BluetoothDeviceDiscovered(object sender, DeviceEventArgs e)
        {
            // Device ids are compared as Guid strings. A Guid string is never empty, so nothing
            // matches when no reader has been chosen.
            if (e.Device.Id.ToString() == _id)
            {
                // Some devices report no name, so "n/a" is shown in that case.
                _name = e.Device.Name ?? "n/a";
                _isPresent = true;
                await _adapter.StopScanningForDevicesAsync();
            }
        }

        private void BluetoothStateChanged(object sender, BluetoothStateChangedArgs e)
        {
            _bluetoothState = e.NewState;
            UpdateGui();
        }

        protected override void OnPopped()
        {
            _cancellationTokenSource?.Cancel();
        }
    }
}
