/*
 * Input for one passenger on a voucher; every property is Required, and ToString comes from
 * BaseForm.
 */
using System.ComponentModel.DataAnnotations;

namespace GARRETRA.DataService.Api.Voucher
{
    public class VoucherParticipantForm : BaseForm
    {
        /// <summary>
        /// Required also rejects empty or whitespace-only strings by default.
        /// </summary>
        [Required]
        public string PassengerNameRecord { get; set; }

        [Required]
        public string PassengerName { get; set; }

        [Required]
        public int DateOfFlight { get; set; }

        [Required]
        public string Carrier { get; set; }

        [Required]
        public string FlightNumber { get; set; }

        [Required]
        public string CheckinSequenceNumber { get; set; }

        [Required]
        public string FromAirport { get; set; }
    }
}
