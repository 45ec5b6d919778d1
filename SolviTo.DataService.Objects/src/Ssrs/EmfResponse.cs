/*
 * Report result as a list of page byte arrays plus a landscape flag.
 */
namespace SolviTo.DataService.Ssrs
{
    using System.Collections.Generic;

    public class EmfResponse
    {
        public List<byte[]> Pages { get; set; }
        public bool Landscape { get; set; }

        public EmfResponse()
        { }
    }
}
