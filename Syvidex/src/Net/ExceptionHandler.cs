/*
 * Callback that reports an exception together with its sender.
 */
using System;

namespace Syvidex.Net
{
	public delegate void ExceptionHandler(object sender, Exception x);
}
