/*
 * Input for creating a voucher, checked by data annotations.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace GARRETRA.DataService.Api.Voucher
{
    public class TaxiAndHotelVoucherForm : BaseForm
    {
        /// <summary>
        /// Two or three uppercase letters or digits, a space, then two to five digits: "AB 123"
        /// passes, "AB123" and "ab 123" fail.
        /// </summary>
        [RegularExpression("^[A-Z0-9]{2,3} [0-9]{2,5}$")]
        [Required]
        public string PayingFlight { get; set; }

        /// <summary>
        /// Nullable so Required can catch an omitted value instead of accepting 0.
        /// </summary>
        [Required]
        public int? DelayReasonId { get; set; }

        public string Food { get; set; }

        public string TaxiCheckNumber1 { get; set; }

        public string TaxiCheckNumber2 { get; set; }

        public string PhoneNumber { get; set; }

        public string BaggageCarousel { get; set; }

        public string Comment { get; set; }

        public int? HotelRoomId { get; set; }
        
        public int? HotelRoomExtraBed { get; set; }

        /// <summary>
        /// Starts empty, so it fails MinLength(1) until a participant is added.
        /// </summary>
        [Required]
        [MinLength(1)]
        public IList<VoucherParticipantForm> Participants { get; set; } = new List<VoucherParticipantForm>();
    }
}
