/*
 * Picks the hotel by int id and room type by Guid.
 */
using System;

namespace GARRETRA.DataService.Api.HotelRoom
{
    public class ReserveRoomRequest
    {
        public int HotelId { get; set; }

        public Guid RoomTypeId { get; set; }
    }
}
