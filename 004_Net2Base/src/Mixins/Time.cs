using System;

namespace Net2Base.DAO
{
    /// <summary>
    ///     This class represents time to the second. The purpose is to work with timezones, mainly due to
    ///     and inadequate datamodel in relation to the way time based objects are stored in Net2.
    /// </summary>
    public class Time
    {
        #region Public properties

        /// <summary>
        /// The setters throw outside 0-23, 0-59 and 0-59. Constructors built on Time(int, int, int)
        /// go through them.
        /// </summary>
        public int Hour
        {
            get => m_hour;
            set
            {
                if (value >= 0 && value < 24)
                    m_hour = value;
                else
                    throw new Exception("Not a valid hour value");
            }
        }

        public int Min
        {
            get => m_min;
            set
            {
                if (value >= 0 && value < 60)
                    m_min = value;
                else
                    throw new Exception("Not a valid minute value");
            }
        }

        public int Sec
        {
            get => m_sec;
            set
            {
                if (value >= 0 && value < 60)
                    m_sec = value;
                else
                    throw new Exception("Not a valid second value");
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        ///     Empty constructor
        /// </summary>
        public Time() : this(0, 0, 0)
        {
        }

        public Time(int hour) : this(hour, 0, 0)
        {
        }

        public Time(int hour, int min) : this(hour, min, 0)
        {
        }

        public Time(int hour, int min, int sec)
        {
            Hour = hour;
            Min = min;
            Sec = sec;
        }

        #endregion

        #region Fields

        private int m_hour;
        private int m_min;
        private int m_sec;

        #endregion

        #region Static methods

        /// <summary>
        /// Assigns the fields directly, without the setter checks. Example: 3725 gives 01:02:05.
        /// Values of 86400 or more are not wrapped into a day, so 90000 gives hour 25.
        /// </summary>
        public static Time TimeFromSeconds(int seconds)
        {
            return new Time
            {
                m_hour = seconds / 3600,
                m_min = seconds % 3600 / 60,
                m_sec = seconds % 60
            };
        }

        public int GetTimeDifferenceInMinutes(Time t)
        {
            // Integer division truncates toward zero. Example: -90 seconds gives -1 minute.
            return GetTimeDifferenceInSeconds(t) / 60;
        }

        public int GetTimeDifferenceInSeconds(Time t)
        {
            // get total time in seconds
            var thisTimeSec = Hour * 3600 + Min * 60 + Sec;
            var tTimeSec = t.Hour * 3600 + t.Min * 60 + t.Sec;
            // Positive when this time is later than t.
            return thisTimeSec - tTimeSec;
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="dt">The datetime object used to initialize the <code>Time</code> object</param>
        public Time(DateTime? dt)
        {
            // If a date time object is passed, used the time part of this date time object
            if (dt != null)
            {
                // A null value leaves the time at 00:00:00.
                m_hour = dt.Value.Hour;
                m_min = dt.Value.Minute;
                m_sec = dt.Value.Second;
            }
        }

        public Time(DateTime dt)
        {
            m_hour = dt.Hour;
            m_min = dt.Minute;
            m_sec = dt.Second;
        }

        public bool IsSame(Time otherTime)
        {
            return Hour == otherTime.Hour && Min == otherTime.Min && Sec == otherTime.Sec;
        }

        public static Time StrToTime(string timeStr)
        {
            // Split the string at hour:min:sec
            var res = timeStr.Split(':');
            // Parts out of range stay 0 without an error. Non-numeric parts make int.Parse throw.
            // Parts after the third are ignored. Examples: "8:30" gives 08:30:00, and "25:10"
            // gives 00:10:00.
            var t = new Time(0, 0, 0);

            // Try to parse hour
            if (res.Length > 0)
            {
                var hour = int.Parse(res[0]);
                if (hour >= 0 && hour < 24)
                    t.Hour = hour;
            }

            // Try to parse minutes
            if (res.Length > 1)
            {
                var min = int.Parse(res[1]);
                if (min >= 0 && min < 60)
                    t.Min = min;
            }

            // Try to parse seconds
            if (res.Length > 2)
            {
                var sec = int.Parse(res[2]);
                if (sec >= 0 && sec < 60)
                    t.Sec = sec;
            }

            return t;
        }

        public int CompareTo(Time otherHM)
        {
            // Compares hour, then minute, then second.
            if (m_hour != otherHM.Hour) return m_hour.CompareTo(otherHM.Hour);
            if (m_min != otherHM.Min) return m_min.CompareTo(otherHM.Min);
            return m_sec.CompareTo(otherHM.Sec);
        }

        public override string ToString()
        {
            // D2 pads each part to two digits, so 8:5:0 prints as 08:05:00.
            return string.Format("{0:D2}:{1:D2}:{2:D2}", Hour, Min, Sec);
        }

        /// <summary>
        ///     Get a string with the time formatted to H:M
        /// </summary>
        /// <returns></returns>
        public string ToHourMinStr()
        {
            return string.Format("{0:D2}:{1:D2}", Hour, Min);
        }

        #endregion
    }
}
