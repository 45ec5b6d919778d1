/*
 * Drives a CS108 Bluetooth RFID sled through CSLibrary's HighLevelInterface behind IRfidSled. It
 * finds readers by their BLE advertisement, lets the user pick one in an action sheet, connects,
 * and waits for the radio's first IDLE state before reporting it ready. Inventory and Geiger
 * search configure the radio and start ranging, and tag callbacks are forwarded as TagRanging
 * events. Writing an EPC first ranges TIDs briefly to make sure exactly one tag is present, then
 * selects that tag by TID and retries the write from the access-completed callback. IsBusy keeps
 * these operations from overlapping, and all four public events are raised on the main thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using CSLibrary;
using Plugin.BLE;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using CSLibrary.Constants;
using CSLibrary.Structures;
using CSLibrary.Tools;
using Xamarin.Forms;

namespace TorsaLin.RfidSled
{
	class RfidSledCS108 : IRfidSled
	{
		/// <summary>
		/// The reader's handlers are attached in the constructor and detached by InternalClose, so
		/// a closed instance receives no further reader events.
		/// </summary>
		private readonly HighLevelInterface _reader = new HighLevelInterface();
		private readonly IAdapter _adapter;
		/// <summary>
		/// Bounds the discovery scan and the BLE connect. Close cancels it, and after a reader is
		/// chosen it is also cancelled automatically after 10 seconds.
		/// </summary>
		private CancellationTokenSource _cancellationTokenSource;
		private IList<IDevice> _devices = new List<IDevice>();
		private bool _initialized;
		/// <summary>
		/// Set to true by the first IDLE radio state after a connect, or to false by the 20 second
		/// timeout in InternalConnect, whichever happens first.
		/// </summary>
		private TaskCompletionSource<bool> _initializationComplete;
		/// <summary>
		/// Write state shared between WriteEpc and Rfid_OnAccessCompleted. _writeEpc holds the hex
		/// EPC that WriteEPC sends on each retry.
		/// </summary>
		private TaskCompletionSource<bool> _writeTcs;
		private string _writeEpc;
		private int _writeRetryCount;
		/// <summary>
		/// While true, TAG_RANGING callbacks collect TIDs into _writeFoundTid instead of being
		/// forwarded as TagRanging events.
		/// </summary>
		private bool _writeEpcRunning;
		private HashSet<string> _writeFoundTid = new HashSet<string>();

		public RfidSledCS108()
		{
			_adapter = CrossBluetoothLE.Current.Adapter;

			_reader.notification.OnKeyEvent += Notification_OnKeyEvent;
			_reader.notification.OnVoltageEvent += Notification_OnVoltageEvent;
			_reader.rfid.OnStateChanged += Rfid_OnStateChanged;
			_reader.rfid.OnAsyncCallback += Rfid_OnAsyncCallback;
			_reader.rfid.OnAccessCompleted += Rfid_OnAccessCompleted;
			_reader.OnReaderStateChanged += Reader_OnReaderStateChanged;
		}

		public bool IsBusy { get; private set; }
		public bool IsConnected { get; private set; }

		/// <summary>
		/// Only the first call connects. Later reconnects go through Connect, which is skipped
		/// while IsBusy is set.
		/// </summary>
		void IRfidSled.Initialize()
		{
			if (!_initialized)
			{
				_initialized = true;
				Device.BeginInvokeOnMainThread(InternalConnect);
			}
		}

		void IRfidSled.Connect()
		{
			if (!IsBusy)
			{
				Device.BeginInvokeOnMainThread(InternalConnect);
			}
		}

		/// <summary>
		/// Every exit path, including the early returns, passes through the finally block, which
		/// clears IsBusy. Failures are reported as an Error status rather than thrown, because an
		/// async void method has no caller to catch them.
		/// </summary>
		private async void InternalConnect()
		{
			try
			{
				IsBusy = true;
				_cancellationTokenSource = new CancellationTokenSource();

				OnStatusChanged(RfidSledStatus.Connecting, "Connecting", "Discovering RFID readers");

				// On Android the location permission is checked first and requested only if it is
				// not already granted. Scanning is refused unless the final status is Granted.
				if (Device.RuntimePlatform == Device.Android)
				{
					// Check discovery permission
					PermissionStatus status = PermissionStatus.Unknown;
					try
					{
						status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location);
						if (status != PermissionStatus.Granted)
						{
							// If the result has no Location entry, status keeps the checked value
							// and the connect is refused below.
							Dictionary<Permission, PermissionStatus> permissionResult = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Location);
							if (permissionResult.ContainsKey(Permission.Location)) status = permissionResult[Permission.Location];
						}
					}
					catch (Exception) { };

					if (status != PermissionStatus.Granted)
					{
						OnStatusChanged(RfidSledStatus.Error, "Disconnected", "Needs location permission");
						return;
					}
				}

				// Wait for Bluetooth on
				if (CrossBluetoothLE.Current.State == BluetoothState.Unknown)
				{
					var tokenSource = new CancellationTokenSource();
					EventHandler<BluetoothStateChangedArgs> handler = (s, e) => tokenSource.Cancel();

					CrossBluetoothLE.Current.StateChanged += handler;
					try
					{
						await Task.Delay(2500, tokenSource.Token);
					}
					catch (TaskCanceledException) { }
					finally
					{
						CrossBluetoothLE.Current.StateChanged -= handler;
					}
				}

				// The 750 ms pause happens before the Bluetooth-off error is reported.
				if (!CrossBluetoothLE.Current.IsOn)
				{
					await Task.Delay(750);
					OnStatusChanged(RfidSledStatus.Error, "Disconnected", "Bluetooth is off");
					return;
				}

				// Search for readers
				_devices.Clear();
				// The scan runs for at most 5000 ms or until the token is cancelled.
				// BluetoothDeviceDiscovered filters and de-duplicates what it finds into _devices.
				_adapter.DeviceDiscovered += BluetoothDeviceDiscovered;
				_adapter.ScanTimeout = 5000;
				await _adapter.StartScanningForDevicesAsync(cancellationToken: _cancellationTokenSource.Token);
				_adapter.DeviceDiscovered -= BluetoothDeviceDiscovered;

				if (_devices.Count == 0)
				{
					OnStatusChanged(RfidSledStatus.Error, "Disconnected", "No readers found");
					return;
				}

				// Select reader
				var tcs = new TaskCompletionSource<Guid?>();

				var asc = new ActionSheetConfig()
				{
					Title = "Choose RFID reader",
					Cancel = new ActionSheetOption("Cancel", () =>
					{
						tcs.TrySetResult(null);

					}, null),
				};

				foreach (IDevice device in _devices.OrderBy(x => x.Name))
				{
					// Substring(24) of the Guid's default 36-character string is its last group of
					// 12 hex digits. For example, "…-aabbccddeeff" is shown as "aabbccddeeff",
					// which tells apart readers with the same name.
					asc.Add(device.Name + " (" + device.Id.ToString().Substring(24) + ")", () =>
					{
						// A foreach loop variable is scoped to one iteration in C# 5 and later, so
						// each option captures its own device's Id.
						tcs.TrySetResult(device.Id);
					}, null);
				}

				Guid? selectedId = null;
				using (var dialog = UserDialogs.Instance.ActionSheet(asc))
				{
					selectedId = await tcs.Task;
				}

				// Connect
				if (selectedId.HasValue)
				{
					// Created before connecting so that the IDLE state reported by this connection
					// completes this connection's task.
					_initializationComplete = new TaskCompletionSource<bool>();

					_cancellationTokenSource.CancelAfter(TimeSpan.FromSeconds(10));

					try
					{
						OnStatusChanged(RfidSledStatus.Connecting, "Connecting", "Connecting to RFID rader");

						IDevice device = await _adapter.ConnectToKnownDeviceAsync(selectedId.Value, cancellationToken: _cancellationTokenSource.Token);
						await _reader.ConnectAsync(_adapter, device);

						// If no IDLE state arrives within 20 seconds, the registration completes
						// the task with false and the connect is reported as failed.
						using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(20)))
						using (var reg = cts.Token.Register(() => _initializationComplete.TrySetResult(false)))
						{
							bool isConnected = await _initializationComplete.Task;

							if (isConnected) OnStatusChanged(RfidSledStatus.Connected, "Connected", "Ready");
							else OnStatusChanged(RfidSledStatus.Error, "Disconnected", "");

							// Set to true only here. Reader_OnReaderStateChanged sets it back to
							// false on a disconnect.
							IsConnected = isConnected;
						}
					}
					catch (Exception ex)
					{
						OnStatusChanged(RfidSledStatus.Error, "Disconnected", ex.Message);
					}
				}
				else
				{
					OnStatusChanged(RfidSledStatus.Error, "Disconnected", "");
				}
			}
			catch (Exception ex)
			{
				OnStatusChanged(RfidSledStatus.Error, "Disconnected", ex.Message);
			}
			finally
			{
				IsBusy = false;
			}
		}

		void IRfidSled.Close()
		{
			Device.BeginInvokeOnMainThread(InternalClose);
		}

		private async void InternalClose()
		{
			try
			{
				// Cancels any scan or connect still running in InternalConnect.
				_cancellationTokenSource?.Cancel();

				_reader.notification.OnKeyEvent -= Notification_OnKeyEvent;
				_reader.notification.OnVoltageEvent -= Notification_OnVoltageEvent;
				_reader.rfid.OnStateChanged -= Rfid_OnStateChanged;
				_reader.rfid.OnAsyncCallback -= Rfid_OnAsyncCallback;
				_reader.rfid.OnAccessCompleted -= Rfid_OnAccessCompleted;

				await _reader.DisconnectAsync();
			}
			catch (Exception) { }

			finally
			{
				// The reader-state handler is detached in finally, so it is removed even when
				// DisconnectAsync throws.
				_reader.OnReaderStateChanged -= Reader_OnReaderStateChanged;
				OnStatusChanged(RfidSledStatus.Error, "Disconnected", "");
			}
		}

		/// <summary>
		/// Refused while BLE traffic is pending or another operation holds IsBusy. StopInventory
		/// clears IsBusy again.
		/// </summary>
		bool IRfidSled.StartInventory(InventoryConfig config)
		{
			if (_reader.BLEBusy || IsBusy)
			{
				UserDialogs.Instance.Toast("Configuring Reader, Please Wait", TimeSpan.FromSeconds(1));

				return false;
			}

			IsBusy = true;

			OnStatusChanged(RfidSledStatus.Connecting, "Inventory", "Scanning …");

			ConfigureInventory(config);
			_reader.rfid.StartOperation(Operation.TAG_RANGING);
			return true;
		}

		/// <summary>
		/// Stops whatever operation is running and clears IsBusy without checking which operation
		/// started it.
		/// </summary>
		bool IRfidSled.StopInventory()
		{
			_reader.rfid.StopOperation();
			OnStatusChanged(RfidSledStatus.Connected, "Connected", "Ready");
			IsBusy = false;
			return true;
		}

		/// <summary>
		/// Sequence: range TIDs for 500 ms, require exactly one tag, select that tag by its TID,
		/// then write the EPC with retries. The finally block resets the state and reports Ready on
		/// every path, including the early returns.
		/// </summary>
		async Task<bool> IRfidSled.WriteEpc(WriteEpcConfig config)
		{
			if (_reader.BLEBusy || IsBusy)
			{
				UserDialogs.Instance.Toast("Configuring Reader, Please Wait", TimeSpan.FromSeconds(1));

				return false;
			}

			try
			{
				IsBusy = true;

				OnStatusChanged(RfidSledStatus.Connecting, "Write tag", "Scanning …");

				_writeFoundTid.Clear();
				_writeEpcRunning = true;
				// TagPopulation 1 tunes the ranging for a single tag. ConfigureInventory resets
				// multibanks and compactmode, so the TID settings below must come after this call.
				ConfigureInventory(new InventoryConfig
				{
					LinkProfile = LinkProfile.Profile1,
					RFPowerPercent = config.ScanRFPowerPercent,
					TagPopulation = 1
				});

				// Set up tag to return tid instead of epc
				_reader.rfid.Options.TagRanging.multibanks = 1;
				_reader.rfid.Options.TagRanging.bank1 = Constants.MemoryBank.TID;
				_reader.rfid.Options.TagRanging.offset1 = 0;
				_reader.rfid.Options.TagRanging.count1 = config.TidSize;
				_reader.rfid.Options.TagRanging.compactmode = false;

				_reader.rfid.StartOperation(Operation.TAG_RANGING);
				// Ranging runs for 500 ms. The 50 ms after stopping leaves time for late callbacks
				// to add their TIDs before the count is checked.
				await Task.Delay(500);
				_reader.rfid.StopOperation();
				await Task.Delay(50);

				if (_writeFoundTid.Count == 0)
				{

					Sound.Error();
					UserDialogs.Instance.Alert(L10N.GetText("Text.WriteNoTag"), L10N.GetText("Title.Write tag"));
					return false;
				}
				if (_writeFoundTid.Count > 1)
				{
					Sound.Error();
					UserDialogs.Instance.Alert(L10N.GetText("Text.WriteTooManyTags"), L10N.GetText("Title.Write tag"));
					return false;
				}

				OnStatusChanged(RfidSledStatus.Connecting, "Write tag", "Writing …");

				// The write power is a percentage of the active maximum, rounded up. For example,
				// 25% of 310 is 77.5, which becomes 78.
				_reader.rfid.SetPowerLevel((uint)Math.Ceiling(config.WriteRFPowerPercent / 100.0 * _reader.rfid.GetActiveMaxPowerLevel()));
				_reader.rfid.SetOperationMode(CSLibrary.Constants.RadioOperationMode.NONCONTINUOUS);
				_reader.rfid.Options.TagSelected.flags = CSLibrary.Constants.SelectMaskFlags.ENABLE_SELECTED_LBT;
				_reader.rfid.Options.TagSelected.bank = Constants.MemoryBank.TID;
				// The mask is the bytes of the single TID found, and its length is their bit
				// count. Only that tag should answer the write.
				_reader.rfid.Options.TagSelected.Mask = HexEncoding.ToBytes(_writeFoundTid.First());
				_reader.rfid.Options.TagSelected.MaskLength = (uint)HexEncoding.GetBitCount(_reader.rfid.Options.TagSelected.Mask);
				_reader.rfid.Options.TagSelected.MaskOffset = 0;
				_reader.rfid.StartOperation(Operation.TAGSELECT_SETTINGS);

				// The TaskCompletionSource, EPC and retry count must be set before WriteEPC,
				// because the completion callback reads them.
				_writeTcs = new TaskCompletionSource<bool>();
				_writeEpc = config.Epc.ToHexString();
				// The counter is decremented once per failed completion. Starting at 7, the write
				// is therefore attempted up to 7 times before it resolves to false.
				_writeRetryCount = 7;
				WriteEPC();

				// If neither a success nor retry exhaustion arrives within 10 seconds, the write
				// resolves to false.
				using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(10)))
				using (var reg = cts.Token.Register(() => _writeTcs.TrySetResult(false)))
				{
					bool success = await _writeTcs.Task;

					if (!success)
					{
						Sound.Error();
						UserDialogs.Instance.Alert(L10N.GetText("Text.WriteTagFailed"), L10N.GetText("Title.Write tag"));
					}

					return success;
				}
			}
			catch (Exception ex)
			{
				UserDialogs.Instance.Alert(ex.Message, "RFID reader error", "Ok");
			}
			finally
			{
				_writeEpcRunning = false;
				IsBusy = false;
				OnStatusChanged(RfidSledStatus.Connected, "Connected", "Ready");
			}
			// Reached only after the catch block, because every other path returns inside the try.
			return false;
		}

		/// <summary>
		/// Starts one EPC-bank write at word offset 0 with access password 0. The word count is
		/// derived from the hex string in _writeEpc.
		/// </summary>
		private void WriteEPC()
		{
			_reader.rfid.Options.TagWriteEPC.accessPassword = 0;
			_reader.rfid.Options.TagWriteEPC.offset = 0;
			_reader.rfid.Options.TagWriteEPC.count = HexEncoding.GetWordCount(_writeEpc);
			_reader.rfid.Options.TagWriteEPC.epc = new S_EPC(_writeEpc);
			_reader.rfid.StartOperation(Operation.TAGWRITE_EPC);
		}

		/// <summary>
		/// Like inventory, but it first selects tags whose EPC matches config.Epc and then runs
		/// RSSI ranging. TAG_RANGING_RSSI callbacks report signal strength for the matching tag.
		/// </summary>
		bool IRfidSled.StartGeiger(GeigerConfig config)
		{
			if (_reader.BLEBusy || IsBusy)
			{
				UserDialogs.Instance.Toast("Configuring Reader, Please Wait", TimeSpan.FromSeconds(1));

				return false;
			}

			IsBusy = true;

			OnStatusChanged(RfidSledStatus.Connecting, "Geiger search", "Scanning …");

			ConfigureInventory(config);
			_reader.rfid.Options.TagSelected.flags = CSLibrary.Constants.SelectMaskFlags.ENABLE_SELECTED_LBT;

			string hexEpc = config.Epc.ToHexString();
			_reader.rfid.Options.TagSelected.epcMask = new S_MASK(hexEpc);
			_reader.rfid.Options.TagSelected.epcMaskOffset = 0;
			_reader.rfid.Options.TagSelected.epcMaskLength = (uint)(hexEpc.Length * 4);
			_reader.rfid.Options.TagSelected.epcMaskLength = (uint)CSLibrary.Tools.HexEncoding.GetBitCount(hexEpc);
			// The select settings must be applied before ranging starts, so that the mask limits
			// which tags respond.
			_reader.rfid.StartOperation(Operation.TAGSELECT_SETTINGS);

			_reader.rfid.StartOperation(Operation.TAG_RSSI_RANGING);
			return true;
		}

		bool IRfidSled.StopGeiger()
		{
			_reader.rfid.StopOperation();
			OnStatusChanged(RfidSledStatus.Connected, "Connected", "Ready");
			IsBusy = false;
			return true;
		}

		/// <summary>
		/// Shared setup for inventory, Geiger search and the write pre-scan. It sets power as a
		/// rounded-up percentage of the maximum, removes inventory delays, uses dynamic Q starting
		/// at config.Q within 0–15 in session S1 target A, selects continuous mode, and restores
		/// single-bank compact ranging.
		/// </summary>
		private void ConfigureInventory(InventoryConfig config)
		{
			uint powerLevel = (uint)Math.Ceiling(config.RFPowerPercent / 100.0 * _reader.rfid.GetActiveMaxPowerLevel());
			_reader.rfid.SetPowerLevel(powerLevel);
			_reader.rfid.Options.TagRanging.flags = CSLibrary.Constants.SelectFlags.NONE;
			_reader.rfid.SetInventoryTimeDelay(0);
			_reader.rfid.SetInventoryCycleDelay(0);
			_reader.rfid.SetInventoryDuration(0, 0);

			DynamicQParms q = new DynamicQParms
			{
				minQValue = 0,
				startQValue = config.Q,
				maxQValue = 15,
				toggleTarget = 1,
				thresholdMultiplier = 4,
				retryCount = 0
			};
			_reader.rfid.SetDynamicQParms(q);
			_reader.rfid.SetOperationMode(CSLibrary.Constants.RadioOperationMode.CONTINUOUS);
			_reader.rfid.SetTagGroup(new TagGroup(CSLibrary.Constants.Selected.ALL, CSLibrary.Constants.Session.S1, CSLibrary.Constants.SessionTarget.A));
			_reader.rfid.SetCurrentSingulationAlgorithm(CSLibrary.Constants.SingulationAlgorithm.DYNAMICQ);
			_reader.rfid.SetCurrentLinkProfile((uint)config.LinkProfile);
			_reader.rfid.Options.TagRanging.multibanks = 0;
			_reader.rfid.Options.TagRanging.compactmode = true;
		}


		/// <summary>
		/// Only successful or failed completions for the EPC bank settle or retry the write.
		/// </summary>
		private void Rfid_OnAccessCompleted(object sender, CSLibrary.Events.OnAccessCompletedEventArgs e)
		{
			switch (e.access)
			{
				case Constants.TagAccess.WRITE:
					// Only completions reported for Bank.EPC settle or retry the write.
					// Completions for any other bank are ignored.
					if (e.bank == CSLibrary.Constants.Bank.EPC && e.success)
					{
						_writeTcs.TrySetResult(true);
					}
					else if (e.bank == CSLibrary.Constants.Bank.EPC && !e.success)
					{
						// Each failure uses one attempt. Once the count reaches zero the result is
						// false, and otherwise WriteEPC is sent again.
						if (--_writeRetryCount == 0) _writeTcs.TrySetResult(false);
						else WriteEPC();
					}
					break;

				default:
					break;
			}
		}

		private void Reader_OnReaderStateChanged(object sender, CSLibrary.Events.OnReaderStateChangedEventArgs e)
		{
			switch (e.type)
			{
				case Constants.ReaderCallbackType.CONNECTED:
					OnStatusChanged(RfidSledStatus.Connecting, "Connecting", "Initializing RFID reader");
					break;

				case Constants.ReaderCallbackType.DISCONNECTED:
					IsConnected = false;
					OnStatusChanged(RfidSledStatus.Error, "Disconnected", "RFID reader disconnected");
					break;
			}
		}

		/// <summary>
		/// A TAG_RANGING callback feeds the write pre-scan while _writeEpcRunning is set and is
		/// forwarded as a tag report otherwise. RSSI ranging callbacks are always forwarded.
		/// </summary>
		private void Rfid_OnAsyncCallback(object sender, CSLibrary.Events.OnAsyncCallbackEventArgs e)
		{
			switch (e.type)
			{
				case Constants.CallbackType.TAG_RANGING:
					if (_writeEpcRunning)
					{
						var tid = HexEncoding.ToString(e.info.Bank1Data);
						if (!_writeFoundTid.Contains(tid)) _writeFoundTid.Add(tid);
					}
					else
					{
						OnTagRanging(e.info.epc.ToString(), e.info.rssi);
					}
					break;

				case Constants.CallbackType.TAG_RANGING_RSSI:
					OnTagRanging(e.info.epc.ToString(), e.info.rssi);
					break;
			}
		}

		private void Rfid_OnStateChanged(object sender, CSLibrary.Events.OnStateChangedEventArgs e)
		{
			switch (e.state)
			{
				case Constants.RFState.IDLE:
					// TrySetResult returns true only for the first IDLE state after a new task is
					// created, so the fixed channel is set once per connection.
					if (_initializationComplete.TrySetResult(true))
					{
						_reader.rfid.SetFixedChannel(RegionCode.US, 2);
					}
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Battery voltages are mapped to percent by linear interpolation between these 19
		/// breakpoints. That gives 18 segments, each worth 100/18 ≈ 5.556%.
		/// </summary>
		private static readonly double[] voltageTable = { 3.400, 3.457, 3.468, 3.489, 3.494, 3.515, 3.541, 3.566, 3.578, 3.610, 3.615, 3.668, 3.700, 3.731, 3.753, 3.790, 3.842, 3.879, 4.000 };
		private static readonly double[] voltageSlope = new double[voltageTable.Length - 1];
		private static readonly double voltagestep = 100.0 / (voltageTable.Length - 1);

		/// <summary>
		/// Precomputes each segment's percent-per-volt slope. For example, segment 0 spans 3.400 to
		/// 3.457 V, so its slope is 5.556 / 0.057 ≈ 97.5.
		/// </summary>
		static RfidSledCS108()
		{
			for (int i = 0; i < voltageTable.Length - 1; i++)
			{
				voltageSlope[i] = voltagestep / (voltageTable[i + 1] - voltageTable[i]);
			}
		}

		private void Notification_OnVoltageEvent(object sender, CSLibrary.Notification.VoltageEventArgs e)
		{
			double voltage = -1;
			double voltagePercent = -1;

			// A reading of 0xFFFF is treated as no reading, and both values are reported as -1.
			// Otherwise the reading is divided by 1000, and the percentage is divided by 100 to
			// give a fraction from 0 to 1.
			if (e.Voltage != 0xFFFF)
			{
				voltage = (float)e.Voltage / 1000;
				voltagePercent = Voltage2Percent((float)e.Voltage / 1000) / 100;
			}

			EventHandler<BatteryStatusEventArgs> handlers = BatteryStatus;
			Device.BeginInvokeOnMainThread(() => handlers?.Invoke(this, new BatteryStatusEventArgs(voltage, voltagePercent)));
		}

		private void Notification_OnKeyEvent(object sender, CSLibrary.Notification.HotKeyEventArgs e)
		{
			// Hot-key presses are forwarded only while IsConnected is set.
			if (IsConnected)
			{
				EventHandler<ButtonClickEventArgs> handlers = ButtonClick;
				Device.BeginInvokeOnMainThread(() => handlers?.Invoke(this, new ButtonClickEventArgs(e.KeyDown)));
			}
		}

		private void BluetoothDeviceDiscovered(object sender, DeviceEventArgs e)
		{
			// Only devices that have an advertisement record of exactly the two bytes 0x98 0x00
			// are kept, and each device Id is kept only once.
			if (e.Device.AdvertisementRecords.Any(x => x.Data.Length == 2 && x.Data[0] == 0x98 && x.Data[1] == 0x00) && !_devices.Any(x => x.Id == e.Device.Id))

			{
				_devices.Add(e.Device);
			}
		}

		public event EventHandler<ButtonClickEventArgs> ButtonClick;
		public event EventHandler<StatusChangedEventArgs> StatusChanged;
		public event EventHandler<BatteryStatusEventArgs> BatteryStatus;
		public event EventHandler<TagRangingEventArgs> TagRanging;

		private void OnStatusChanged(RfidSledStatus status, string text, string detail)
		{
			// The handler list is read before dispatching, so subscribers that attach after this
			// call do not receive the queued event.
			EventHandler<StatusChangedEventArgs> handlers = StatusChanged;
			Device.BeginInvokeOnMainThread(() => handlers?.Invoke(this, new StatusChangedEventArgs(status, text, detail)));
		}

		private void OnTagRanging(string epc, float rssi)
		{
			EventHandler<TagRangingEventArgs> handlers = TagRanging;
			Device.BeginInvokeOnMainThread(() => handlers?.Invoke(this, new TagRangingEventArgs(epc, rssi)));
		}

		/// <summary>
		/// At or below the first breakpoint the result is 0, and above the last it is 100.
		/// Otherwise the loop scans down to the highest breakpoint below the voltage and
		/// interpolates from it. For example, 3.4285 V gives 0 + 0.0285 × 97.5 ≈ 2.78%.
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
						{
							return 100.0;
						}
						else
						{
							return (voltagestep * i) + ((voltage - voltageTable[i]) * voltageSlope[i]);
						}
					}
				}
			}
			return 0;
		}
	}

	public static class RfidSledFactory
	{
		/// <summary>
		/// Type 1 returns the CS108 implementation and type 2 returns a new instance from the
		/// dependency service. Any other configured value returns null.
		/// </summary>
		public static IRfidSled Create()
		{
			int readerType = TerminalConfiguration.System.GetInteger("Rfid.Reader.Type");

			switch (readerType)
			{
				case 1:
					return new RfidSledCS108();

				case 2:
					return DependencyService.Get<IRfidSledRFR900>(DependencyFetchTarget.NewInstance);
			}

			return null;
		}
	}
}
