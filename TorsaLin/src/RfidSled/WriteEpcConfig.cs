/*
 * Holds settings for writing an EPC. Every set of the write and scan RF power percentages passes
 * the value through Clamp with bounds 0 and 100. The EPC value starts as a new instance, and the
 * TID size defaults to 6.
 */
using Syvidex;
using Syvidex.Data.Epc;

namespace TorsaLin.RfidSled
{
    public class WriteEpcConfig
    {
        private uint _writeRFPowerPercent;

        private uint _scanRFPowerPercent;

        public uint WriteRFPowerPercent
        {
            get => _writeRFPowerPercent;

            set
            {
                _writeRFPowerPercent = value.Clamp(0u, 100u);
            }
        }

        public uint ScanRFPowerPercent
        {
            get => _scanRFPowerPercent;

            set
            {
                _scanRFPowerPercent = value.Clamp(0u, 100u);
            }
        }

        public EPC Epc { get; set; } = new EPC();

        public ushort TidSize { get; set; } = 6;
    }
}
