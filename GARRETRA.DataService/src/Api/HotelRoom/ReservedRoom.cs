/*
 * Describes one held room: its own int Id, the room type and hotel by id and name, and the
 * reservation Guid and date.
 */
using System;

namespace GARRETRA.DataService.Api.HotelRoom
{
    public class ReservedRoom
    {
        public int Id { get; set; }

        public Guid RoomTypeId { get; set; }

        public string RoomTypeName { get; set; }

        public int HotelId { get; set; }

        public string HotelName { get; set; }

        public Guid ReservationId { get; set; }

        public DateTime ReservationDate { get; set; }
    }
}
