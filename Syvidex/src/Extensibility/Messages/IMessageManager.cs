/*
 * Named messages: Send publishes a value under a name, and Subscribe and Unsubscribe add or remove
 * an Action<Message> for that name.
 */
using System;

namespace Syvidex.Extensibility.Messages
{
    public interface IMessageManager
    {
		void Send(string name, object value);
		void Subscribe(string name, Action<Message> messageHandler);
		void Unsubscribe(string name, Action<Message> messageHandler);
	}
}
