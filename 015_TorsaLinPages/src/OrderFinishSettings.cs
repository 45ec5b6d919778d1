using TorsaLin.Views;
using Acr.UserDialogs;
using Poz1.NFCForms.Abstract;
using TorsaLin.Printer;
using TorsaLin.Printer.Barcode;
using TorsaLin.Printer.Bluetooth;
using TorsaLin.Printer.Tcp;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.Data.Terminal;
using SolviTo.DataService.Client;

namespace TorsaLin.Pages
{
    /// <summary>
    /// Flags for which steps follow finishing an order, plus the title and message shown.
    /// </summary>
    public class OrderFinishSettings
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public bool DeliveryType { get; set; }
        public bool Signature { get; set; }
        public bool ShowSummary { get; set; }
    }
}
