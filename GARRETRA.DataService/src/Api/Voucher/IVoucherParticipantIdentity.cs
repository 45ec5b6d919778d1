/*
 * Five read-only values identifying a participant; DateOfFlight is an int, not a DateTime.
 */
namespace GARRETRA.DataService.Api.Voucher
{
    public interface IVoucherParticipantIdentity
    {
        int DateOfFlight { get; }

        string Carrier { get; }

        string FlightNumber { get; }

        string CheckinSequenceNumber { get; }

        string FromAirport { get; }
    }
}
