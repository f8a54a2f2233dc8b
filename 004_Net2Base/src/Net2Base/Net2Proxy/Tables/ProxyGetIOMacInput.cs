namespace Net2Base.Net2Proxy
{
    // This stored procedure gets the state of Mac input.
    //
    internal class ProxyGetIOMacInput
    {
        #region Public Properties
        /// <summary>
        /// Three states: true, false, or null when no state is set.
        /// </summary>
        public bool? IsPressed { get; set; }
        #endregion Public Properties
    }
}
