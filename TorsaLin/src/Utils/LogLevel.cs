/*
 * Log severities, numbered from Error as 0 up to Debug as 3.
 */
namespace TorsaLin.Utils
{
    public enum LogLevel
    {
        Error,
        Warn,
        Info,
        Debug,
    }
}
