/*
 * Opens, closes and reports a connection and exposes its Stream. IsConnected is obsolete in favour
 * of IsOpen.
 */
using System;

namespace Syvidex.IO
{
	public interface IConnectionController
	{
		void Open();
		void Close();
		System.IO.Stream GetStream();
		bool IsOpen { get; }

		[Obsolete("Use IConnectionController.IsOpen")]
		bool IsConnected { get; }
	}
}
