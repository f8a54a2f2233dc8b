/*
 * Static date and time helpers. They parse strings against fixed invariant-culture formats taken
 * from StringTable, and compute schedule points: first of next or previous month, next week start,
 * next daily time, and seconds until the next listed time. They also test whether a moment lies
 * inside a daily window that may wrap past midnight, and build day names, month names and duration
 * text from StringTable entries. The scheduling methods accept an optional relative moment and
 * otherwise read DateTime.Now. The Time argument supplies Hour, Min, Sec and CompareTo.
 */
using Net2Base.DAO;
using App.Strings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace AcuClient
{
    public class TimeHelper
    {
        #region Parse date methods (locale independent)
        /// <summary>
        /// Tries three invariant-culture formats from StringTable in turn. A parse exception, or a
        /// parsed year of 1900 or less or 3000 or more, just moves on to the next format. It
        /// returns false only after all three fail, and a null argument also ends as false because
        /// the exceptions are swallowed.
        /// </summary>
        public static bool IsValidDate(string dateStr)
        {
            foreach (string format in new string[] {
                StringTable.GR(),
                StringTable.Gr(),
                StringTable.GS()
              }
            )
            {
                try
                {
                    DateTime dt = DateTime.ParseExact(dateStr, format, System.Globalization.CultureInfo.InvariantCulture);

                    if (dt.Year <= 1900 || dt.Year >= 3000)
                        continue;

                    return true;
                }
                catch
                {
                }
            }

            return false;
        }

        /// <summary>
        /// The month rolls over from 12 to 1 and the year increases, so any day in December gives
        /// the first of January of the next year. With no time the result is midnight; otherwise it
        /// uses the Time's hour, minute and second.
        /// </summary>
        public static DateTime FirstOfNextMonth(Time time = null)
        {
            DateTime today = DateTime.Now;
            int year = today.Year;
            int next_month = today.Month + 1;
            if (next_month > 12)
            {
                year = year + 1;
                next_month = 1;
            }
            if (time == null)
            {
                return new DateTime(year, next_month, 1, 0, 0, 0);
            }
            return new DateTime(year, next_month, 1, time.Hour, time.Min, time.Sec);
        }

        /// <summary>
        /// January rolls back to December of the previous year, with the same midnight-or-Time rule
        /// as FirstOfNextMonth.
        /// </summary>
        public static DateTime FirstOfPreviousMonth(Time time = null)
        {
            DateTime today = DateTime.Now;
            int year = today.Year;
            int previous_month = today.Month - 1;
            if (previous_month < 1)
            {
                year = year - 1;
                previous_month = 12;
            }
            if (time == null)
            {
                return new DateTime(year, previous_month, 1, 0, 0, 0);
            }
            return new DateTime(year, previous_month, 1, time.Hour, time.Min, time.Sec);
        }
        /// <summary>
        /// Adds one more day than the whole days between start and time, keeping start's clock
        /// time. Example: start day 1 08:00 and time day 3 10:00 give a difference of 2 days 2
        /// hours, so the result is day 4 08:00. If time is earlier than start by more than
        /// timeZoneShift seconds, start comes back unchanged.
        /// </summary>
        public static DateTime AdvanceDaysUntil(DateTime start, DateTime time, Int32 timeZoneShift = 0)
        {
            TimeSpan diff = time.Subtract(start);
            Int32 days = (Int32)diff.TotalDays;
            if ((diff.TotalSeconds + timeZoneShift) >= 0)
                start = start.AddDays(days + 1);
            return start;
        }
        /// <summary>
        /// Monday == start of week
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime SkipWeekend(DateTime date)
        {
            // Saturday and Sunday both move forward to Monday, keeping the time of day. Weekdays
            // come back unchanged.
            switch (date.DayOfWeek)
            {
                case DayOfWeek.Saturday: return date.AddDays(2);
                case DayOfWeek.Sunday: return date.AddDays(1);
                default: return date;
            }
        }
        /// <summary>
        /// Returning next date into next week at specific hour, minute
        /// Monday == start of week
        /// </summary>
        /// <param name="time"></param>
        /// <param name="relative"></param>
        /// <returns></returns>
        public static DateTime NextWeekStartAt(Time time, DateTime? relative = null)
        {
            DateTime now = relative ?? DateTime.Now;
            DayOfWeek dow = now.DayOfWeek;
            Int32 daysToAdd = 0;
            // Monday counts as the week start only while the target time is still ahead. At or
            // past it, with seconds included, the result moves to next Monday.
            if (dow == DayOfWeek.Monday)
            {
                // if current time has already passed at specified hour and minute than go to next monday
                if (now.Hour > time.Hour || (now.Hour == time.Hour && now.Minute > time.Min) ||
                    (now.Hour == time.Hour && now.Minute == time.Min && now.Second >= time.Sec))
                {
                    daysToAdd = 7;
                }
            }
            else if (dow == DayOfWeek.Sunday)
            {
                daysToAdd = 1;
            }
            else
            {
                // start of the next week will be next monday
                daysToAdd = 8 - (Int32)now.DayOfWeek;
            }
            // DayOfWeek numbers Sunday 0 to Saturday 6, so 8 minus the day lands on Monday:
            // Tuesday (2) adds 6 and Saturday (6) adds 2.
            now = now.AddDays(daysToAdd);
            // Only the date of the shifted moment is kept; hour, minute and second come from time.
            return new DateTime(now.Year, now.Month, now.Day, time.Hour, time.Min, time.Sec);
        }
        /// <summary>
        /// Formats the current date time shifted by the given minutes
        /// </summary>
        /// <param name="minutes"></param>
        /// <returns></returns>
        public static string FormatFutureTime(double minutes)
        {
            // Negative minutes give a past time. The layout is the StringTable.Gs() format string
            // with the date as argument 0.
            DateTime date = DateTime.Now.AddMinutes(minutes);
            return string.Format(StringTable.Gs(), date);
        }
        /// <summary>
        /// Parses the date time string with the invariant culture; an empty string gives 1753-01-01.
        /// </summary>
        /// <param name="date">the date string to convert</param>
        /// <returns></returns>
        public static DateTime ParseDate(string date)
        {
            // Trim runs before any check, so a null argument throws NullReferenceException rather
            // than FormatException.
            date = date.Trim();
            if (date.Length == 0)
                return new DateTime(1753, 1, 1);
            // Any ParseExact failure is rethrown as a FormatException that quotes the input, and
            // the original exception is dropped.
            try
            {
                string format = StringTable.GT();
                return DateTime.ParseExact(date, format, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch
            {
                throw new FormatException(string.Format(StringTable.Gt(), date));
            }
        }
        #endregion

        #region Convert methods (culture variant)

        public static string TodayName()
        {
            return DayName(DateTime.Now);
        }
        public static string DayName(DateTime date)
        {
            // DayOfWeek.ToString gives the enum name, the same English word under every culture.
            // DayOfWeekName reads StringTable instead.
            return date.DayOfWeek.ToString();
        }
        public static string TodayNameLocalized(bool strInShortFormat = false)
        {
            return DayOfWeekName(DateTime.Now, strInShortFormat);
        }
        public static string DayOfWeekName(DateTime date, bool strInShortFormat = false)
        {
            // Each day maps to a pair of StringTable entries: the first when strInShortFormat is
            // false, the second when it is true.
            switch (date.DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    return strInShortFormat == false ? StringTable.GU() : StringTable.Gu();
                case DayOfWeek.Monday:
                    return strInShortFormat == false ? StringTable.GV() : StringTable.Gv();
                case DayOfWeek.Tuesday:
                    return strInShortFormat == false ? StringTable.GW() : StringTable.Gw();
                case DayOfWeek.Wednesday:
                    return strInShortFormat == false ? StringTable.GX() : StringTable.Gx();
                case DayOfWeek.Thursday:
                    return strInShortFormat == false ? StringTable.GY() : StringTable.Gy();
                case DayOfWeek.Friday:
                    return strInShortFormat == false ? StringTable.GZ() : StringTable.Gz();
                case DayOfWeek.Saturday:
                    return strInShortFormat == false ? StringTable.gA() : StringTable.ga();
                default:
                    return StringTable.gB();
            }
        }
        public static string MonthName(DateTime date, bool strInShortFormat = false)
        {
            // A DateTime's Month is 1 to 12, and each month maps to a long and a short StringTable
            // entry chosen by strInShortFormat.
            switch (date.Month)
            {
                case 1:
                    return strInShortFormat == false ? StringTable.gb() : StringTable.gC();
                case 2:
                    return strInShortFormat == false ? StringTable.gc() : StringTable.gD();
                case 3:
                    return strInShortFormat == false ? StringTable.gd() : StringTable.gE();
                case 4:
                    return strInShortFormat == false ? StringTable.ge() : StringTable.gF();
                case 5:
                    return strInShortFormat == false ? StringTable.gf() : StringTable.gG();
                case 6:
                    return strInShortFormat == false ? StringTable.gg() : StringTable.gH();
                case 7:
                    return strInShortFormat == false ? StringTable.gh() : StringTable.gI();
                case 8:
                    return strInShortFormat == false ? StringTable.gi() : StringTable.gJ();
                case 9:
                    return strInShortFormat == false ? StringTable.gj() : StringTable.gK();
                case 10:
                    return strInShortFormat == false ? StringTable.gk() : StringTable.gL();
                case 11:
                    return strInShortFormat == false ? StringTable.gl() : StringTable.gM();
                case 12:
                    return strInShortFormat == false ? StringTable.gm() : StringTable.gN();
                default:
                    return StringTable.gn();
            }
        }

        #endregion

        #region Internal Convert Methods (locale independent)

        /// <summary>
        /// Parses a date with the strict invariant format; an empty string gives DateTime.MinValue.
        /// </summary>
        /// <returns></returns>
        public static DateTime ParseDateStrict(string date)
        {
            // Same trim, empty check and error wrapping as ParseDate, but with the
            // StringTable.GetString174() format, which ParseDateWithPrefix also uses.
            date = date.Trim();
            if (date.Length == 0)
                return DateTime.MinValue;

            try
            {
                string format = StringTable.GetString174();
                return DateTime.ParseExact(date, format, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch
            {
                throw new FormatException(string.Format(StringTable.Gt(), date));
            }
        }
        public static DateTime ParseDateAnyFormat(string dateTimeString)
        {
            // Uses the same three formats as IsValidDate but without the year range check. It
            // returns the first successful parse, so format order decides which reading wins when
            // a string fits more than one. If none fits, it throws FormatException.
            dateTimeString = dateTimeString.Trim();

            string[] formats = {
                StringTable.GR(),
                StringTable.Gr(),
                StringTable.GS()
              };
            foreach (var format in formats)
            {
                try
                {
                    DateTime dt = DateTime.ParseExact(dateTimeString, format, System.Globalization.CultureInfo.InvariantCulture);
                    return dt;
                }
                catch
                {
                }
            }
            throw new FormatException(string.Format(StringTable.Gt(), dateTimeString));

        }

        public static DateTime ParseDateWithPrefix(string date)
        {
            // Puts the StringTable.gO() text in front of the trimmed input before parsing with the
            // GetString174 format, so the caller supplies only what follows that prefix. The error
            // message quotes the input as passed, without the prefix.
            string timeString = StringTable.gO() + date.Trim();
            try
            {
                string format = StringTable.GetString174();
                return DateTime.ParseExact(timeString, format, System.Globalization.CultureInfo.InvariantCulture);
             }
            catch
            {
                throw new FormatException(string.Format(StringTable.go(), date));
            }
        }


        /// <summary>
        /// Displays time in days, hours, minutes and seconds
        /// </summary>
        /// <param name="milliseconds">Time in milliseconds</param>
        /// <returns>String representation of time</returns>
        public static string FormatDuration(double milliseconds)
        {
            const int SecondsInMinute = 60;
            const int SecondsInHour = 60 * SecondsInMinute;
            const int SecondsInDay = 24 * SecondsInHour;

            // The cast cuts off fractions of a second. Example: 90061000 ms is 90061 s, giving 1
            // day (86400), 1 hour (3600), 1 minute (60) and 1 second.
            long totalSeconds = (long)(milliseconds / 1000.0);
            int days = (int)(totalSeconds / SecondsInDay);
            int hours = (int)((totalSeconds - (days * SecondsInDay)) / SecondsInHour);
            int min = (int)((totalSeconds - (days * SecondsInDay) - (hours * SecondsInHour)) / SecondsInMinute);
            int sec = (int)(totalSeconds - (days * SecondsInDay) - (hours * SecondsInHour) - (min * SecondsInMinute));

            StringBuilder sb = new StringBuilder();
            // Leading zero units are left out, but once a larger unit appears every smaller one
            // follows, even at zero: 3600000 ms shows 1 hour, 0 minutes and 0 seconds. Every count
            // other than 1 gets StringTable.gp() appended, and every unit except seconds is
            // followed by StringTable.dq().
            if (days > 0)
            {
                sb.Append(string.Format(StringTable.gP(), days));
                if (days != 1)
                {
                    sb.Append(StringTable.gp());
                }
                sb.Append(StringTable.dq());
            }
            if (days > 0 || hours > 0)
            {
                sb.Append(string.Format(StringTable.gQ(), hours));
                if (hours != 1)
                {
                    sb.Append(StringTable.gp());
                }
                sb.Append(StringTable.dq());
            }
            if (days > 0 || hours > 0 || min > 0)
            {
                sb.Append(string.Format(StringTable.gq(), min));
                if (min != 1)
                {
                    sb.Append(StringTable.gp());
                }
                sb.Append(StringTable.dq());
            }
            // Seconds are always written, so 0 ms yields the seconds text alone.
            sb.Append(string.Format(StringTable.gR(), sec));
            if (sec != 1)
            {
                sb.Append(StringTable.gp());
            }
            return sb.ToString();

        }
        #endregion

        #region date/time conversion utility

        /// <summary>
        /// Returns number of seconds till the next scheduled time of the day, based on current time
        /// </summary>
        /// <param name="elements">
        /// List of Time elements; it is sorted in place
        /// </param>
        /// <returns></returns>
        public static Int32 SecondsUntilNextEvent(List<Time> elements, DateTime? relative = null)
        {
            // A null or empty list throws before any work is done.
            if (elements == null || elements.Count == 0)
                throw new Exception(StringTable.gr());

            DateTime now = relative ?? DateTime.Now;
            Int32 h = now.Hour;
            Int32 m = now.Minute;
            Int32 s = now.Second;
            // sort the elements
            elements.Sort((a, b) => a.CompareTo(b));
            // The caller's list has just been reordered in place by Time.CompareTo. Its first
            // element after sorting is the one used for the wrap past midnight below.
            foreach (Time t in elements)
            {
                // Only each element's hour and minute are compared. An element at the current hour
                // and minute matches only when the current second is 0, returning 0. Example: now
                // 10:30:15 with elements 09:00 and 12:00 picks 12:00 and returns 5385 seconds.
                if (t.Hour > h || (t.Hour == h && t.Min > m) || (t.Hour == h && t.Min == m && s == 0))
                {
                    // Both moments sit on the same fixed calendar day, so the difference is just
                    // the time-of-day gap.
                    DateTime to = new DateTime(2018, 10, 10, t.Hour, t.Min, 0);
                    DateTime from = new DateTime(2018, 10, 10, h, m, s);
                    TimeSpan distance = to - from;
                    return (Int32)distance.TotalSeconds;
                }
            }
            // we are running out of scheduled times for this day therefore we need to
            // knock on the doors of midnight
            DateTime midnight = new DateTime(2018, 10, 11, 0, 0, 0);
            // No element is later today, so the seconds left until midnight are added to the
            // earliest element's offset from midnight. Example: now 23:00:00 with only 09:00 gives
            // 3600 + 32400 = 36000 seconds.
            DateTime now1 = new DateTime(2018, 10, 10, h, m, s);
            TimeSpan dist = midnight - now1;
            Int32 secFromMidnight = (Int32)dist.TotalSeconds;
            return secFromMidnight + (elements[0].Hour * 60 * 60  /* hours to seconds */ + elements[0].Min * 60 /* mins to sec */);
        }

        /// <summary>
        /// Next occurrence in the future of the hours, minutes and seconds given by the time object:
        /// today if still ahead, otherwise tomorrow
        /// </summary>
        /// <param name="time"></param>
        /// <param name="relative"></param>
        /// <returns></returns>
        public static DateTime NextEndTime(Time time, DateTime? relative = null)
        {
            DateTime now = relative ?? DateTime.Now;
            DateTime nextday = now.AddDays(1);
            Int32 year = nextday.Year;
            Int32 month = nextday.Month;
            Int32 day = nextday.Day;
            // Tomorrow's date comes from AddDays, so month and year ends roll over before the day
            // is stepped back. Example: now 10:00 with time 09:00 gives tomorrow 09:00, and time
            // 11:00 gives today 11:00. A time equal to now gives tomorrow, because the test is
            // strictly greater.
            DateTime tomorrow = new DateTime(year, month, day, time.Hour, time.Min, time.Sec);
            DateTime today = tomorrow.AddDays(-1);
            return today > now ? today : tomorrow;
        }

        /// <summary>
        /// Is backup time valid?
        /// </summary>
        /// <param name="backupTimeFrom"></param>
        /// <param name="backupTimeTo"></param>
        /// <returns>true if current time is withing from - to limits</returns>
        public static bool IsNowInWindow(Time backupTimeFrom, Time backupTimeTo)
        {
            return IsInWindow(backupTimeFrom, backupTimeTo, DateTime.Now);
        }

        public static bool IsInWindow(Time backupTimeFrom, Time backupTimeTo, DateTime currentTime)
        {
            DateTime from = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day, backupTimeFrom.Hour, backupTimeFrom.Min, backupTimeFrom.Sec);
            DateTime to = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day, backupTimeTo.Hour, backupTimeTo.Min, backupTimeTo.Sec);
            // When to sorts before from, the window wraps past midnight. Before to, the window
            // started yesterday; otherwise it ends tomorrow. Example: from 22:00 to 06:00 at 02:00
            // uses yesterday 22:00 to today 06:00 and returns true; at 12:00 it uses today 22:00
            // to tomorrow 06:00 and returns false.
            if (backupTimeTo.CompareTo(backupTimeFrom) < 0)
            {
                //window spans midnight
                if (currentTime < to)
                    from = from.AddDays(-1);
                else
                    to = to.AddDays(1);
            }
            // from is inclusive and to is exclusive, so equal from and to give an empty window
            // that is always false.
            return currentTime >= from && currentTime < to;
        }

        /// <summary>
        /// Parses a date/time string with CultureInfo.InvariantCulture, assuming local time
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime ParseAssumeLocal(string date)
        {
            // Unlike the ParseExact helpers above, this accepts any layout DateTime.Parse
            // recognizes. A malformed string throws FormatException straight from DateTime.Parse.
            return DateTime.Parse(date, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeLocal);
        }

        /// <summary>
        /// Formats the date with the invariant culture, using the database format when dbDate is true
        /// </summary>
        public static string FormatInvariant(DateTime date, bool dbDate = true)
        {
            // dbDate true (the default) picks the StringTable.gS() pattern and false picks gs();
            // both render with the invariant culture.
            return dbDate == true ? date.ToString(StringTable.gS(), System.Globalization.CultureInfo.InvariantCulture) : 
                date.ToString(StringTable.gs(), System.Globalization.CultureInfo.InvariantCulture);
        }

        public static int GetIsoWeekNumber(DateTime date)
        {
            // Moving Monday to Wednesday forward three days puts the date on a
            // Thursday-to-Saturday of the same week. GetWeekOfYear then numbers the week by that
            // later day, which changes the result for the days around the turn of the year.
            System.DayOfWeek weekDay = System.Globalization.CultureInfo.InvariantCulture.Calendar.GetDayOfWeek(date);
            if (weekDay >= DayOfWeek.Monday && weekDay <= DayOfWeek.Wednesday)
            {
                date = date.AddDays(3);
            }
            return System.Globalization.CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(
                date, System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
        }

        #endregion

        public static int MinutesToMilliseconds(Int16 timeoutM)
        {
            // Int16 caps the input at 32767 minutes, which is 1966020000 ms and still below
            // Int32.MaxValue, so the product cannot overflow. Negative minutes give negative
            // milliseconds.
            return timeoutM * 60 /* seconds */ * 1000 /* milis */;
        }
    }
}
