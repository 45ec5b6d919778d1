/*
 * Maps one flight and passenger row to the Flight table with an auto-incremented ID, a BussID
 * integer and text fields such as PNR and DateOfFlight. Header and Details build display strings
 * and are not stored.
 */
namespace Module.SylaTor
{
	using SQLite;

	[Table("Flight")]
	public class Flight
	{
		[PrimaryKey, AutoIncrement]
		public int ID { get; set; }

		public int BussID { get; set; }

		public string Carrier { get; set; }

		public string CompartmentCode { get; set; }

		public string FlightNumber { get; set; }

		public string FromAirport { get; set; }


		public string PNR { get; set; }

		public string ToAirport { get; set; }


		public string DateOfFlight { get; set; }

		public string CheckinSequenceNumber { get; set; }

		public string PassengerName { get; set; }

		public string Serial { get; set; }

		[Ignore]
		public string Header => $"{PassengerName}";

		[Ignore]
		public string Details => $"{Carrier}{FlightNumber} {PNR}";
	}
}
