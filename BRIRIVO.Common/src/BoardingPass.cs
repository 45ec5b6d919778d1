using System;
using System.Collections.Generic;
using System.Globalization;

namespace BRIRIVO.Common
{
    /// <summary>
    /// A bar-coded boarding pass in the IATA "M" format: a fixed-width header, then for each leg
    /// fixed-width mandatory fields followed by a variable-size block whose length is given in hex.
    /// </summary>
    public class BoardingPass
    {
        public string PassengerName { get; set; }
        public string TicketNumber { get; set; }
        public IEnumerable<Leg> Legs => _legs;

        private readonly List<Leg> _legs = new List<Leg>();

        public static BoardingPass Parse(string data)
        {
            // Scanners often pass the terminating CR/LF along with the data.
            data = data?.TrimEnd('\r', '\n');
            if (string.IsNullOrEmpty(data) || data.Length < 60 || data[0] != 'M' || data[1] < '1' || data[1] > '9')
                throw new BoardingPassException("Not a bar-coded boarding pass");

            var bp = new BoardingPass { PassengerName = data.Substring(2, 20).Trim() };
            var legCount = data[1] - '0';
            var pos = 23;
            for (var i = 0; i < legCount; i++)
            {
                if (pos + 37 > data.Length)
                    throw new BoardingPassException("Boarding pass is too short for " + legCount + " legs");
                bp._legs.Add(new Leg(bp)
                {
                    PNR = data.Substring(pos, 7).Trim(),
                    FromAirport = data.Substring(pos + 7, 3).Trim(),
                    ToAirport = data.Substring(pos + 10, 3).Trim(),
                    Carrier = data.Substring(pos + 13, 3).Trim(),
                    FlightNumber = data.Substring(pos + 16, 5).Trim(),
                    DateOfFlight = data.Substring(pos + 21, 3).Trim(),
                    CompartmentCode = data.Substring(pos + 24, 1).Trim(),
                    CheckinSequenceNumber = data.Substring(pos + 29, 5).Trim(),
                });
                var size = ParseHex(data, pos + 35);
                pos += 37;
                if (pos + size > data.Length)
                    throw new BoardingPassException("Boarding pass leg " + (i + 1) + " is truncated");
                if (i == 0)
                    bp.TicketNumber = ReadTicketNumber(data.Substring(pos, size));
                pos += size;
            }
            return bp;
        }

        public static bool TryParse(string data, out BoardingPass boardingPass)
        {
            try
            {
                boardingPass = Parse(data);
                return true;
            }
            catch (BoardingPassException)
            {
                boardingPass = null;
                return false;
            }
        }

        /// <summary>
        /// The first leg's variable block starts with '>', the version, and the hex size of the
        /// unique part; the repeated part follows with its own hex size, then airline numeric code (3)
        /// and document serial number (10), which together are the ticket number.
        /// </summary>
        private static string ReadTicketNumber(string block)
        {
            if (block.Length < 4 || block[0] != '>')
                return null;
            var pos = 4 + ParseHex(block, 2);
            if (pos + 2 > block.Length)
                return null;
            var size = ParseHex(block, pos);
            if (size < 13 || pos + 2 + 13 > block.Length)
                return null;
            var ticket = block.Substring(pos + 2, 13).Trim();
            return ticket.Length == 0 ? null : ticket;
        }

        private static int ParseHex(string data, int pos)
        {
            if (pos + 2 > data.Length || !int.TryParse(data.Substring(pos, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out var value))
                throw new BoardingPassException("Invalid field size at position " + pos);
            return value;
        }

        public class Leg
        {
            public Leg(BoardingPass boardingPass)
            {
                BoardingPass = boardingPass;
            }

            public BoardingPass BoardingPass { get; }
            public string FromAirport { get; set; }
            public string ToAirport { get; set; }
            public string Carrier { get; set; }
            public string FlightNumber { get; set; }
            /// <summary>
            /// Day of the year, e.g. "032" for 1 February.
            /// </summary>
            public string DateOfFlight { get; set; }
            public string CheckinSequenceNumber { get; set; }
            public string CompartmentCode { get; set; }
            public string PNR { get; set; }

            /// <summary>
            /// Carrier and flight number padded to four digits, e.g. "SK0012".
            /// </summary>
            public string FlightCode => Carrier + PaddedFlightNumber;
            public string FlightCodeWithHyphen => Carrier + "-" + PaddedFlightNumber;
            public string FlightCodeWithSpace => Carrier + " " + PaddedFlightNumber;

            private string PaddedFlightNumber => (FlightNumber ?? string.Empty).PadLeft(4, '0');
        }
    }

    public class BoardingPassException : Exception
    {
        public BoardingPassException(string message) : base(message)
        {
        }
    }
}
