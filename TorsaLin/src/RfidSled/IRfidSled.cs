/*
 * Defines the contract for an RFID sled: initializing, connecting and closing it, writing EPCs,
 * starting and stopping inventory and Geiger runs, and raising button, status, battery and tag
 * ranging events.
 */
using System;
using System.Threading.Tasks;

namespace TorsaLin.RfidSled
{
    public interface IRfidSled
    {
        bool IsConnected { get; }
        void Initialize();
        void Connect();
        void Close();

        /// <summary>
        /// Only WriteEpc is awaitable; the start and stop calls return their bool result directly.
        /// </summary>
        Task<bool> WriteEpc(WriteEpcConfig config);
        bool StartInventory(InventoryConfig config);
        bool StopInventory();
        bool StartGeiger(GeigerConfig config);
        bool StopGeiger();

        event EventHandler<ButtonClickEventArgs> ButtonClick;
        event EventHandler<StatusChangedEventArgs> StatusChanged;
        event EventHandler<BatteryStatusEventArgs> BatteryStatus;
        event EventHandler<TagRangingEventArgs> TagRanging;
    }

    public enum RfidSledStatus
    {
        Error,
        Connected,
        Connecting
    }
    
    public enum LinkProfile : uint
    {
        Profile0 = 0,
        Profile1,
        Profile2,
        Profile3
    }
}
