/*
 * Checks that Crontab expressions yield occurrences only inside the start/end window, and that a
 * search starting at DateTime.MinValue ends.
 */
using System;
using System.Linq;
using Syvidex.Tools;
using Xunit;

namespace BrinoRix.Tests.Syvidex
{
    public class CrontabTests
    {
        [Fact]
        public void NextOccurrences_FollowStepsAndRanges()
        {
            var start = new DateTime(2024, 3, 4, 10, 0, 30);

            var steps = new Crontab("5/15 10-11 * * *").GetNextOccurrences(start, start.AddHours(1));
            // The end is 11:00:30, so hour 11 adds nothing, and 10:05 is the first match because
            // 5/15 starts at minute 5.
            Assert.Equal(new[] { 5, 20, 35, 50 }, steps.Select(d => d.Minute));

            // 2024-03-04 is a Monday; the next Saturday at 03:00 is 2024-03-09.
            Assert.Equal(new DateTime(2024, 3, 9, 3, 0, 0), new Crontab("0 3 * * SAT").GetNextOccurrence(start, start.AddDays(14)));
            Assert.Null(new Crontab("0 3 * FEB *").GetNextOccurrence(start, start.AddDays(14)));
            Assert.Throws<Exception>(() => new Crontab("61 * * * *"));
        }

        [Fact]
        public void NextOccurrences_FromMinValue_Finish()
        {
            var end = new DateTime(2024, 1, 1);

            var r = new Crontab("30 2 1 1 *").GetNextOccurrences(DateTime.MinValue, end);
            // Jan 1 at 02:30 occurs once in each of the years 1 to 2023, and the 2024 occurrence
            // falls after the midnight end.
            Assert.Equal(2023, r.Count);
            Assert.Equal(DateTime.MinValue, new Crontab("").GetNextOccurrence(DateTime.MinValue, end));
        }
    }
}
