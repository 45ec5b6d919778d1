/*
 * A plug-in that can be started with arguments and stopped.
 */
using System;

namespace Syvidex.Extensibility.Services
{
	public interface IServicePlugin : IPlugin, IDisposable
	{
		void Start(object[] args);
		void Stop();
	}
}
