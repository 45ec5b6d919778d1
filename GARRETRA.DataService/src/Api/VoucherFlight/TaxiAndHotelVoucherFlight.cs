/*
 * Read model of a flight-level voucher record: flight and paying flight codes, baggage carousel,
 * food, and id-name lookups for delay reason, department, user and terminal.
 */
using System;

namespace GARRETRA.DataService.Api.VoucherFlight
{
    public class TaxiAndHotelVoucherFlight
    {
        public int Id { get; set; }


        public DateTime Created { get; set; }


        public DateTime Modified { get; set; }


        public string Flight { get; set; }


        public string PayingFlight { get; set; }


        public string BaggageCarousel { get; set; }


        public SimpleModel<int> DelayReason { get; set; }


        public SimpleModel<int> Department { get; set; }


        public SimpleModel<int> User { get; set; }


        public SimpleModel<int> Terminal { get; set; }


        public string Food { get; set; }
    }
}
