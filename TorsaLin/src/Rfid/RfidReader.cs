/*
 * Base for reader drivers. It implements IRfidReader explicitly, runs the subclass's OnInitialize
 * once on the main thread, forwards Close to OnClose, and raises TagReported on the main thread
 * whatever thread the driver reports from.
 */
using System;
using Xamarin.Forms;

namespace TorsaLin.Rfid
{
    public abstract class RfidReader : IRfidReader
    {
        private  bool _initialized = false;

        public uint RFPowerPercent { get; set; }
        public event EventHandler<TagReportedEventArgs> TagReported;
        protected void SendTagReported(object sender, TagReportedEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                TagReported?.Invoke(sender, e);             
            });
        }
        protected abstract void OnInitialize();
        protected abstract void OnClose();
        void IRfidReader.Initialize()
        {
            // _initialized is set right after OnInitialize is posted, not after it finishes. A
            // second call therefore returns even if the first setup has not started yet or has
            // failed.
            if (_initialized)
                return;
            Device.BeginInvokeOnMainThread(OnInitialize);
            _initialized = true;
        }

        /// <summary>
        /// No guard here, so every Close calls OnClose again.
        /// </summary>
        void IRfidReader.Close()
        {
            OnClose();
        }
    }
}
