/*
 * Stored participant record: the passenger fields of VoucherParticipantForm plus Id, Created and
 * Modified, with the same five flight fields that IVoucherParticipantIdentity declares, though
 * this class does not implement it.
 */
using System;

namespace GARRETRA.DataService.Api.Voucher
{
    public class VoucherParticipant
    {
        public int Id { get; set; }

        public DateTime Created { get; set; }

        public DateTime Modified { get; set; }

        public string PassengerNameRecord { get; set; }

        public string PassengerName { get; set; }

        public int DateOfFlight { get; set; }

        public string Carrier { get; set; }

        public string FlightNumber { get; set; }

        public string CheckinSequenceNumber { get; set; }

        public string FromAirport { get; set; }
    }
}
