namespace Net2Base.Net2Proxy
{
    // This stored procedure gets a list of cameras from the database
    //
    internal class ProxyGetCameraUrls
    {
        #region Public Properties

        /// <summary>
        /// Every value type is nullable, so a row with NULL columns still fits.
        /// </summary>
        public int? CameraID { get; set; }
        public string Name { get; set; }
        public string URL { get; set; }
        public string Comment { get; set; }

        public int? Type { get; set; }
        public int? cam_parent_id { get; set; }
        #endregion Public Properties

    }
}
