/*
 * Input for a flight record, sending ids where the read model has nested lookups.
 */
using System.ComponentModel.DataAnnotations;

namespace GARRETRA.DataService.Api.VoucherFlight
{
    public class TaxiAndHotelVoucherFlightForm : BaseForm
    {
        /// <summary>
        /// Required is needed because RegularExpression lets null and empty values pass.
        /// </summary>
        [RegularExpression("^[A-Z0-9]{2,3} [0-9]{2,5}$")]
        [Required]
        public string Flight { get; set; }

        [RegularExpression("^[A-Z0-9]{2,3} [0-9]{2,5}$")]
        [Required]
        public string PayingFlight { get; set; }

        [Required]
        public int? DelayReasonId { get; set; }

        [Required]
        public int? DepartmentId { get; set; }

        public string Food { get; set; }

        public string BaggageCarousel { get; set; }
    }
}
