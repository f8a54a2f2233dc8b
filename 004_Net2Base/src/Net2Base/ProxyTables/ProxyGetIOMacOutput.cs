namespace Net2Base.Net2Proxy
{
    // This stored procedure gets the state of Mac output
    //
    internal class ProxyGetIOMacOutput
    {
        #region Public Propertys

        /// <summary>
        /// Three states: true, false, or null when no state is set.
        /// </summary>
        public bool? IsEnergised { get; set; }
        #endregion Public Properties

    }
}
