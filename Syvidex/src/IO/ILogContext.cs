/*
 * Log writer bound to one context: it writes messages, format arguments, exceptions or raw bytes.
 */
using System;

namespace Syvidex.IO
{
	public interface ILogContext
	{
		void Write(string message, params object[] args);
		void Write(string message);
		void Write(Exception x);
		void Write(byte[] message);
	}
}
