/*
 * What a plug-in receives: its ID, description and message manager.
 */
using System;
using Syvidex.Extensibility.Messages;

namespace Syvidex.Extensibility
{
	public interface IPluginContext
	{
		Guid ID { get; }
		IPluginDescription Description { get; }
		IMessageManager Messages { get; }
	}
}
