namespace Syvidex.Extensibility.Events
{
	/// <summary>
	/// An event delivered to IEventHandler.
	/// </summary>
	public class Event
	{
	}
}
