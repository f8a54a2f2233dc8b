namespace Net2Base.Net2Proxy
{
    // This stored procedure retrieves the Net2 version number
    //
    public class ProxyGetApplicationVersion
    {
        #region Public Propertys

        /// <summary>
        /// Held as a string, so no parsing or comparison of the version happens here.
        /// </summary>
        public string ApplicationVersion { get; set; }
        #endregion Public Properties

    }
}
