/*
 * One logged work period on a product: the start time, an optional stop time, the time used as a
 * TimeSpan, and the user name. UsedTime is a stored value, not worked out from StartTime and
 * StopTime.
 */
using System;

namespace SolviTo.DataService.Models.Ticket
{
    public class Work
    {
        public int ID { get; set; }
        public string Product { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime? StopTime { get; set; }
        public TimeSpan UsedTime { get; set; }
        public string UserName { get; set; }
    }
}
