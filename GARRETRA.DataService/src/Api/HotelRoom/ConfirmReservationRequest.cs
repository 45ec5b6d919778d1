/*
 * Request body holding only the Guid that identifies a reservation.
 */
using System;

namespace GARRETRA.DataService.Api.HotelRoom
{
    public class ConfirmReservationRequest
    {
        public Guid ReservationId { get; set; }
    }
}
