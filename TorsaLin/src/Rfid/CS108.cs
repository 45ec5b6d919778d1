/*
 * Connects a Bluetooth LE RFID reader that the user picks and turns its trigger presses into
 * tag-ranging runs. The base class posts OnInitialize to the main thread. OnInitialize checks
 * Android location permission and Bluetooth state, scans for five seconds, shows a picker and
 * connects. After that, the handlers hooked in the constructor take over: the reader's RF power-up
 * runs InitializeReader and sets _ready, and from then on key down starts ranging and key up stops
 * it. Each ranged tag is raised through SendTagReported. _cancellationTokenSource is shared by the
 * scan and the connect, and OnClose cancels it.
 */
using Acr.UserDialogs;
using CSLibrary;
using CSLibrary.Constants;
using CSLibrary.Events;
using CSLibrary.Notification;
using CSLibrary.Structures;
using Plugin.BLE;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace TorsaLin.Rfid
{
    class CS108 : RfidReader
    {
        /// <summary>
        /// Absolute power value computed in OnInitialize from RFPowerPercent, but applied only
        /// later, when InitializeReader runs on RF power-up.
        /// </summary>
        private uint _powerLevel;

        private HighLevelInterface _reader = new HighLevelInterface();
        /// <summary>
        /// Shared by the scan and the connect in OnInitialize and cancelled in OnClose; it is
        /// created once and never replaced.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
        private readonly IAdapter _adapter = CrossBluetoothLE.Current.Adapter;
        /// <summary>
        /// Readers found during the scan, one entry per device Id, filled by
        /// BluetoothDeviceDiscovered.
        /// </summary>
        private IList<IDevice> _devices = new List<IDevice>();

        public CS108() : base()
        {
            // OnClose removes each of these five subscriptions again.
            _reader.notification.OnKeyEvent += Notification_OnKeyEvent;
            _reader.notification.OnVoltageEvent += Notification_OnVoltageEvent;
            _reader.rfid.OnStateChanged += Rfid_OnStateChanged;
            _reader.rfid.OnAsyncCallback += Rfid_OnAsyncCallback;
            _reader.OnReaderStateChanged += Reader_OnReaderStateChanged;
        }

        private void Rfid_OnAsyncCallback(object sender, OnAsyncCallbackEventArgs e)
        {
            // Only TAG_RANGING results are forwarded; every other callback type is dropped.
            switch(e.type)
            {
                case Constants.CallbackType.TAG_RANGING:
                    // The EPC is passed on in string form together with the RSSI, and
                    // SendTagReported posts the event to the main thread.
                    SendTagReported(this, new TagReportedEventArgs(e.info.epc.ToString(), e.info.rssi));
                    break;

                default:
                    break;
            }
        }

        private async void Reader_OnReaderStateChanged(object sender, OnReaderStateChangedEventArgs e)
        {
            switch (e.type)
            {
                case Constants.ReaderCallbackType.DEVICE_CONNECTED:
                    // The loading dialog opened after this one-second pause is closed by
                    // Rfid_OnStateChanged when the radio reports RF_POWER_UP.
                    await Task.Delay(1000);
                    UserDialogs.Instance.ShowLoading("Initializing RFID reader");
                    break;
                case Constants.ReaderCallbackType.DEVICE_DISCONNECTED:
                    Toast.Error("RFID reader disconnected", ToastPosition.Top);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Becomes true only after InitializeReader has run, so Notification_OnKeyEvent ignores any
        /// trigger press before that.
        /// </summary>
        private bool _ready = false;
        private void Rfid_OnStateChanged(object sender, OnStateChangedEventArgs e)
        {
            switch (e.state)
            {
                case Constants.RFState.RF_POWER_UP:
                    // Reader settings are pushed at power-up, before _ready lets the trigger work
                    // and before the initialization dialog is hidden.
                    InitializeReader();
                    _ready = true;
                    UserDialogs.Instance.HideLoading();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Nineteen ascending breakpoints split 0–100 into 18 equal steps of 100/18 ≈ 5.556.
        /// voltageSlope holds the percent-per-volt rate for each of the 18 intervals, which
        /// Voltage2Percent uses to interpolate linearly.
        /// </summary>
        static readonly double[] voltageTable = { 3.4, 3.457, 3.468, 3.489, 3.494, 3.515, 3.541, 3.566, 3.578, 3.61, 3.615, 3.668, 3.7, 3.731, 3.753, 3.79, 3.842, 3.879, 4.00 };
        static readonly double[] voltageSlope = new double[voltageTable.Length - 1];
        static readonly double voltagestep = 100.0 / (voltageTable.Length - 1);
        /// <summary>
        /// Runs once, before the type is first used. The table must stay strictly increasing, or a
        /// slope divides by zero or comes out negative.
        /// </summary>
        static CS108()
        {
            for (int i = 0; i < voltageTable.Length - 1; i++)
            {
                voltageSlope[i] = voltagestep / (voltageTable[i + 1] - voltageTable[i]);
            }
        }

        private void Notification_OnVoltageEvent(object sender, VoltageEventArgs e)
        {
            double voltage = e.Voltage;
        }

        private void Notification_OnKeyEvent(object sender, HotKeyEventArgs e)
        {
            if (!_ready)
                return;

            // Key down starts ranging and key up stops it, so tags are reported only while the
            // trigger is held. The toasts go through BeginInvokeOnMainThread because UI calls must
            // run on the main thread.
            if (e.KeyDown)
            {
                _reader.rfid.StartOperation(Constants.Operation.TAG_RANGING);
                Device.BeginInvokeOnMainThread(() => {
                    Toast.Success("RFID reader start");
                });
            }
            else
            {
                Device.BeginInvokeOnMainThread(() => {
                    Toast.Success("RFID reader finish");
                });
                _reader.rfid.StopOperation();
            }
        }


        /// <summary>
        /// Being async void, it returns to the base class at its first await. Each failed check
        /// ends it with an alert and no connection.
        /// </summary>
        protected async override void OnInitialize()
        {
            // Example: RFPowerPercent 50 with a maximum level of 300 gives ceil(0.5 × 300) = 150.
            _powerLevel = (uint)Math.Ceiling(RFPowerPercent / 100.0 * _reader.rfid.GetActiveMaxPowerLevel());

            if (Device.RuntimePlatform == Device.Android)
            {
                // Android requires location permission to discover BLE devices.
                var status = Plugin.Permissions.Abstractions.PermissionStatus.Unknown;

                try
                {
                    // If the permission plugin throws, status stays Unknown, and the check below
                    // treats that as refused.
                    status = await Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Location);

                    if (status != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                    {
                        var results = await Plugin.Permissions.CrossPermissions.Current.RequestPermissionsAsync(Plugin.Permissions.Abstractions.Permission.Location);

                        //Best practice to always check that the key exists
                        if (results.ContainsKey(Plugin.Permissions.Abstractions.Permission.Location))
                            status = results[Plugin.Permissions.Abstractions.Permission.Location];
                    }
                }
                catch (Exception) { }

                if (status != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                {
                    UserDialogs.Instance.Alert("Needs location permission", "Bluetooth", "Ok");
                    return;
                }
            }

            // Right after start-up the state can still be Unknown. This waits up to 2.5 seconds,
            // ending early on the first StateChanged event, before IsOn is read.
            if (CrossBluetoothLE.Current.State == BluetoothState.Unknown)
            {
                var tokenSource = new CancellationTokenSource();
                void onStateChanged(object s, BluetoothStateChangedArgs e)
                {
                    tokenSource.Cancel();
                }
                CrossBluetoothLE.Current.StateChanged += onStateChanged;
                try
                {
                    // Cancellation by onStateChanged surfaces as TaskCanceledException, which is
                    // the normal early exit here.
                    await Task.Delay(2500, tokenSource.Token);
                }
                catch (TaskCanceledException)
                {
                    // Do nothing
                }
                finally
                {
                    // The local handler is removed whether the wait timed out or was cut short.
                    CrossBluetoothLE.Current.StateChanged -= onStateChanged;
                }
            }
            if (!CrossBluetoothLE.Current.IsOn)
            {
                UserDialogs.Instance.Alert("Bluetooth is OFF, turn on to use RFID reader", "Bluetooth", "Ok");
                return;
            }

            using (var dlg = UserDialogs.Instance.Loading("Discovering RFID readers"))
            {
                dlg.Show();
                // The handler is attached only for the duration of the scan; with ScanTimeout
                // 5000, the awaited scan ends after five seconds.
                _adapter.DeviceDiscovered += BluetoothDeviceDiscovered;
                _adapter.ScanTimeout = 5000;

                await _adapter.StartScanningForDevicesAsync(cancellationToken: _cancellationTokenSource.Token);
                _adapter.DeviceDiscovered -= BluetoothDeviceDiscovered;
            }

            if (_devices.Count == 0)
            {
                await UserDialogs.Instance.AlertAsync("No readers found", "RFID reader");
                return;
            }

            // The action sheet works through callbacks; the TaskCompletionSource turns the user's
            // choice into an awaitable result, null for Cancel. TrySetResult keeps the first
            // choice if more than one option fires.
            TaskCompletionSource<Guid?> tcs = new TaskCompletionSource<Guid?>();
            var config = new ActionSheetConfig
            {
                Title = "Choose RFID reader",
                Cancel = new ActionSheetOption("Cancel", () => tcs.TrySetResult(null)),
            };
            foreach (var device in _devices.OrderBy(x => x.Name))
            {
                // Each entry shows the name plus the Guid text from index 24, which is the last 12
                // hex digits of its standard 36-character form, so readers with the same name can
                // be told apart.
                config.Add($"{device.Name} ({device.Id.ToString().Substring(24)})", () => tcs.TrySetResult(device.Id), null);
            }

            Guid? guid = null;
            using (var dialog = UserDialogs.Instance.ActionSheet(config))
            {
                guid = await tcs.Task;
            }

            if (guid.HasValue)
            {
                // The token passed to ConnectToKnownDeviceAsync is cancelled ten seconds from
                // here.
                _cancellationTokenSource.CancelAfter(TimeSpan.FromSeconds(10));
                try
                {
                    using (var dlg = UserDialogs.Instance.Loading("Connecting to RFID reader"))
                    {
                        dlg.Show();
                        var dev = await _adapter.ConnectToKnownDeviceAsync(guid.Value, cancellationToken: _cancellationTokenSource.Token);
                        // The adapter-level connection is handed to the reader library, whose
                        // state events then drive Reader_OnReaderStateChanged and
                        // Rfid_OnStateChanged.
                        await _reader.ConnectAsync(_adapter, dev);
                    }
                }
                catch (Exception x)
                {
                    // Any failure, including the ten-second cancellation, is shown as an alert and
                    // leaves the reader unconnected.
                    UserDialogs.Instance.Alert(x.Message, "RFID reader error", "Ok");
                }
            }
        }

        private void BluetoothDeviceDiscovered(object sender, DeviceEventArgs e)
        {
            // Only devices with an advertisement record of exactly the two bytes 0x98, 0x00 are
            // kept; all others seen in the scan are ignored.
            if (e.Device.AdvertisementRecords.Any(x => x.Data.Length == 2 && x.Data[0] == 0x98 && x.Data[1] == 0x00))
            {
                // The Id check keeps one entry per device even if the device is reported more than
                // once.
                if (!_devices.Any(x => x.Id == e.Device.Id))
                    _devices.Add(e.Device);
            }
        }

        protected override void OnClose()
        {
            try
            {
                // Cancels the token a scan or connect in OnInitialize may still be awaiting. Any
                // exception during teardown is swallowed, so Close does not throw.
                _cancellationTokenSource?.Cancel();
                _reader.notification.OnKeyEvent -= Notification_OnKeyEvent;
                _reader.notification.OnVoltageEvent -= Notification_OnVoltageEvent;
                _reader.rfid.OnStateChanged -= Rfid_OnStateChanged;
                _reader.rfid.OnAsyncCallback -= Rfid_OnAsyncCallback;
                _reader.DisconnectAsync();
                _reader.OnReaderStateChanged -= Reader_OnReaderStateChanged;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Called from the RF_POWER_UP handler; every setting is applied before
        /// StartOperation(INIT) at the end.
        /// </summary>
        private void InitializeReader()
        {
            _reader.rfid.SetFixedChannel(RegionCode.NO_CHANGE, 2);

            // Tag Ranging option
            _reader.rfid.Options.TagRanging.flags = SelectFlags.NONE;

            // Non-Stop Inventory
            _reader.rfid.SetInventoryDuration(0x0, 0x0);


            #region inventory config
            // RF Power
            _reader.rfid.SetPowerLevel(_powerLevel);

            // Dynamic Q Algorithm
            DynamicQParms dynamicQParms = new DynamicQParms();
            // The dynamic Q range 0 to 15 is configured, but SetCurrentSingulationAlgorithm below
            // selects FIXEDQ. So the fixed qValue of 6 governs ranging, which means 2^6 = 64 slots
            // per round.
            dynamicQParms.minQValue = 0;
            dynamicQParms.startQValue = 6;
            dynamicQParms.maxQValue = 15;

            dynamicQParms.toggleTarget = 0;
            dynamicQParms.thresholdMultiplier = 0;
            dynamicQParms.retryCount = 0;

            _reader.rfid.SetDynamicQParms(dynamicQParms);

            /////// Fixed Q Algorithm.
            FixedQParms fixParms = new FixedQParms();
            fixParms.qValue = 6;            // when using Fix Q Algorithm
            fixParms.retryCount = 0;
            fixParms.toggleTarget = 0;
            fixParms.repeatUntilNoTags = 0;
            _reader.rfid.SetFixedQParms(fixParms);

            //// Regular Mode
            _reader.rfid.SetOperationMode(RadioOperationMode.CONTINUOUS);

            // without target = A
            TagGroup tagGroup = new TagGroup(Selected.ALL, Session.S1, SessionTarget.A);

            // Selects all tags, in session S1 with target A.
            _reader.rfid.SetTagGroup(tagGroup);

            //// Symmetric Singulation Algorithm
            _reader.rfid.SetCurrentSingulationAlgorithm(SingulationAlgorithm.FIXEDQ);

            //// Link Profile 3
            _reader.rfid.SetCurrentLinkProfile(3);

            //// before start ranging, set tag ranging option
            _reader.rfid.Options.TagRanging.multibanks = 0;
            _reader.rfid.Options.TagRanging.compactmode = true;
            #endregion

            _reader.rfid.StartOperation(Constants.Operation.INIT);
        }

        /// <summary>
        /// Piecewise-linear lookup: scanning down from the top finds the first breakpoint the
        /// voltage exceeds, then returns step × index plus the offset above that breakpoint times
        /// its slope. Example: 3.46 first exceeds index 1 (3.457), giving 5.556 + 0.003 × (5.556 /
        /// 0.011) ≈ 7.07. Anything above 4.00 returns 100, and 3.4 or less returns 0.
        /// </summary>
        private double Voltage2Percent(double voltage)
        {
            if (voltage > voltageTable[0])
            {
                for (int i = voltageTable.Length - 1; i >= 0; i--)
                {
                    if (voltage > voltageTable[i])
                    {
                        if (i == voltageTable.Length - 1)
                            return 100.0;
                        else
                            return voltagestep * i + (voltage - voltageTable[i]) * voltageSlope[i];
                    }
                }
            }
            return 0.0;
        }
    }
}
