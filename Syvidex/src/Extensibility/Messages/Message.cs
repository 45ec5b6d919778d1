namespace Syvidex.Extensibility.Messages
{
	/// <summary>
	/// A message delivered to subscribers of IMessageManager.
	/// </summary>
	public class Message
	{
	}
}
