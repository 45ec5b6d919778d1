/*
 * Result envelope serialized with Json.NET. Every constructor sets StatusCode. The business-error
 * and POS-error constructors fix it to BusinessError or PosError and store the error, while the
 * parameterless form means Success. Response<T> adds a Content payload to the same envelope.
 */
using SolviTo.Business;
using SolviTo.Pos;
using Newtonsoft.Json;

namespace SolviTo.DataService
{
    public class Response
    {
        public Response() : this(ResponseStatusCode.Success)
        { }

        /// <summary>
        /// Chains on with a null message, so Message is only filled when the caller passes one.
        /// </summary>
        public Response(ResponseStatusCode statusCode) : this(statusCode, null)
        { }

        public Response(ResponseStatusCode statusCode, string message)
        {
            StatusCode = statusCode;
            Message = message;
        }

        /// <summary>
        /// BusinessError is set and PosError stays null here; the constructor below does the
        /// reverse for POS errors.
        /// </summary>
        public Response(BusinessError businessError, string message)
        {
            StatusCode = ResponseStatusCode.BusinessError;
            BusinessError = businessError;
            Message = message;
        }

        public Response(PosError posError, string message)
        {
            StatusCode = ResponseStatusCode.PosError;
            PosError = posError;
            Message = message;
        }

        /// <summary>
        /// The Order values lay out the JSON as StatusCode, BusinessError, PosError, then Message.
        /// </summary>
        [JsonProperty(Order = 1)]
        public ResponseStatusCode StatusCode { get; set; }

        [JsonProperty(Order = 2)]
        public BusinessError BusinessError { get; set; }

        [JsonProperty(Order = 3)]
        public PosError PosError { get; set; }

        [JsonProperty(Order = 4)]
        public string Message { get; set; }
    }

    public class Response<T> : Response
    {
        /// <summary>
        /// Goes through the status-only constructor, so Message and both error members stay null
        /// here.
        /// </summary>
        public Response(ResponseStatusCode statusCode, T content) : base(statusCode)
        {
            Content = content;
        }

        [JsonProperty(Order = 4)]
        public T Content { get; set; }
    }
}
