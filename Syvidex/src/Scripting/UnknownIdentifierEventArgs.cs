using System;

namespace Syvidex.Scripting
{
	/// <summary>
	/// Data of the UnknownIdentifier event: a handler may set Value for the identifier.
	/// </summary>
	public class UnknownIdentifierEventArgs : EventArgs
	{
		public UnknownIdentifierEventArgs(string identifier)
		{
			Identifier = identifier;
		}

		public string Identifier { get; private set; }
		public object Value { get; set; }
	}
}
