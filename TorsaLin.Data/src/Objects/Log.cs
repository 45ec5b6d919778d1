/*
 * Holds one log entry with date, message, level and exception text, under an auto-incremented ID.
 */
using System;
using TorsaLin.Utils;
using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("Log")]
    public class Log
    {
        /// <summary>
        /// Defaults to the creation time, so a new entry carries a timestamp even if the caller
        /// never sets one.
        /// </summary>
        private DateTime _date = DateTime.Now;
        [AutoIncrement, PrimaryKey]
        public int LogID { get; set; }

        public DateTime Date
        {
            get { return _date.ToLocalTime(); }
            set
            {
                // Unspecified values are marked Local; otherwise ToLocalTime in the getter would
                // treat them as UTC and shift them.
                if (value.Kind == DateTimeKind.Unspecified)
                    _date = DateTime.SpecifyKind(value, DateTimeKind.Local);
                else
                    _date = value;
            }
        }
        public string Message { get; set; }
        public LogLevel Level { get; set; }
        public string Exception { get; set; }
    }
}
