/*
 * A disposable plug-in that is initialised with a context and then exposes it through Context.
 */
using System;

namespace Syvidex.Extensibility
{
	public interface IPlugin : IDisposable
	{
		IPluginContext Context { get; }

		void Initialize(IPluginContext context);
	}
}
