/*
 * Turns a five-field cron expression into one list of allowed integers per field and finds the
 * minutes in a time window that satisfy all five lists. The constructor upper-cases and splits the
 * text, and each field is expanded by ParseItem; fields left out count as "*". GetOccurrences
 * walks minute by minute from the truncated start, skipping whole days or hours that cannot match,
 * and GetNextOccurrences and GetNextOccurrence call it with an unlimited or single-result cap.
 * ToString writes the lists back as text, printing "*" for a field whose list has the full count.
 */
using System;
using System.Linq;
using System.Collections.Generic;


namespace Syvidex.Tools
{
    /// <summary>
    /// Cron job scheduler.
    /// Format: <minute> <hour> <day> <month> <weekday>
    /// </summary>
    public class Crontab
    {
        private List<int> minutes;
        private List<int> hours;
        private List<int> days;
        private List<int> months;
        private List<int> weekdays;

        public Crontab(string value)
        {
            // Upper-casing lets lowercase names such as "jan" or "mon" match the name tables.
            var fields = value.Trim().ToUpper().Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);

            minutes = ParseItem(fields.Length > 0 ? fields[0] : "*",0,59);
            hours = ParseItem(fields.Length > 1 ? fields[1] : "*",0,23);
            days = ParseItem(fields.Length > 2 ? fields[2] : "*",1,31);
            // The leading empty name makes each index equal the month number, so "MAR" resolves to
            // 3. Weekday names start at SUN = 0, matching the DayOfWeek numbers used by Evaluate.
            months = ParseItem(fields.Length > 3 ? fields[3] : "*",1,12,new string[]{"","JAN","FEB","MAR","APR","MAY","JUN","JUL","AUG","SEP","OCT","NOV","DEC"});
            weekdays = ParseItem(fields.Length > 4 ? fields[4] : "*",0,6,new string[]{"SUN","MON","TUE","WED","THU","FRI","SAT"});
            
        }

        private List<int> ParseItem(
            string item, int minValue, int maxValue, 
            string[] namedValues = null)
        {
            var r = new List<int>();
            
            // Every value in the field's range, e.g. hours gives 0 through 23.
            if (item == "*")
            {
                for (int i = minValue; i <= maxValue; i++)
                {
                    r.Add(i);
                }
            }
            else if (item.Contains("/"))
            {
                // base/interval
                var part = item.Split('/');
                var baseItem = ParseItem(part[0], minValue, maxValue, namedValues);

                int interval = 1;
                // A missing, non-numeric or non-positive step such as "5/" or "5/0" falls back to
                // 1.
                if (part.Length < 1 || !int.TryParse(part[1], out interval) || interval < 1)
                {
                    interval = 1;
                }

                if (baseItem.Count() > 0)
                {
                    // A single start value ("5/15") runs to the end of the field's range.
                    var bfirst = baseItem.First();
                    // "5/15" on minutes has a single base value with no dash, so it runs 5, 20,
                    // 35, 50. "10-20/5" keeps the range end: 10, 15, 20.
                    var blast = baseItem.Count == 1 && !part[0].Contains("-") ? maxValue : baseItem.Last();

                    for (int i = bfirst; i <= blast; i+= interval )
                    {
                        r.Add(i);
                    }
                }
            }
            else if (item.Contains("-"))
            {
                var part = item.Split('-');
                int fbeg = minValue;
                int fend = maxValue;
                // An unparsable or out-of-range start becomes the minimum and the end becomes the
                // maximum, so hours "20-30" gives 20..23. If the start is greater than the end,
                // the list is empty and the field never matches.
                if (part.Length < 1 || !int.TryParse(part[0], out fbeg) || fbeg < minValue || fbeg > maxValue)
                {
                    fbeg = minValue;
                }

                if (part.Length < 1 || !int.TryParse(part[1], out fend) || fend < minValue || fend > maxValue)
                {
                    fend = maxValue;
                }

                for (int i = fbeg; i <= fend; i++)
                {
                    r.Add(i);
                }
            }
            else if (item.Contains(","))
            {
                var part = item.Split(',');

                foreach (var ix in part)
                {
                    int v = 0;
                    if (!int.TryParse(ix, out v))
                    {
                        if (namedValues != null && namedValues.Contains(ix))
                        {
                            // A name becomes its table index, so weekdays "MON,WED" gives 1 and 3.
                            // Any value outside the field's range throws with the whole item in
                            // the message.
                            v = Array.IndexOf(namedValues,ix);
                        }
                    }

                    if (v >= minValue && v <= maxValue)
                    {
                        r.Add(v);
                    }
                    else
                    {
                        throw new Exception($"Value out of range ({item}).");
                    }
                }
            }
            else
            {
                int v = 0;
                if (!int.TryParse(item, out v))
                {
                    if (namedValues != null && namedValues.Contains(item))
                    {
                        // A single name works the same way, e.g. month "JUL" becomes 7. A number
                        // outside the range, such as minute 60, throws.
                        v = Array.IndexOf(namedValues, item);
                    }
                }

                if (v >= minValue && v <= maxValue)
                {
                    r.Add(v);
                }
                else
                {
                    throw new Exception($"Value out of range ({item}).");
                }
            }

            return r;
        }

        /// <summary>
        /// Day of month and weekday must both match, so "0 0 13 * FRI" hits only Fridays that fall
        /// on the 13th.
        /// </summary>
        private bool Evaluate(DateTime time)
        {
            if (!months.Contains(time.Month))
                    return false;

            if (!days.Contains(time.Day))
                    return false;

            if (!weekdays.Contains((int)time.DayOfWeek))
                    return false;

            if (!hours.Contains(time.Hour))
                    return false;

            if (!minutes.Contains(time.Minute))
                return false;

            return true;
        }

        /// <summary>
        /// Get scheduled date/time between specified interval.
        /// </summary>
        public List<DateTime> GetNextOccurrences(DateTime startTime, DateTime endTime)
        {
            // With int.MaxValue as the cap, every matching minute in [startTime, endTime) is
            // returned.
            return GetOccurrences(startTime, endTime, int.MaxValue);
        }

        private List<DateTime> GetOccurrences(DateTime startTime, DateTime endTime, int maxCount)
        {
            var r = new List<DateTime>();
            // Seconds are dropped, so a start of 10:05:30 is tested from 10:05:00.
            var d = new DateTime(startTime.Year, startTime.Month, startTime.Day, startTime.Hour, startTime.Minute, 0);

            // The end is exclusive. Days and hours that cannot match are skipped whole, so a start
            // far in the past (DateTime.MinValue) does not step through every minute.
            while(d < endTime && r.Count < maxCount)
            {
                if (!months.Contains(d.Month) || !days.Contains(d.Day) || !weekdays.Contains((int)d.DayOfWeek))
                {
                    // Jumps to midnight of the next day, so non-matching days cost one step each.
                    d = d.Date.AddDays(1);
                    continue;
                }
                if (!hours.Contains(d.Hour))
                {
                    // Jumps to the next whole hour, e.g. 10:37 in a disallowed hour moves to
                    // 11:00.
                    d = d.Date.AddHours(d.Hour + 1);
                    continue;
                }
                // Month, day, weekday and hour already match here, so in effect only the minute
                // decides.
                if (Evaluate(d))
                {
                    r.Add(d);
                }
                d = d.AddMinutes(1);
            }

            return r;
        }

        /// <summary>
        /// Get first scheduled date/time between specified interval.
        /// </summary>
        public DateTime? GetNextOccurrence(DateTime startTime, DateTime endTime)
        {
            // Stops at the earliest occurrence.
            var r = GetOccurrences(startTime, endTime, 1);
         
            // Null means no matching minute before endTime.
            if (r.Count > 0)
            {
                return r[0];
            }

            return null;
        }

        private string FormatList(List<int> list, int full = 0)
        {
            if (list.Count == full)
                return "*";
            else
                return string.Join(",",list);
        }

        /// <summary>
        /// Return cron jobs string format.
        /// </summary>
        public override string ToString()
        {
            // The full counts 60, 24, 31, 12 and 7 are the sizes of each field's "*" expansion.
            return
                $"{FormatList(minutes,60)} {FormatList(hours,24)} {FormatList(days,31)} {FormatList(months,12)} {FormatList(weekdays,7)}";
        }
    }
}
