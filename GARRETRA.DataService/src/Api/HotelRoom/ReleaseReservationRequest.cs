/*
 * Request body holding only the Guid of a reservation.
 */
using System;

namespace GARRETRA.DataService.Api.HotelRoom
{
    public class ReleaseReservationRequest
    {
        public Guid ReservationId { get; set; }
    }
}
