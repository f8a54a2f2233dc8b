namespace Net2Base.Net2Proxy
{
    // This stored procedure returns the number of Nano devices configured in the system, including those which form part of a RS onward connection
    // This is used to determine whether there are any Nano devices, and whether any options have been filtered out
    //
    internal class ProxyGetNumNanoDevices
    {
        #region Public Propertys

        /// <summary>
        /// A count where null stays distinct from zero, so callers can tell no value from no
        /// devices.
        /// </summary>
        public int? NUM_NANO_DEVICES { get; set; }
        #endregion Public Methods

    }
}
