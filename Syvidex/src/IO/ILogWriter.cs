/*
 * Disposable log sink whose writes carry a context object. GetContext returns an ILogContext bound
 * to one context, and DefaultContext supplies a ready-made one.
 */
using System;

namespace Syvidex.IO
{
	public interface ILogWriter : IDisposable
	{
		void Write(object context, string message, params object[] args);
		void Write(object context, string message);
		void Write(object context, Exception x);
		void Write(object context, byte[] message);
		ILogContext GetContext(object context);
		ILogContext DefaultContext { get; }
	}
}
