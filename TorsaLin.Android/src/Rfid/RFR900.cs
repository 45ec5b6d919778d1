/*
 * Drives the RFR900 sled through a message-based reader API and turns its inventory results into
 * TagReported events. The constructor gets the reader with a Handler whose messages all go to
 * HandleMessage. OnInitialize opens the reader and requests a wakeup; the wakeup reply in
 * HandleMessage then connects, sets the region (waiting on tcs until the region-change message
 * arrives) and applies the radio settings. Trigger press and release messages start and stop
 * inventory and flip _scanning, which decides whether inventory messages are reported. The
 * assembly attribute registers the class with the Forms DependencyService.
 */
using Acr.UserDialogs;
using Android.OS;
using Android.Widget;
using Cydevik.Sled;
using TorsaLin.Rfid;
using Plugin.CurrentActivity;
using System;
using System.Threading.Tasks;

[assembly: Xamarin.Forms.Dependency(typeof(TorsaLin.Android.Rfid.RFR900))]

namespace TorsaLin.Android.Rfid
{
    internal class RFR900 : RfidReader, IRFR900
    {       
        /// <summary>
        /// Adapter that forwards every message the reader posts to the owning instance's
        /// HandleMessage.
        /// </summary>
        class MessageHandler : global::Android.OS.Handler
        {
            private readonly RFR900 _rfr900;

            public MessageHandler(RFR900 rfr900)
            {
                _rfr900 = rfr900;
            }

            public override void HandleMessage(Message msg)
            {
                _rfr900.HandleMessage(msg);
            }
        }

        readonly Reader _reader;
        /// <summary>
        /// Set on trigger press and cleared on release; inventory results that arrive while it is
        /// false are dropped.
        /// </summary>
        bool _scanning;

        /// <summary>
        /// Created anew for each region change and completed by RF_REGION_LIST.
        /// </summary>
        TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();

        public RFR900()
        {
            // The Handler is passed in here, before any other reader call, so replies to later
            // calls have somewhere to go.
            _reader = Reader.GetReader(CrossCurrentActivity.Current.Activity, new MessageHandler(this));
        }

        protected override async void OnInitialize()
        {
            // With no reader the user is told so, and nothing else runs.
            if (_reader == null) {
                await UserDialogs.Instance.AlertAsync("No readers found", "RFID reader");
                return;
            }

            _reader.SD_Open();

            _reader.SD_GetConnectState();

            // A connect state of 1 ends setup here, with no wakeup and no loading dialog.
            if (_reader.SD_GetConnectState() == 1) {
                return;
            }
           
            // The loading dialog stays up until the wakeup reply arrives; HideLoading runs there
            // on both success and failure.
            UserDialogs.Instance.ShowLoading("Connecting to RFID reader");

            _reader.SD_Wakeup();

        }

        protected override void OnClose()
        {
            _reader?.SD_Disconnect();
        }

        /// <summary>
        /// Declared async void so it can await the region change, while the Handler callback
        /// returns at the first await.
        /// </summary>
        private async void HandleMessage(Message msg)
        {
            MessageTypes what = (MessageTypes)msg.What;
            switch (what) {
                case MessageTypes.RFMessage:
                    RFMessage rfmsg = (RFMessage)(msg.Arg1);
                    switch (rfmsg) {
                        case RFMessage.Inventory:
                            // Only messages with Arg2 of 0 that arrive during a scan are parsed.
                            if (msg.Arg2 == 0 && _scanning) {
                                Java.Lang.String payload = (msg.Obj as Java.Lang.String);
                                // The EPC is the text before the first ';' and the RSSI is the
                                // text after the ':' that follows it. Example: "E200AB;rssi:-52.5"
                                // gives epc "E200AB" and rssi -52.5. If the number cannot be
                                // parsed, rssi stays 0.
                                if (payload != null && payload.Contains(";")) {
                                    int pos = payload.IndexOf(";");
                                    string rssiText = payload.Substring(pos, payload.Length());
                                    int pos2 = rssiText.IndexOf(":") + 1;
                                    rssiText = rssiText.Substring(pos2, rssiText.Length - pos2);
                                    string epc = payload.Substring(0, pos);
                                    float rssi;
                                    float.TryParse(rssiText, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out rssi);
                                    SendTagReported(this, new TagReportedEventArgs(epc, rssi));
                                }
                            }
                            break;

                        case RFMessage.RegionChangeEnd:
                            // Completes the wait that the wakeup branch started before
                            // RF_SetRegion.
                            tcs.TrySetResult(true);
                            break;
                        default:
                            break;
                    }

                    break;

                case MessageTypes.SDMessage:
                    SDMessage SDmsg = (SDMessage)(msg.Arg1);
                    switch (SDmsg) {

                        case SDMessage.SledWakeup:
                            if (msg.Arg2 == 0) {
                                // always connect after wake since connect is returning no.  Who knows what state the reader is in?
                                var connectResult = _reader.SD_Connect();

                                // Both 0 and -10 from SD_Connect are treated as a usable
                                // connection.
                                if (connectResult == 0 || connectResult == -10) {
                                    if (_reader.RF_GetRegion() != 1) {
                                        // A fresh source is made for each region change, because a
                                        // completed one cannot signal a new change.
                                        tcs = new TaskCompletionSource<bool>();
                                        _reader.RF_SetRegion(1);
                                        // The radio settings below are applied only after the
                                        // region-change message completes this task.
                                        await tcs.Task;
                                    }

                                    _reader.RF_SetToggle(0);
                                    _reader.RF_SetInventorySessionTarget(0);
                                    _reader.RF_SetRssiTrackingState(1);
                                    _reader.RF_SetDutyCycle(100);
                                    _reader.RF_SetAccessTimeout(3000);

                                    // Get the algorithm going (duh, because I forget).
                                    double newPwrPct = 25.0;                // reasonable maximum
                                    // Maps RFPowerPercent 0..100 onto power 5..30. Example: 50
                                    // gives 25 * 50 / 100 + 5 = 17.5, which Math.Round rounds to
                                    // even as 18; 100 gives 30 and 0 gives 5.
                                    newPwrPct *= RFPowerPercent;          // newPwrPct in percent
                                    newPwrPct /= 100.0;                     // scale to [0..0.25], maintain as a percentage
                                    newPwrPct += 5.0;                       // [5.00 ... 30.00] [5..30]
                                    newPwrPct = Math.Round(newPwrPct);
                                    int powerSetting = (int)newPwrPct;
                                    _reader.RF_SetRadioPowerState(powerSetting);

                                    _reader.RF_SetSingulationControl(4, 0, 15);
                                    _reader.RF_SetRFMode(0);
                                    _reader.RF_SetDwelltime(200);
                                }
                            }
                            else {
                                // A nonzero Arg2 on wakeup is shown as a failure toast, and no
                                // connect is tried.
                                global::Android.Widget.Toast.MakeText(CrossCurrentActivity.Current.Activity, "Wakeup failed!", ToastLength.Long).Show();
                            }

                            // Closes the loading dialog opened in OnInitialize, whatever the
                            // wakeup outcome.
                            UserDialogs.Instance.HideLoading();

                            break;

                        case SDMessage.TriggerReleased:
                            // Release stops inventory and clears _scanning, so results that arrive
                            // late are not reported.
                            _reader.RF_StopInventory();
                            _scanning = false;
                            global::Android.Widget.Toast.MakeText(CrossCurrentActivity.Current.Activity, "Scan: Off", ToastLength.Short).Show();
                            break;

                        case SDMessage.TriggerPressed:
                            // _scanning is set whatever RF_PerformInventory returns.
                            _reader.RF_PerformInventory(true, false, true);
                            _scanning = true;
                            global::Android.Widget.Toast.MakeText(CrossCurrentActivity.Current.Activity, "Scan: On", ToastLength.Short).Show();
                            break;

                        default:
                            break;
                    }
                    break;

                default:
                    break;
            }
        }
    }
}
