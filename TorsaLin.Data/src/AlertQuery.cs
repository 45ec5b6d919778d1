/*
 * Four integer lists for filtering alerts; none is initialized, so each starts null.
 */
using System.Collections.Generic;

namespace TorsaLin.Data
{
    public class AlertQuery
    {
        public List<int> Priorities { get; set; }

        public List<int> Stocks { get; set; }

        public List<int> Types { get; set; }

        public List<int> Icons { get; set; }
    }
}
