// Stands in for the CS108 RFID reader SDK CSLibrary (namespaces CSLibrary, .Constants, .Events,
// .Notification, .Structures, .Tools), as the TorsaLin CS108 readers call it. No reader is ever
// present: settings are kept but do nothing, no event is raised, and connecting fails.
using System;
using System.Threading.Tasks;
using CSLibrary.Constants;
using CSLibrary.Events;
using CSLibrary.Notification;
using CSLibrary.Structures;
using Plugin.BLE.Abstractions.Contracts;

namespace CSLibrary.Constants
{
    /// <summary>Callers name these as Constants.X, beside the plain enums of this namespace.</summary>
    public static class Constants
    {
        public enum CallbackType { TAG_RANGING, TAG_RANGING_RSSI }

        public enum ReaderCallbackType { CONNECTED, DISCONNECTED, DEVICE_CONNECTED, DEVICE_DISCONNECTED }

        public enum RFState { IDLE, RF_POWER_UP }

        public enum Operation { INIT, TAG_RANGING }

        public enum MemoryBank { TID }

        public enum TagAccess { WRITE }
    }

    public enum Operation { TAG_RANGING, TAG_RSSI_RANGING, TAGSELECT_SETTINGS, TAGWRITE_EPC }

    public enum RegionCode { NO_CHANGE, US }

    public enum SelectFlags { NONE }

    public enum SelectMaskFlags { ENABLE_SELECTED_LBT }

    public enum RadioOperationMode { CONTINUOUS, NONCONTINUOUS }

    public enum Selected { ALL }

    public enum Session { S1 }

    public enum SessionTarget { A }

    public enum SingulationAlgorithm { FIXEDQ, DYNAMICQ }

    public enum Bank { EPC, USER }
}

namespace CSLibrary.Structures
{
    public class S_EPC
    {
        private readonly string _hex;

        public S_EPC(string hex)
        {
            _hex = hex;
        }

        public override string ToString() => _hex;
    }

    public class S_MASK
    {
        public S_MASK(string hex)
        {
        }
    }

    public class TagGroup
    {
        public TagGroup(Selected selected, Session session, SessionTarget target)
        {
        }
    }

    public class DynamicQParms
    {
        public uint minQValue;
        public uint startQValue;
        public uint maxQValue;
        public uint toggleTarget;
        public uint thresholdMultiplier;
        public uint retryCount;
    }

    public class FixedQParms
    {
        public uint qValue;
        public uint retryCount;
        public uint toggleTarget;
        public uint repeatUntilNoTags;
    }

    public class TagRangingParms
    {
        public SelectFlags flags;
        public uint multibanks;
        public Constants.Constants.MemoryBank bank1;
        public uint offset1;
        public uint count1;
        public bool compactmode;
    }

    public class TagSelectedParms
    {
        public SelectMaskFlags flags;
        public Constants.Constants.MemoryBank bank;
        public byte[] Mask;
        public uint MaskLength;
        public uint MaskOffset;
        public S_MASK epcMask;
        public uint epcMaskOffset;
        public uint epcMaskLength;
    }

    public class TagWriteEpcParms
    {
        public uint accessPassword;
        public ushort offset;
        public ushort count;
        public S_EPC epc;
    }

    public class RfidOptions
    {
        public TagRangingParms TagRanging { get; } = new TagRangingParms();
        public TagSelectedParms TagSelected { get; } = new TagSelectedParms();
        public TagWriteEpcParms TagWriteEPC { get; } = new TagWriteEpcParms();
    }

    public class TagCallbackInfo
    {
        public S_EPC epc;
        public float rssi;
        public byte[] Bank1Data;
    }
}

namespace CSLibrary.Events
{
    public class OnAsyncCallbackEventArgs : EventArgs
    {
        public Constants.Constants.CallbackType type;
        public TagCallbackInfo info;
    }

    public class OnReaderStateChangedEventArgs : EventArgs
    {
        public Constants.Constants.ReaderCallbackType type;
    }

    public class OnStateChangedEventArgs : EventArgs
    {
        public Constants.Constants.RFState state;
    }

    public class OnAccessCompletedEventArgs : EventArgs
    {
        public Constants.Constants.TagAccess access;
        public Bank bank;
        public bool success;
    }
}

namespace CSLibrary.Notification
{
    public class VoltageEventArgs : EventArgs
    {
        public uint Voltage { get; set; }
    }

    public class HotKeyEventArgs : EventArgs
    {
        public bool KeyDown { get; set; }
    }
}

namespace CSLibrary.Tools
{
    public static class HexEncoding
    {
        public static byte[] ToBytes(string hex) => Convert.FromHexString(hex);

        public static string ToString(byte[] data) => Convert.ToHexString(data);

        public static int GetBitCount(string hex) => hex.Length * 4;

        public static int GetBitCount(byte[] data) => data.Length * 8;

        public static ushort GetWordCount(string hex) => (ushort)((hex.Length + 3) / 4);
    }
}

namespace CSLibrary
{
    public class NotificationChannel
    {
        public event EventHandler<HotKeyEventArgs> OnKeyEvent;
        public event EventHandler<VoltageEventArgs> OnVoltageEvent;
    }

    public class RfidChannel
    {
        public event EventHandler<OnStateChangedEventArgs> OnStateChanged;
        public event EventHandler<OnAsyncCallbackEventArgs> OnAsyncCallback;
        public event EventHandler<OnAccessCompletedEventArgs> OnAccessCompleted;

        public RfidOptions Options { get; } = new RfidOptions();

        /// <summary>The CS108's top RF power level, as the callers' comments give it.</summary>
        public uint GetActiveMaxPowerLevel() => 300;

        public void StartOperation(Constants.Constants.Operation operation) { }
        /// <summary>
        /// No OnStateChanged or OnAsyncCallback event follows here; the SDK raises them as the
        /// radio runs.
        /// </summary>
        public void StartOperation(Operation operation) { }
        public void StopOperation() { }
        public void SetFixedChannel(RegionCode region, uint channel) { }
        public void SetInventoryDuration(uint duration, uint antennaPort) { }
        public void SetInventoryTimeDelay(uint delay) { }
        public void SetInventoryCycleDelay(uint delay) { }
        public void SetPowerLevel(uint level) { }
        public void SetDynamicQParms(DynamicQParms parms) { }
        public void SetFixedQParms(FixedQParms parms) { }
        public void SetOperationMode(RadioOperationMode mode) { }
        public void SetTagGroup(TagGroup group) { }
        public void SetCurrentSingulationAlgorithm(SingulationAlgorithm algorithm) { }
        public void SetCurrentLinkProfile(uint profile) { }
    }

    public class HighLevelInterface
    {
        public event EventHandler<OnReaderStateChangedEventArgs> OnReaderStateChanged;

        public NotificationChannel notification { get; } = new NotificationChannel();
        public RfidChannel rfid { get; } = new RfidChannel();
        public bool BLEBusy => false;

        /// <summary>
        /// The SDK connects over BLE; here the task always faults with InvalidOperationException,
        /// whatever the device.
        /// </summary>
        public Task ConnectAsync(IAdapter adapter, IDevice device) =>
            Task.FromException(new InvalidOperationException("No RFID reader present"));

        public Task DisconnectAsync() => Task.CompletedTask;
    }
}
