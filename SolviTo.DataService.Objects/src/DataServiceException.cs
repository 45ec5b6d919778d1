/*
 * Exception that carries a DataServiceExceptionCode. The four constructors chain into one another
 * and end in the base Exception constructor with a message and an optional inner exception. That
 * last constructor stores the code.
 */
using System;

namespace SolviTo.DataService
{
    public class DataServiceException : Exception
    {
        public DataServiceExceptionCode ExceptionCode { get; private set; }

        public DataServiceException(DataServiceExceptionCode exceptionCode) : this(exceptionCode, (Exception)null)
        { }

        /// <summary>
        /// When no message is given, the text is built from the code's name and its numeric value
        /// padded to four digits. For example, a code with value 42 ends in "(0042)".
        /// </summary>
        public DataServiceException(DataServiceExceptionCode exceptionCode, Exception innerException) : this(exceptionCode, String.Format("Data Service Exception: {0} ({1:D4})", exceptionCode, (int)exceptionCode), innerException)
        { }
        
        public DataServiceException(DataServiceExceptionCode exceptionCode, string message) : this(exceptionCode, message, null)
        { }

        public DataServiceException(DataServiceExceptionCode exceptionCode, string message, Exception innerException) : base(message, innerException)
        {
            ExceptionCode = exceptionCode;
        }
    }
}
