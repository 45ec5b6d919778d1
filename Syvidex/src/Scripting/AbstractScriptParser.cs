namespace Syvidex.Scripting
{
	/// <summary>
	/// Base of the script parsers: holds the variables and asks the UnknownIdentifier event for
	/// identifiers it does not know.
	/// </summary>
	public abstract class AbstractScriptParser
	{
		private VariableCollection variables = new VariableCollection();

		public event UnknownIdentifierEventHandler UnknownIdentifier;

		protected AbstractScriptParser() { }

		protected AbstractScriptParser(params Variable[] vars)
		{
			if (vars != null)
				foreach (Variable v in vars)
					variables.Add(v);
		}

		public VariableCollection Variables
		{
			get { return variables; }
		}

		public abstract string Parse(string script);

		/// <summary>
		/// Raises UnknownIdentifier; gives null when no handler sets a value.
		/// </summary>
		protected object GetValueForUnknownIdentifier(string identifier)
		{
			UnknownIdentifierEventArgs e = new UnknownIdentifierEventArgs(identifier);
			if (UnknownIdentifier != null)
				UnknownIdentifier(this, e);
			return e.Value;
		}
	}
}
