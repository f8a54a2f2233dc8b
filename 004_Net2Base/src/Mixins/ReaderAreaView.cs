/*
 * Plain reader-area record with three settable values and a one-line text form.
 */
namespace Net2Base.DAO
{
    public class ReaderAreaView : IReaderAreaView
    {
        #region Public properties

        public int AreaId { get; set; }

        public string ReaderAreaName { get; set; }

        public int TimezoneId { get; set; }

        #endregion

        #region Public methods

        public override string ToString()
        {
            // A null ReaderAreaName prints as empty text, because string.Format renders null
            // arguments that way.
            return string.Format("RAV: AreaID: {0}, ReaderAreaName: {1}, TimeZoneID: {2}.", AreaId, ReaderAreaName,
                TimezoneId);
        }

        #endregion
    }
}
