/*
 * Carries a device status to listeners. The exception constructor sets Status to Exception, the
 * voltage constructor sets it to BatteryStatus, and the other fields keep their defaults.
 */
using System;

namespace TorsaLin.Rfid
{
    public class DeviceStatusEventArgs
    {
        public DeviceStatus Status { get; }
        public Exception Exception { get; }
        public double Voltage { get; }
        public double VoltagePercent { get; }

        /// <summary>
        /// Chains to the status constructor first, so Status is set before Exception is stored.
        /// </summary>
        public DeviceStatusEventArgs(Exception x): this(DeviceStatus.Exception)
        {
            Exception = x;
        }

        public DeviceStatusEventArgs(double voltage, double voltagePercent) : this(DeviceStatus.BatteryStatus)
        {
            Voltage = voltage;
            VoltagePercent = voltagePercent;
        }

        public DeviceStatusEventArgs(DeviceStatus status)
        {
            Status = status;
        }
    }
}
