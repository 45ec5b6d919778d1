// Stands in for the NuGet package Plugin.BLE (namespaces Plugin.BLE, Plugin.BLE.Abstractions,
// .Contracts and .EventArgs): CrossBluetoothLE.Current. The adapter is present and on, but a scan
// ends at once without finding a device, and there is no device to connect to.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;

namespace Plugin.BLE.Abstractions
{
    public enum DeviceState
    {
        Disconnected,
        Connecting,
        Connected
    }

    public class AdvertisementRecord
    {
        public byte[] Data { get; set; }
    }
}

namespace Plugin.BLE.Abstractions.Contracts
{
    public enum BluetoothState
    {
        Unknown,
        Unavailable,
        Off,
        On
    }

    public interface IDevice
    {
        Guid Id { get; }
        string Name { get; }
        int Rssi { get; }
        DeviceState State { get; }
        IList<AdvertisementRecord> AdvertisementRecords { get; }
    }

    public interface IAdapter
    {
        event EventHandler<DeviceEventArgs> DeviceDiscovered;

        int ScanTimeout { get; set; }

        Task StartScanningForDevicesAsync(Guid[] serviceUuids = null, Func<IDevice, bool> deviceFilter = null, bool allowDuplicatesKey = false, CancellationToken cancellationToken = default);

        Task StopScanningForDevicesAsync();

        Task<IDevice> ConnectToKnownDeviceAsync(Guid deviceGuid, CancellationToken cancellationToken = default);
    }

    public interface IBluetoothLE
    {
        event EventHandler<BluetoothStateChangedArgs> StateChanged;

        BluetoothState State { get; }
        bool IsAvailable { get; }
        bool IsOn { get; }
        IAdapter Adapter { get; }
    }
}

namespace Plugin.BLE.Abstractions.EventArgs
{
    public class DeviceEventArgs : System.EventArgs
    {
        public IDevice Device { get; set; }
    }

    public class BluetoothStateChangedArgs : System.EventArgs
    {
        public BluetoothStateChangedArgs(BluetoothState oldState, BluetoothState newState)
        {
            OldState = oldState;
            NewState = newState;
        }

        public BluetoothState OldState { get; }
        public BluetoothState NewState { get; }
    }
}

namespace Plugin.BLE
{
    public static class CrossBluetoothLE
    {
        public static IBluetoothLE Current { get; } = new BluetoothLE();

        private class BluetoothLE : IBluetoothLE
        {
            public event EventHandler<BluetoothStateChangedArgs> StateChanged;

            public BluetoothState State => BluetoothState.On;
            public bool IsAvailable => true;
            public bool IsOn => true;
            public IAdapter Adapter { get; } = new Adapter();
        }

        private class Adapter : IAdapter
        {
            public event EventHandler<DeviceEventArgs> DeviceDiscovered;

            /// <summary>
            /// Never read in this stub, since a scan ends at once, while Plugin.BLE scans for this
            /// many milliseconds before the scan completes.
            /// </summary>
            public int ScanTimeout { get; set; } = 10000;

            public Task StartScanningForDevicesAsync(Guid[] serviceUuids = null, Func<IDevice, bool> deviceFilter = null, bool allowDuplicatesKey = false, CancellationToken cancellationToken = default)
            {
                Console.WriteLine("[Bluetooth LE] scan: no device found");
                return Task.CompletedTask;
            }

            public Task StopScanningForDevicesAsync() => Task.CompletedTask;

            /// <summary>
            /// Fails with InvalidOperationException, while Plugin.BLE reports a failed connection
            /// with its DeviceConnectionException, so a catch for that type does not see this
            /// failure.
            /// </summary>
            public Task<IDevice> ConnectToKnownDeviceAsync(Guid deviceGuid, CancellationToken cancellationToken = default) =>
                Task.FromException<IDevice>(new InvalidOperationException($"Bluetooth LE device {deviceGuid} not found"));
        }
    }
}
