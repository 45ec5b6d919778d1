/*
 * Error payload: title, numeric status, detail, trace id, and Errors mapping each key to its
 * messages.
 */
using System;
using System.Collections.Generic;

namespace GARRETRA.DataService
{
    public class ProblemDetails
    {
        public string Title { get; set; }

        public int Status { get; set; }

        public string Detail { get; set; }

        public string TraceId { get; set; }

        public IDictionary<string, IEnumerable<string>> Errors { get; set; }
    }
}
