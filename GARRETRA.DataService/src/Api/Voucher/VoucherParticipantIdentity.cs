/*
 * Concrete five-field flight identity that is both a BaseForm, so it prints as Name=value pairs,
 * and an IVoucherParticipantIdentity.
 */
using System.ComponentModel.DataAnnotations;

namespace GARRETRA.DataService.Api.Voucher
{
    public class VoucherParticipantIdentity : BaseForm, IVoucherParticipantIdentity
    {
        /// <summary>
        /// Copies the five identity fields from any implementer into a new instance; a null
        /// argument throws NullReferenceException on the first property read.
        /// </summary>
        public static VoucherParticipantIdentity CreateFrom(IVoucherParticipantIdentity identity)
        {
            return new VoucherParticipantIdentity()
            {
                Carrier = identity.Carrier,
                CheckinSequenceNumber = identity.CheckinSequenceNumber,
                DateOfFlight = identity.DateOfFlight,
                FlightNumber = identity.FlightNumber,
                FromAirport = identity.FromAirport
            };
        }

        public int DateOfFlight { get; set; }

        public string Carrier { get; set; }

        public string FlightNumber { get; set; }

        public string CheckinSequenceNumber { get; set; }

        public string FromAirport { get; set; }
    }
}
