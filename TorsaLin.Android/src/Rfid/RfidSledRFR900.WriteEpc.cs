using System;
using System.Threading;
using System.Threading.Tasks;
using TorsaLin.RfidSled;

namespace TorsaLin.Android.Rfid
{
    internal partial class RfidSledRFR900
    {
        private TaskCompletionSource<bool> _writeComplete;

        /// <summary>
        /// Writes the EPC bank (bank 1, from word 2) of the tag in range at the write power. The
        /// reader reports the result as an RF Write message; none within 10 s counts as failed.
        /// </summary>
        async Task<bool> IRfidSled.WriteEpc(WriteEpcConfig config)
        {
            if (IsBusy) {
                Acr.UserDialogs.UserDialogs.Instance.Toast("Configuring Reader, Please Wait", TimeSpan.FromSeconds(1));
                return false;
            }

            try {
                IsBusy = true;

                OnStatusChanged(RfidSledStatus.Connecting, "Write tag", "Writing …");

                ConfigureInventory(new InventoryConfig { LinkProfile = LinkProfile.Profile1, RFPowerPercent = config.WriteRFPowerPercent, TagPopulation = 1 });

                _writeComplete = new TaskCompletionSource<bool>();

                if (_reader.RF_WRITE(1, 2, config.Epc.ToHexString(), "00000000", false) != 0) {
                    return false;
                }

                using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(10)))
                using (cts.Token.Register(() => _writeComplete.TrySetResult(false))) {
                    return await _writeComplete.Task;
                }
            }
            finally {
                IsBusy = false;
                OnStatusChanged(RfidSledStatus.Connected, "Connected", "Ready");
            }
        }
    }
}
