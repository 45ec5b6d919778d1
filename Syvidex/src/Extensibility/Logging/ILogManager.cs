using System;

namespace Syvidex.Extensibility.Logging
{
	/// <summary>
	/// The ordering matches AlertLevel, and a lower value is more severe.
	/// </summary>
	public enum LogLevel : int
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
		Debug = 6
	}

	public interface ILogManager
	{
		void Write(LogLevel level, string message, params object[] args);
		void Write(LogLevel level, string message);
		void Write(LogLevel level, Exception x);
		void Write(string message, params object[] args);
		void Write(string message);
		void Write(Exception x);
	}
}
