/*
 * Reader-area view built one per distinct area id by IndividualReaderAreasType.
 */
namespace Net2Base.Net2Proxy
{
    public class ReaderAreaViewType : IReaderAreaView
    {
        #region Public Properties

        public int AreaId { get; set; }

        public string ReaderAreaName { get; set; }

        public int TimezoneId { get; set; }
        #endregion Public Properties

        #region Public Constructors

        #endregion Public Constructors
    }
}
