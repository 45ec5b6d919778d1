namespace Syvidex.Extensibility.Events
{
	public interface IEventHandler
	{
		void HandleEvent(Event e);
	}

	/// <summary>
	/// Named events are delivered to every handler subscribed to that name.
	/// </summary>
	public interface IEventManager
	{
		/// <summary>
		/// Wysyłanie zdarzenia o danej nazwie.
		/// </summary>
		/// <param name="name">Nazwa zdarzenia.</param>
		/// <param name="value">Wartość.</param>
		void Send(string name, object value);

		/// <summary>
		/// Zapisywanie się na zdarzenie o danej nazwie.
		/// </summary>
		/// <param name="name">Nazwa zdarzenia.</param>
		/// <param name="handler">Obsługa zdarzenia.</param>
		void Subscribe(string name, IEventHandler handler);

		/// <summary>
		/// Wypisywanie się ze zdarzenia o danej nazwie.
		/// </summary>
		/// <param name="name">Nazwa zdarzenia.</param>
		/// <param name="handler">Obsługa zdarzenia.</param>
		void Unsubscribe(string name, IEventHandler handler);
	}
}
