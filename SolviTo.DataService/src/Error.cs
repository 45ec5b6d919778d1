/*
 * Holds four text fields describing an error: the message, the exception message and type, and the
 * stack trace.
 */
namespace SolviTo.DataService
{

    internal class Error
    {
        public string Message { get; set; }
        public string ExceptionMessage { get; set; }
        public string ExceptionType { get; set; }
        public string StackTrace { get; set; }
    }
}
