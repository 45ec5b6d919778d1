/*
 * Plain record of one log entry. Exception holds the exception's text rather than the object, and
 * DoLog leaves it null when no exception was passed.
 */
using System;

namespace TorsaLin.Utils
{
    public class LogEvent
    {
        #region Public properties
        public String Message { get; set; }
        public LogLevel Level { get; set; }
        public DateTime LogDate { get; set; }
        public String Exception { get; set; }
        #endregion
    }
}
