/*
 * Implements the sled interface for the RFR900 reader, with asynchronous connect and with
 * inventory and locate (Geiger) scans, and raises all its events on the main thread. Connecting
 * opens the reader, requests a wakeup and awaits _wakeupComplete. HandleMessage completes that
 * task once the wakeup reply has led to a connect and, if needed, a region change awaited through
 * _setRegionComplete; a 20-second timeout completes it with false instead. IsBusy blocks
 * overlapping connects and scans: it stays true for the whole connect and for as long as a scan
 * runs, and the Stop calls clear it. Trigger presses are only forwarded as ButtonClick events, so
 * starting and stopping scans is left to the subscriber.
 */
using Android.OS;
using Cydevik.Sled;
using TorsaLin.RfidSled;
using Plugin.CurrentActivity;
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(TorsaLin.Android.Rfid.RfidSledRFR900))]

namespace TorsaLin.Android.Rfid
{
    internal partial class RfidSledRFR900 : IRfidSledRFR900
    {
        #region Consts

        /// <summary>
        /// Forwards every message the reader posts to HandleMessage on the owning instance.
        /// </summary>
        class MessageHandler : global::Android.OS.Handler
        {
            private readonly RfidSledRFR900 _rfr900;

            public MessageHandler(RfidSledRFR900 rfr900)
            {
                _rfr900 = rfr900;
            }

            public override void HandleMessage(Message msg)
            {
                _rfr900.HandleMessage(msg);
            }
        }

        #endregion

        private readonly Reader _reader;
        /// <summary>
        /// Makes Initialize connect only once; later connects go through Connect.
        /// </summary>
        private bool _initialized;
        /// <summary>
        /// Decides whether inventory results are reported; it is set only when RF_PerformInventory
        /// returns 0.
        /// </summary>
        private bool _scanning;
        /// <summary>
        /// Decides whether locate results are reported; it is set only when the locate scan starts
        /// with result 0.
        /// </summary>
        private bool _locating;
        /// <summary>
        /// Replaced on every connect attempt. It completes with true after connect and region
        /// setup, with false on timeout, or with a fault when wakeup or connect fails.
        /// </summary>
        private TaskCompletionSource<bool> _wakeupComplete;
        /// <summary>
        /// Created only when the region must change; the RegionChangeEnd message completes it.
        /// </summary>
        private TaskCompletionSource<bool> _setRegionComplete;

        /// <summary>
        /// True while connecting and while a scan runs; the Start calls refuse to run while it is
        /// set.
        /// </summary>
        public bool IsBusy { get; private set; }

        /// <summary>
        /// Set after a successful connect and cleared on an unexpected disconnect; trigger events
        /// are forwarded only while it is true.
        /// </summary>
        public bool IsConnected { get; private set; }

        /// <summary>
        /// 10 seconds should be enough on an unloaded system, but
        /// a battery swap can take some time on a loaded system
        /// </summary>
        const int WakeupTimeoutSeconds = 20;

        public event EventHandler<ButtonClickEventArgs> ButtonClick;

        public event EventHandler<StatusChangedEventArgs> StatusChanged;

        public event EventHandler<BatteryStatusEventArgs> BatteryStatus;

        public event EventHandler<TagRangingEventArgs> TagRanging;

        public RfidSledRFR900()
        {
            _reader = Reader.GetReader(CrossCurrentActivity.Current.Activity, new MessageHandler(this));
        }

        void IRfidSled.Initialize()
        {
            if (!_initialized)
            {
                _initialized = true;
                // Queued onto the main thread, so the connect work starts there.
                Device.BeginInvokeOnMainThread(InternalConnect);
            }
        }

        void IRfidSled.Connect()
        {
            Device.BeginInvokeOnMainThread(InternalConnect);
        }

        private async void InternalConnect()
        {
            // A connect requested while another is in progress, or while a scan holds IsBusy, is
            // dropped silently.
            if (IsBusy) {
                return;
            }

            try {
                IsBusy = true;
                if (_reader == null) {
                    OnStatusChanged(RfidSledStatus.Error, "Disconnected", "No readers found");
                    return;
                }

                OnStatusChanged(RfidSledStatus.Connecting, "Connecting", "Connecting to reader");

                // A false result from SD_Open reports that no reader was found and ends the
                // attempt; finally still clears IsBusy.
                if (!_reader.SD_Open()) {
                    OnStatusChanged(RfidSledStatus.Error, "Disconnected", "No readers found");
                    return;
                }

                // Created before SD_Wakeup so that the wakeup reply always finds a task to
                // complete.
                _wakeupComplete = new TaskCompletionSource<bool>();

                OnStatusChanged(RfidSledStatus.Connecting, "Connecting", "Connecting to reader (wakeup)");

                _reader.SD_Wakeup();

                // If no reply completes the task within WakeupTimeoutSeconds, the registration
                // completes it with false; TrySetResult makes whichever of the two comes later do
                // nothing.
                using (CancellationTokenSource cts = new CancellationTokenSource(TimeSpan.FromSeconds(WakeupTimeoutSeconds))) {
                    using (CancellationTokenRegistration reg = cts.Token.Register(() => {
                        _wakeupComplete.TrySetResult(false);
                    })) {
                        // A fault set by HandleMessage (wakeup or connect failed) is rethrown by
                        // this await and reported through the catch with its message.
                        if (await _wakeupComplete.Task) {
                            IsConnected = true;
                            OnStatusChanged(RfidSledStatus.Connected, "Connected", "Ready");
                        }
                        else {
                            OnStatusChanged(RfidSledStatus.Error, "Disconnected", "");
                        }
                    }
                }
            } catch (Exception ex) {
                OnStatusChanged(RfidSledStatus.Error, "Disconnected", ex.Message);
            }
            finally {
                IsBusy = false;
            }
        }

        void IRfidSled.Close()
        {
            _reader?.SD_Disconnect();
            _reader?.SD_Close();
        }

        /// <summary>
        /// Returns false with a toast when busy. Otherwise it configures the radio and starts
        /// inventory, and IsBusy stays true only if the scan started.
        /// </summary>
        bool IRfidSled.StartInventory(InventoryConfig config)
        {
            if (IsBusy) {
                Acr.UserDialogs.UserDialogs.Instance.Toast("Configuring Reader, Please Wait", TimeSpan.FromSeconds(1));
                return false;
            }

            IsBusy = true;

            OnStatusChanged(RfidSledStatus.Connecting, "Inventory", "Scanning …");

            ConfigureInventory(config);

            // Cleared first so that _scanning reflects only the result of this start.
            _scanning = false;

            int result = _reader.RF_PerformInventory(true, false, true);

            // A nonzero result leaves the reader connected but idle, with a specific detail for -6
            // and -12 and a generic one otherwise.
            if (result == 0) {
                _scanning = true;
            }
            else if (result == -6) {
                OnStatusChanged(RfidSledStatus.Connected, "Connected", "Please check RFR900 MODE");
            }
            else if (result == -12) {
                OnStatusChanged(RfidSledStatus.Connected, "Connected", "Low battery");
            }
            else {
                OnStatusChanged(RfidSledStatus.Connected, "Connected", "Start inventory failed");
            }

            // Drops the busy flag when the start failed, so the caller can try again.
            IsBusy = _scanning;

            return _scanning;
        }

        bool IRfidSled.StopInventory()
        {
            // The status shows Ready and IsBusy is cleared even when RF_StopInventory returns
            // nonzero; only the return value shows the failure.
            bool result = _reader.RF_StopInventory() == 0;
            _scanning = false;

            OnStatusChanged(RfidSledStatus.Connected, "Connected", "Ready");

            IsBusy = false;

            return result;
        }

        bool IRfidSled.StartGeiger(GeigerConfig config)
        {
            // do a locate scan to make the geiger counter work
            if (IsBusy) {
                Acr.UserDialogs.UserDialogs.Instance.Toast("Configuring Reader, Please Wait", TimeSpan.FromSeconds(1));
                return false;
            }

            IsBusy = true;

            OnStatusChanged(RfidSledStatus.Connecting, "Geiger search", "Scanning …");

            ConfigureInventory(config);

            _locating = false;

            // Locates the single tag whose EPC is passed as hex; its signal strength then arrives
            // as Locate messages.
            int result = _reader.RF_PerformInventoryForLocating(config.Epc.ToHexString());

            if (result == 0) {
                _locating = true;
            }
            else if (result == -6) {
                OnStatusChanged(RfidSledStatus.Connected, "Connected", "Please check RFR900 MODE");
            }
            else if (result == -12) {
                OnStatusChanged(RfidSledStatus.Connected, "Connected", "Low battery");
            }
            else {
                OnStatusChanged(RfidSledStatus.Connected, "Connected", "Start inventory failed");
            }

            IsBusy = _locating;

            return _locating;
        }

        bool IRfidSled.StopGeiger()
        {
            bool result = _reader.RF_StopInventory() == 0;
            _locating = false;

            OnStatusChanged(RfidSledStatus.Connected, "Connected", "Ready");

            IsBusy = false;

            return result;
        }

        /// <summary>
        /// Applies the config to the radio before each scan; both Start methods call it after
        /// setting IsBusy.
        /// </summary>
        private void ConfigureInventory(InventoryConfig config)
        {
            // Get the algorithm going (duh, because I forget).
            double newPwrPct = 25.0; // reasonable maximum
            // Maps RFPowerPercent 0..100 onto power 5..30. Example: 80 gives 25 * 80 / 100 + 5 =
            // 25.
            newPwrPct *= config.RFPowerPercent; // newPwrPct in percent
            newPwrPct
                /= 100; // scale to [0..0.25], maintain as a percentage
            newPwrPct += 5.0; // [5.00 ... 30.00] [5..30]
            newPwrPct = Math.Round(newPwrPct);
            _reader.RF_SetRadioPowerState((int)newPwrPct);

            _reader.SD_SetTriggerMode(0);
            _reader.RF_SetSelectionFlag(1);
            _reader.RF_SetToggle(0);
            _reader.RF_SetSession(1);
            _reader.RF_SetInventorySessionTarget(0);
            _reader.RF_SetRssiTrackingState(1);
            _reader.RF_SetDutyCycle(100);
            _reader.RF_SetAccessTimeout(3000);
            // The config's Q is the first singulation argument; the other two stay fixed at 0 and
            // 15.
            _reader.RF_SetSingulationControl((int)config.Q, 0, 15);
            _reader.RF_SetRFMode((int)config.LinkProfile);
            _reader.RF_SetDwelltime(200);
        }

        /// <summary>
        /// Declared async void so a wakeup can await the region change; the Handler callback
        /// returns at the first await.
        /// </summary>
        private async void HandleMessage(Message msg)
        {
            MessageTypes what = (MessageTypes)msg.What;

            switch (what) {
                case MessageTypes.RFMessage: {
                        var rfmsg = (RFMessage)(msg.Arg1);

                        switch (rfmsg) {
                            case RFMessage.Inventory:
                                // Uses the same EPC, then ';', then ':' and RSSI parsing as
                                // RFR900; an RSSI that cannot be parsed is reported as 0.
                                if (msg.Arg2 == 0 && _scanning) {
                                    float rssi;

                                    Java.Lang.String payload = (msg.Obj as Java.Lang.String);

                                    if (payload != null && payload.Contains(";")) {
                                        int pos = payload.IndexOf(";");
                                        string rssiText = payload.Substring(pos, payload.Length());
                                        int pos2 = rssiText.IndexOf(":") + 1;
                                        rssiText = rssiText.Substring(pos2, rssiText.Length - pos2);
                                        string epc = payload.Substring(0, pos);
                                        float.TryParse(rssiText, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out rssi);

                                        OnTagRanging(epc, rssi);
                                    }
                                }
                                break;

                            case RFMessage.Locate:
                                // Locate results carry an integer strength in Obj and no EPC, so
                                // an empty EPC is reported.
                                if (msg.Arg2 == 0 && _locating && msg.Obj is Java.Lang.Integer) {
                                    OnTagRanging("", (int)msg.Obj);
                                }
                                break;

                            case RFMessage.RegionChangeEnd:
                                _setRegionComplete?.TrySetResult(true);
                                break;

                            case RFMessage.Write:
                                // Completes a pending write with true when Arg2 is 0 and false
                                // otherwise; nothing happens if no write is waiting.
                                _writeComplete?.TrySetResult(msg.Arg2 == 0);
                                break;
                        }

                        break;
                    }

                case MessageTypes.SDMessage: {
                        switch ((SDMessage)(msg.Arg1)) {
                            case SDMessage.SledBatteryStateChanged:
                                // Arg2 is divided by 100 to give the level, so 8500 is reported as
                                // 85.0; the first argument is always -1.
                                BatteryStatus?.Invoke(this, new BatteryStatusEventArgs(-1, msg.Arg2 / 100.0));
                                break;

                            case SDMessage.SledUnknownDisconnected: {
                                    IsConnected = false;
                                    OnStatusChanged(RfidSledStatus.Error, "Disconnected", "Reader disconnected");
                                }
                                break;

                            case SDMessage.SledWakeup: {
                                    if (msg.Arg2 != 0) {
                                        // Faults the connect wait so that InternalConnect reports
                                        // "Wakeup failed" through its catch.
                                        _wakeupComplete?.TrySetException(new Exception("Wakeup failed"));
                                    }
                                    else if (msg.Arg2 == 0) {
                                        // always connect after wake since connect is returning no.  Who knows what state the reader is in?
                                        int connectResult = _reader.SD_Connect();

                                        // Both 0 and -10 from SD_Connect count as connected.
                                        if (connectResult == 0 || connectResult == -10) {
                                            if (_reader.RF_GetRegion() != 1) {
                                                _setRegionComplete = new TaskCompletionSource<bool>();
                                                // The region message is awaited only when
                                                // RF_SetRegion returns 0; otherwise setup goes on
                                                // without waiting.
                                                if (_reader.RF_SetRegion(1) == 0) {
                                                    await _setRegionComplete.Task;
                                                }
                                            }

                                            // The mode key and trigger mode are set before the
                                            // connect wait completes, so the sled is configured by
                                            // the time the status shows Connected.
                                            _reader.SD_SetModeKeyEnable(0);
                                            _reader.SD_SetTriggerMode(0);

                                            _wakeupComplete?.TrySetResult(true);
                                        }
                                        else {
                                            _wakeupComplete?.TrySetException(new Exception("Connect failed"));
                                        }
                                    }
                                }
                                break;

                            case SDMessage.TriggerPressed:
                            case SDMessage.TriggerReleased: {
                                    // Press and release share this branch; keyDown tells them
                                    // apart by the original Arg1.
                                    var keyDown = msg.Arg1 == (int)SDMessage.TriggerPressed;
                                    if (IsConnected) {
                                        // The handlers are copied before the call is queued, so
                                        // the null check and the invoke see the same list.
                                        EventHandler<ButtonClickEventArgs> handlers = ButtonClick;
                                        Device.BeginInvokeOnMainThread(() => {
                                            handlers?.Invoke(this, new ButtonClickEventArgs(keyDown));
                                        });
                                    }
                                }
                                break;
                        }

                        break;
                    }
            }
        }

        private void OnStatusChanged(RfidSledStatus status, string text, string detail)
        {
            // Every status change is raised on the main thread, with the handler list captured
            // when the change happens.
            EventHandler<StatusChangedEventArgs> handlers = StatusChanged;
            Device.BeginInvokeOnMainThread(() => handlers?.Invoke(this, new StatusChangedEventArgs(status, text, detail)));
        }

        private void OnTagRanging(string epc, float rssi)
        {
            // Tag and locate readings are raised on the main thread, just like status changes.
            EventHandler<TagRangingEventArgs> handlers = TagRanging;
            Device.BeginInvokeOnMainThread(() => handlers?.Invoke(this, new TagRangingEventArgs(epc, rssi)));
        }
    }
}
