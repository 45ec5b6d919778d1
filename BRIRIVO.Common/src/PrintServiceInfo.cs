using TorsaLin;
using Xamarin.Forms;

namespace BRIRIVO.Common.Print
{
    /// <summary>
    /// Shows the printer a print service prints on, following its changes.
    /// </summary>
    public class PrintServiceInfo : ContentView
    {
        public PrintServiceInfo(IPrintService printService)
        {
            var grid = GridExtensions.CreateGrid();
            var noPrinter = L10N.GetText("No printer selected");
            grid.AddInfo("Printer", noPrinter).SetBinding(Label.TextProperty, new Binding("Printer.Name") { FallbackValue = noPrinter, TargetNullValue = noPrinter });
            BindingContext = printService;
            Content = grid;
        }
    }
}
