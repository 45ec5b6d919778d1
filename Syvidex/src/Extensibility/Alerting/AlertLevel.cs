namespace Syvidex.Extensibility.Alerting
{
	/// <summary>
	/// A lower value means a more severe alert, and None (0) means no level.
	/// </summary>
	public enum AlertLevel : int
	{
		/// <summary> Brak. </summary>
		None = 0,

		Critical = 1,

		/// <summary>
		/// Błąd.
		/// </summary>
		Error = 2,

		/// <summary>
		/// Ostrzeżenie.
		/// </summary>
		Warning = 3,

		/// <summary>
		/// Informacja.
		/// </summary>
		Information = 4,

		/// <summary>
		/// Dodatkowe informacje.
		/// </summary>
		Details = 5,

		/// <summary>
		/// Debug.
		/// </summary>
		Debug = 6,
	}
}
