/*
 * Holds one room type at one hotel with its free count in Available; RoomTypeCategory may be null.
 */
using System;

namespace GARRETRA.DataService.Api.HotelRoom
{
    public class AvailableRoom
    {
        public Guid RoomTypeId { get; set; }

        public string RoomTypeName { get; set; }

        public int? RoomTypeCategory { get; set; }

        public int HotelId { get; set; }

        public string HotelName { get; set; }

        public int Available { get; set; }
    }
}
