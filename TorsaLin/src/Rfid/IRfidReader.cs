/*
 * RFID reader contract: initialize, close, an adjustable RF power percentage, and an event for
 * each reported tag.
 */
using System;

namespace TorsaLin.Rfid
{
    public enum DeviceStatus
    {
        ConnectionSucess = 100,
        ConnectionLost = 200,
        ConnectionReady = 300,
        BatteryStatus = 400,
        ReadStart = 500,
        ReadFinish = 600,
        Exception = 900
    }

    public interface IRfidReader
    {
        event EventHandler<TagReportedEventArgs> TagReported;
        void Initialize();
        void Close();
        UInt32 RFPowerPercent { get; set; }
    }
}
