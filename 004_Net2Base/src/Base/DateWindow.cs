/*
 * Holds an identifier and a start and end date as a plain serializable value. All three
 * constructors and Clone only copy fields, and nothing enforces that the start precedes the end.
 */
using System;

namespace CertificateTools
{
    [Serializable]
    public class DateWindow
    {
        private int id;
        private DateTime startDate;
        private DateTime endDate;

        #region

        #region Accessors

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public DateTime StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }

        public DateTime EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }

        #endregion

        #region Constructors

        public DateWindow()
        {
        }

        /// <summary>
        /// Reading from a null argument throws NullReferenceException.
        /// </summary>
        public DateWindow(DateWindow dateWindow)
        {
            Id = dateWindow.Id;
            StartDate = dateWindow.StartDate;
            EndDate = dateWindow.EndDate;
        }

        //Constructor from just the values
        public DateWindow(int id, DateTime startDate, DateTime endDate)
        {
            Id = id;
            StartDate = startDate;
            EndDate = endDate;
        }

        #endregion

        #region Methods

        #region ToString

        public override string ToString()
        {
            // The composite format from the string table receives Id, StartDate and EndDate as
            // arguments 0, 1 and 2, in that order.
            return String.Format(App.Strings.StringTable.GetString181(), Id, StartDate, EndDate);
        }

        #endregion

        #region Clone

        public DateWindow Clone()
        {
            // DateTime is a value type, so the clone shares no state with this instance; the
            // result is the same as from the copy constructor.
            DateWindow newClone = new DateWindow();
            newClone.Id = Id;
            newClone.StartDate = StartDate;
            newClone.EndDate = EndDate;

            return newClone;
        }

        #endregion

        #endregion

        #endregion
    }
}
