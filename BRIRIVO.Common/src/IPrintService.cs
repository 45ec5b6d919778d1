/*
 * Declares a contract for a label-printing service whose printer state can be observed through
 * property-change notifications, with asynchronous initialization, printer selection and
 * cancellable printing.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using SolviTo.Business.Models;
using SolviTo.Business;

namespace BRIRIVO.Common.Print
{
    public interface IPrintService : INotifyPropertyChanged
    {
        /// <summary>
        /// The token defaults to an uncancellable one, so callers may leave cancellation out.
        /// </summary>
        Task Print(PrintLabelReportParameters label, CancellationToken token = default(CancellationToken));
        Task SelectPrinter();
        Printer Printer { get; }
        bool IsPrinterSelected { get; }
        bool IsPrinterLocal { get; }
        bool IsBluetoothConnected { get; }
        Task Initialize();

        bool ConfigureFromBarcode(String bc);
    }
}
