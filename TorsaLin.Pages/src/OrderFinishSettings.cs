/*
 * Holds options for finishing an order: a title and message, plus flags for delivery type,
 * signature and summary.
 */
using TorsaLin.Views;
using TorsaLin.Data;
using TorsaLin.Data.Objects;

namespace TorsaLin.Pages
{
    public class OrderFinishSettings
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public bool DeliveryType { get; set; }
        public bool Signature { get; set; }
        public bool ShowSummary { get; set; }
    }
}
