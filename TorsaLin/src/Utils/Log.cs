/*
 * Static logging front end. Each level method funnels into DoLog, which formats the message,
 * stamps it with the local time and level, attaches the exception text if one was given, and hands
 * the LogEvent to OnLog. With no OnLog handler nothing happens, and DoLog never throws to its
 * caller.
 */
using System;

namespace TorsaLin.Utils
{
    public static class Log
    {
        #region Public fields and properties
        /// <summary>
        /// A public delegate field rather than an event: assigning it replaces any earlier handler,
        /// and any code can invoke or clear it.
        /// </summary>
        public static Action<LogEvent> OnLog;
        #endregion

        #region Public functions
        public static void Debug(string message, params object[] args)
        {
            DoLog(TorsaLin.Utils.LogLevel.Debug, null, message, args);
        }
        public static void Info(string message, params object[] args)
        {
            DoLog(TorsaLin.Utils.LogLevel.Info, null, message, args);
        }
        public static void Warn(string message, params object[] args)
        {
            DoLog(TorsaLin.Utils.LogLevel.Warn, null, message, args);
        }
        public static void Warn(Exception x, string message, params object[] args)
        {
            DoLog(TorsaLin.Utils.LogLevel.Warn, x, message, args);
        }
        public static void Error(string message, params object[] args)
        {
            DoLog(TorsaLin.Utils.LogLevel.Error, null, message, args);
        }
        public static void Error(Exception x, string message, params object[] args)
        {
            DoLog(TorsaLin.Utils.LogLevel.Error, x, message, args);
        }
        #endregion

        #region Privates
        private static void DoLog(LogLevel level, Exception exception, string message, params object[] args)
        {
            try
            {
                // Formatting runs only when arguments are given, so a message with literal braces
                // and no args passes through unchanged. With args, bad placeholders throw
                // FormatException; the catch below swallows it and the entry is lost.
                if (args.Length > 0)
                {
                    message = string.Format(message, args);
                }
                LogEvent e = new LogEvent
                {
                    Message = message,
                    Level = level,
                    LogDate = DateTime.Now,
                };
                if (exception != null)
                {
                    // Stored as ToString text, which includes the type, message and stack trace.
                    e.Exception = exception.ToString();
                }
                // Exceptions thrown by the handler are swallowed by the same catch.
                OnLog?.Invoke(e);
            }
            catch (Exception) { }
        }
        #endregion
    }
}
