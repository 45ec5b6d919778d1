/*
 * Read model of a taxi-and-hotel voucher as the service returns it, carrying nested objects where
 * TaxiAndHotelVoucherForm carries only ids: the delay reason, reserved room, participants and
 * comments.
 */
using GARRETRA.DataService.Api.HotelRoom;
using System;
using System.Collections.Generic;

namespace GARRETRA.DataService.Api.Voucher
{
    public class TaxiAndHotelVoucher
    {
        public int Id { get; set; }


        public DateTime Created { get; set; }


        public DateTime Modified { get; set; }


        public string PayingFlight { get; set; }


        public string PhoneNumber { get; set; }


        public string BaggageCarousel { get; set; }


        /// <summary>
        /// Comes back as id and name, where the form sends a bare DelayReasonId.
        /// </summary>
        public SimpleModel<int> DelayReason { get; set; }


        public string Food { get; set; }

        public string TaxiCheckNumber1 { get; set; }

        public string TaxiCheckNumber2 { get; set; }


        public string VoucherId { get; set; }


        public string VoucherIdShort { get; set; }


        /// <summary>
        /// Full room details, where the form sends only HotelRoomId.
        /// </summary>
        public ReservedRoom HotelRoom { get; set; }


        public int? HotelRoomExtraBed { get; set; }


        public DateTime? ScannedDate { get; set; }


        public IList<VoucherParticipant> Participants { get; set; }

        public IList<VoucherComment> Comments { get; set; }
    }
}
