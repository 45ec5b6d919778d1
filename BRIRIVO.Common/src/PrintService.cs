/*
 * Lets a page choose a printer and print label reports on it, either a network printer that the
 * server prints on or a Bluetooth printer written to from the device. SelectPrinter,
 * ConfigureFromBarcode and Initialize all end in SetPrinter, which sets the printer and its local
 * flag together and raises PropertyChanged for them. The choice, and for Bluetooth the address, is
 * kept in the local configuration of TModule's namespace, so Initialize can restore it later.
 * Print then branches on the local flag: the server prints by PrinterID, or it returns report text
 * that is written to the Bluetooth device.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SolviTo.Business;
using SolviTo.Business.Filter;
using SolviTo.Business.Models;
using TorsaLin;
using TorsaLin.DataService;
using TorsaLin.DependencyServices;
using Xamarin.Forms;

namespace BRIRIVO.Common.Print
{
    /// <summary>
    /// Prints as TorsaLin.Pages PrintPage does: a network printer prints on the server by
    /// PrinterID; for a Bluetooth printer the server returns the report data, which is written to
    /// the printer here. The choice is kept in the module's local configuration.
    /// </summary>
    public class PrintService<TModule> : IPrintService where TModule : BaseModule
    {
        // Same values as TorsaLin.Pages.PrinterType, stored under the same key as PrintPage.
        private const int NetworkPrinter = 1;
        /// <summary>
        /// Stored under "Print.PrinterType"; 0, the default when nothing was saved, matches
        /// neither, so no printer is restored.
        /// </summary>
        private const int BluetoothPrinter = 2;

        private readonly Page _page;
        private readonly BusinessProvider _businessProvider;
        /// <summary>
        /// Only SetPrinter changes these two fields, so the printer and its local flag always
        /// change together; a null printer means none is selected.
        /// </summary>
        private Printer _printer;
        private bool _isPrinterLocal;
        private bool _isBluetoothConnected;

        public event PropertyChangedEventHandler PropertyChanged;

        public PrintService(Page page, BusinessProvider businessProvider)
        {
            _page = page;
            _businessProvider = businessProvider;
        }

        /// <summary>
        /// Limits the printers offered by SelectPrinter to one department; 0 offers all.
        /// </summary>
        public int DepartmentID { get; set; }

        public Printer Printer => _printer;
        public bool IsPrinterSelected => _printer != null;
        public bool IsPrinterLocal => _isPrinterLocal;

        /// <summary>
        /// True when the last Bluetooth print reached the printer.
        /// </summary>
        public bool IsBluetoothConnected
        {
            get => _isBluetoothConnected;
            // The setter is private: only Print sets it, after a Bluetooth write succeeds or
            // fails.
            private set
            {
                _isBluetoothConnected = value;
                OnPropertyChanged(nameof(IsBluetoothConnected));
            }
        }

        /// <summary>
        /// Keyed by TModule's namespace, so each module that uses this service keeps its own
        /// printer choice.
        /// </summary>
        private static ILocalConfiguration LocalConfiguration => TorsaLin.Application.Instance.GetLocalModuleConfiguration(typeof(TModule).Namespace);

        /// <summary>
        /// Restores the printer chosen earlier.
        /// </summary>
        public async Task Initialize()
        {
            var type = LocalConfiguration.GetInteger("Print.PrinterType", 0);
            if (type == NetworkPrinter)
            {
                var id = LocalConfiguration.GetInteger("Print.PrinterID", 0);
                // An ID of 0 or less restores no printer instead of querying the server.
                SetPrinter(id > 0 ? await _businessProvider.GetPrinterByID(id) : null, false);
            }
            else if (type == BluetoothPrinter)
                SetPrinter(BluetoothPrinterFor(LocalConfiguration.GetString("printer.address", string.Empty)), true);
        }

        public async Task SelectPrinter()
        {
            try
            {
                // The list is materialised once, because the same list is used both for the
                // sheet's labels and to match the choice.
                var printers = (await _businessProvider.GetPrinterList(new PrinterListFilter { DepartmentID = DepartmentID > 0 ? DepartmentID : (int?)null })).ToList();
                var bluetooth = L10N.GetText("Label.Bluetooth");
                // Bluetooth is always the first option, and each network printer is shown as "ID.
                // Name"; with ID 7 and name "Desk" the label is "7. Desk".
                var choice = await _page.DisplayActionSheet(L10N.GetText("Select printer"), L10N.GetText("Cancel"), null,
                    new[] { bluetooth }.Concat(printers.Select(x => $"{x.ID}. {x.Name}")).ToArray());
                // Cancel, or closing the sheet, returns text that matches neither branch, so the
                // current printer stays as it is.
                if (choice == bluetooth)
                {
                    LocalConfiguration.SetInteger("Print.PrinterType", BluetoothPrinter);
                    // The Bluetooth type is saved even before an address is known; with no stored
                    // address the printer is set to null.
                    SetPrinter(BluetoothPrinterFor(LocalConfiguration.GetString("printer.address", string.Empty)), true);
                    // The next printer configuration code scanned sets the printer, on pages that hand no scans on too.
                    MessagingCenter.Subscribe<TorsaLin.Barcode.Barcode>(this, "BarcodeEvent", message => Device.BeginInvokeOnMainThread(() =>
                    {
                        // The handler stays subscribed until a scan is accepted, so barcodes that
                        // are not printer configurations are ignored and the handler keeps
                        // waiting.
                        if (ConfigureFromBarcode(message.BarcodeData?.Trim()))
                            MessagingCenter.Unsubscribe<TorsaLin.Barcode.Barcode>(this, "BarcodeEvent");
                    }));
                    if (_printer == null)
                        await _page.DisplayAlert(L10N.GetText("Label.Bluetooth"), L10N.GetText("Text.Scan the printer configuration barcode"), L10N.GetText("Button.Ok"));
                }
                else if (printers.FirstOrDefault(x => $"{x.ID}. {x.Name}" == choice) is Printer printer)
                {
                    LocalConfiguration.SetInteger("Print.PrinterType", NetworkPrinter);
                    LocalConfiguration.SetInteger("Print.PrinterID", printer.ID);
                    SetPrinter(printer, false);
                }
            }
            catch (Exception e)
            {
                // Any failure from the list query or the dialogs ends here; the printer changes
                // only if SetPrinter was reached before the error.
                await _page.DisplayAlert(L10N.GetText("Title.Error message"), L10N.GetText("Error.Unable to fetch report and printer lists") + Environment.NewLine + Environment.NewLine + e.Message, L10N.GetText("Button.Ok"));
            }
        }

        /// <summary>
        /// Takes "[ZEBRACFG][MAC][xx:xx:xx:xx:xx:xx]", twelve hex digits, or a MAC written with ':'
        /// or '-', and makes that Bluetooth printer the chosen one.
        /// </summary>
        public bool ConfigureFromBarcode(string bc)
        {
            string mac = null;
            if (bc == null)
                return false;
            // The prefix is 16 characters, and the 17 characters after it are taken as the
            // address; a length of at least 34 leaves room for the closing ']'.
            if (bc.StartsWith("[ZEBRACFG][MAC][") && bc.EndsWith("]") && bc.Length >= 34)
                mac = bc.Substring(16, 17);
            else if (bc.Length == 12 && bc.All(Uri.IsHexDigit))
                mac = string.Join(":", Enumerable.Range(0, 6).Select(i => bc.Substring(i * 2, 2)));
            else if (bc.Length == 17 && bc.Split(':', '-').Length == 6)
                mac = bc.Replace('-', ':');
            if (mac == null)
                return false;

            // Saved so that Initialize restores this printer the next time.
            LocalConfiguration.SetString("printer.address", mac);
            LocalConfiguration.SetInteger("Print.PrinterType", BluetoothPrinter);
            SetPrinter(BluetoothPrinterFor(mac), true);
            return true;
        }

        public async Task Print(PrintLabelReportParameters label, CancellationToken token = default(CancellationToken))
        {
            var printer = _printer ?? throw new InvalidOperationException(L10N.GetText("No printer selected"));
            // Network printer: the server prints by PrinterID and returns no report data.
            if (!_isPrinterLocal)
            {
                label.PrinterID = printer.ID;
                label.ReturnParsedReportData = false;
                await _businessProvider.PrintLabelReport(label, token);
                return;
            }

            label.ReturnParsedReportData = true;
            // Local printer: the server renders the report and returns its text instead of
            // printing it.
            var report = await _businessProvider.PrintLabelReport(label, token);
            // An empty report sends nothing to the printer but still counts as printed.
            if (string.IsNullOrWhiteSpace(report))
                return;
            try
            {
                await Task.Run(async () =>
                {
                    using (var device = DependencyService.Get<IBluetoothPrint>().Open(printer.Address))
                    {
                        // A null Copies value prints one copy; every copy after the first waits
                        // 500 ms, and that wait ends early if the token is cancelled.
                        for (var copy = 0; copy < (label.Copies ?? 1); ++copy)
                        {
                            if (copy > 0)
                                await Task.Delay(500, token);
                            device.Write(Encoding.UTF8.GetBytes(report));
                        }
                    }
                }, token);
                // Any failure in the open, the delay or the write clears the flag and is rethrown
                // to the caller.
                IsBluetoothConnected = true;
            }
            catch
            {
                IsBluetoothConnected = false;
                throw;
            }
        }

        private static Printer BluetoothPrinterFor(string mac)
        {
            // A blank address gives no printer, so IsPrinterSelected stays false.
            return string.IsNullOrWhiteSpace(mac) ? null : new Printer { Name = L10N.GetText("Label.Bluetooth") + " " + mac, Address = mac };
        }

        private void SetPrinter(Printer printer, bool local)
        {
            _printer = printer;
            _isPrinterLocal = local;
            // PrintServiceInfo binds to Printer.Name, so these notifications are what keep its
            // label up to date.
            OnPropertyChanged(nameof(Printer));
            OnPropertyChanged(nameof(IsPrinterSelected));
            OnPropertyChanged(nameof(IsPrinterLocal));
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
