/*
 * Exception carrying a DataServiceExceptionCode; each constructor chains down to the last one,
 * which alone stores the code.
 */
using System;

namespace GARRETRA.DataService
{
    public class DataServiceException : Exception
    {
        public DataServiceExceptionCode ExceptionCode { get; private set; }

        public DataServiceException(DataServiceExceptionCode exceptionCode) : this(exceptionCode, (Exception)null)
        {

        }
        /// <summary>
        /// Default message shows the code's name and its decimal value in four digits, e.g.
        /// VersionConflict (0x10) gives "Data Service Exception: VersionConflict (0016)".
        /// </summary>
        public DataServiceException(DataServiceExceptionCode exceptionCode, Exception innerException) : this(exceptionCode, $"Data Service Exception: {exceptionCode} ({(Int32)exceptionCode:D4})", innerException)
        {
            
        }
        public DataServiceException(DataServiceExceptionCode exceptionCode, string message) : this(exceptionCode, message, null)
        {

        }
        public DataServiceException(DataServiceExceptionCode exceptionCode, string message, Exception innerException) : base(message, innerException)
        {
            ExceptionCode = exceptionCode;
        }
    }
}
