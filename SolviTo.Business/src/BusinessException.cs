/*
 * Exception that carries a BusinessError code and by default puts the code in brackets in front of
 * its message.
 */
using System;

namespace SolviTo.Business
{
	public class BusinessException : Exception
	{
		public BusinessError BusinessError { get; }

		public BusinessException(BusinessError code) : base($"[{code}]")
		{
			BusinessError = code;
		}

		/// <summary>
		/// When skipCodeInMessage is true, the message is used as given, but the code is still kept
		/// in BusinessError.
		/// </summary>
		public BusinessException(BusinessError code, string message, bool skipCodeInMessage = false) : base(skipCodeInMessage ? message : $"[{code}] {message}")
		{
			BusinessError = code;
		}
	}
}
