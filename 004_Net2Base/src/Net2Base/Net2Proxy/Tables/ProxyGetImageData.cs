namespace Net2Base.Net2Proxy
{
    // This stored procedure gets the image data for a specific user
    //
    internal class ProxyGetImageData
    {
        #region Public Properties

        /// <summary>
        /// The image arrives as a string, not as a byte array.
        /// </summary>
        public string ImageData { get; set; }
        #endregion Public Properties

    }
}
