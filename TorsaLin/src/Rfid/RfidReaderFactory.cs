/*
 * Picks the reader driver from the integer setting "Rfid.Reader.Type" (default 0): 0 or any
 * unlisted value gives null, 1 gives a CS108, and 2 gives a new IRFR900 from DependencyService.
 * The requested power percent is capped at 100, so Create(150) sets 100.
 */
using System;
using Xamarin.Forms;

namespace TorsaLin.Rfid
{
    public static class RfidReaderFactory
    {
        public static IRfidReader Create(uint rfpowerpercent = 100)
        {
            IRfidReader reader = null;
            switch (TerminalConfiguration.System.GetInteger("Rfid.Reader.Type", 0))
            {
                case 0:
                    reader = null;
                break;

                case 1:
                    reader = new CS108();
                break;

                case 2:
                    // NewInstance returns a fresh object on every call. If Get returns null,
                    // reader stays null and the power is not set.
                    reader = DependencyService.Get<IRFR900>(DependencyFetchTarget.NewInstance);
                break;
            }
            if (reader != null)
            {
                reader.RFPowerPercent = Math.Min(100, rfpowerpercent);
            }
            return reader;
        }
    }
}
