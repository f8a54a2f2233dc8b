namespace Net2Base.Net2Proxy
{
    //This stored procedure gets the IO board ID of the Mac ioBoard
    //
    internal class ProxyGetIOBoardIdByMac
    {
        /// <summary>
        /// Null until set, so an absent board ID stays distinct from 0.
        /// </summary>
        public int? IOBoardID { get; set; }
    }
}
