using System;
using System.Collections.Generic;
using A;
using a;
using B;
using Net2Base.Net2Proxy;
using Net2JsonRestServer.Json;
using AccessLevelEntry = App.Admin.IntRange;
using TimeZoneSlot = CertificateTools.DateWindow;

namespace App.ServerHost
{
    using AcuClient = global::AcuClient.AcuManager;
    /// <summary>
    /// Turns request values into the types the proxy expects.
    /// </summary>
    public class Converters
    {
        private static DateTime DefaultWeekEndTime = new DateTime(1999, 1, 1);
        /// <summary>
        /// This method will return the requested DateTime if the DateTime is not null
        /// if it is null will return DateTime.Today
        /// </summary>
        /// <param name="reqTime"></param>
        /// <returns></returns>
        public static DateTime ToDateOrToday(DateTime? reqTime)
        {
            if (!reqTime.HasValue)
                return DateTime.Today;

            return ClampToMinDate(reqTime.Value);
        }

        /// <summary>
        /// This method will return the requested DateTime if the DateTime is not null
        /// if it is null then will return the default null date
        /// </summary>
        /// <param name="reqTime"></param>
        /// <returns></returns>
        public static DateTime ToDateOrDefault(DateTime? reqTime)
        {
            if (!reqTime.HasValue)
                return AcuClient.GetFirstDate;
            return ClampToMinDate(reqTime.Value);
        }

        /// <summary>
        /// Ensures that if the DateTime is smaller then sql_min_date then returns sql_min_date
        /// </summary>
        /// <param name="reqTime"></param>
        /// <returns></returns>
        public static DateTime ClampToMinDate(DateTime reqTime)
        {
            return reqTime < AcuClient.GetSecondDate ? AcuClient.GetSecondDate : reqTime;
        }

        /// <summary>
        /// The output has the same length and order as the input. Each slot's day is cast to int
        /// and used as its Id, for example day 2 gives Id 2. A null array throws.
        /// </summary>
        public static TimeZoneSlot[] ToTimeZones(TimeSlot[] reqTimes)
        {
            TimeZoneSlot[] timeSlots = new TimeZoneSlot[reqTimes.Length];
            int i = 0;

            foreach (TimeSlot timeSlotinList in reqTimes)
            {
                timeSlots[i++] = new TimeZoneSlot()
                {
                    Id = (int)timeSlotinList.day,
                    StartDate = timeSlotinList.start,
                    EndDate = timeSlotinList.end
                };
            }

            return timeSlots;
        }

        /// <summary>
        /// timezoneId goes into Start and areaId into End. A pair (3, 7) becomes Start 3, End 7. A
        /// null array throws.
        /// </summary>
        public static AccessLevelEntry[] ToAccessLevelSets(AccessLevelDetail[] accessLevelDetail)
        {
            AccessLevelEntry[] details = new AccessLevelEntry[accessLevelDetail.Length];
            int index = 0;
            foreach (AccessLevelDetail detail in accessLevelDetail)
            {
                details[index++] = new AccessLevelEntry()
                {
                    Start = detail.timezoneId,
                    End = detail.areaId
                };
            }

            return details;
        }


        /// <summary>
        /// Keeps only ids the proxy knows and uses its name for each. For example, [1, 99] with
        /// only 1 known gives one row. A repeated known id is added once for each time it appears.
        /// </summary>
        public static AccessLevelsSet BuildAccessLevelsSet(AcuClient app, int[] accessLevels)
        {
            AccessLevelsSet accessLevelsSet = new AccessLevelsSet();
            Dictionary<int, string> accessLevelDictionary = app.GetAccessLevels().AccessLevelsDictionary();

            foreach (var accessLevelId in accessLevels)
            {
                if (accessLevelDictionary.ContainsKey(accessLevelId))
                {
                    accessLevelsSet.AccessLevel.AddAccessLevelRow(accessLevelId, accessLevelDictionary[accessLevelId]);
                }
            }

            return accessLevelsSet;
        }
    }
}
