/*
 * Carries a command name, its arguments and the script context to an event handler, which answers
 * through ReturnValue and IsValidCommand. These start as an empty string and false until a handler
 * sets them.
 */
using System;

namespace Syvidex.Scripting
{
    public class ScriptStatementEventArgs : EventArgs
    {
        public ScriptStatementEventArgs(string command, IArguments args, ScriptContext context)
        {
            Command = command;
            Arguments = args;
            Context = context;
            ReturnValue = string.Empty;
            IsValidCommand = false;
        }

        public string Command { get; private set; }
        public IArguments Arguments { get; private set; }
        public ScriptContext Context { get; private set; }

        public object ReturnValue { get; set; }
        public bool IsValidCommand { get; set; }
    }
}
