/*
 * Carries one voucher's choices from page to page. RootPage fills in the department and print
 * service, the full-flight data, and the scanned leg. VoucherApprovePage reads it all back to
 * display and build the voucher form.
 */
using System.Collections.ObjectModel;
using TorsaLin.Data.Objects;
using BRIRIVO.Common.Print;
using GARRETRA.DataService.Api.HotelRoom;
using static BRIRIVO.Common.BoardingPass;

namespace Module.TaxiAndHotel.Views
{
    internal class PageSettings
    {
        public Department Department { get; set; }
        public IPrintService PrintService { get; set; }
        public TransactionOption DelayReason { get; internal set; }
        public string Food { get; internal set; }
        public string BaggageCarousel { get; internal set; }
        public ReservedRoom ReservedRoom { get; internal set; }
        /// <summary>
        /// Null means no choice; the voucher form maps null, true and false to null, 1 and 0.
        /// </summary>
        public bool? ExtraBed { get; internal set; }
        public string TaxiCheckNo1 { get; internal set; }
        public string TaxiCheckNo2 { get; internal set; }
        public string PhoneNumber { get; internal set; }
        public string Flight { get; internal set; }
        public string PayingFlight { get; internal set; }
        public string Comment { get; internal set; }
        /// <summary>
        /// Get-only and created once, so callers clear and add to it rather than replace it.
        /// </summary>
        public ObservableCollection<Leg> Participants { get; } = new ObservableCollection<Leg>();
        public bool IsFullFlight { get; internal set; }
    }
}
