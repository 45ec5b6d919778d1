/*
 * Immutable pair of a voltage and its percentage, set once in the constructor.
 */
namespace TorsaLin.RfidSled
{
    public class BatteryStatusEventArgs
    {
        public BatteryStatusEventArgs(double voltage, double voltagePercent)
        {
            Voltage = voltage;
            VoltagePercent = voltagePercent;
        }

        public double Voltage { get; }
        public double VoltagePercent { get; }
    }
}
