namespace Net2Base.Net2Proxy
{
    // This stored procedure returns a matched serial/name lookup list for sub addressed devices
    //
    internal class ProxyGetSubAddressLookup
    {
        #region Public Propertys

        public int? SerialNumber { get; set; }
        /// <summary>
        /// Kept as short to match the Int16 sub address used by the event and detail types.
        /// </summary>
        public short? SubAddress { get; set; }

        public string PeripheralName { get; set; }

        #endregion Public Properties

    }
}
