/*
 * Persists one bus record in the Buss SQLite table, keyed by a caller-assigned ID with no
 * auto-increment. DelayReason and the display strings are skipped by the table mapping, and reads
 * through Database fill DelayReason from DelayReasonID.
 */
namespace Module.SylaTor
{
	using TorsaLin.Data.Objects;
	using SQLite;
	using System;

	[Table("Buss")]
	public class Buss
	{
		/// <summary>
		/// Gets or sets the ID.
		/// </summary>
		[PrimaryKey]
		public int ID { get; set; }

		/// <summary>
		/// Stored key of the delay reason; the option object itself is not saved.
		/// </summary>
		public string DelayReasonID { get; set; }
		[Ignore]
		public TransactionOption DelayReason { get; set; }

		public string Source { get; set; }

		public string Destination { get; set; }

		public int BussNr { get; set; }
		public string RegNr { get; set; }

		public string Comment { get; set; }

		public int Seats { get; set; }
		public int ChildSeats { get; set; }

		public string Phone { get; set; }

		public DateTime? Departure { get; set; }
		public DateTime? Arrival { get; set; }

		[Ignore]
		public string Header => $"Buss number {BussNr} – {RegNr}";

		[Ignore]
		public string Details => $"{DelayReason?.Name}: {Source} to {Destination}";

		public override string ToString()
		{
			return $"{ID}, {DelayReason?.Name}, {Source}, {Destination}";
		}
	}
}
