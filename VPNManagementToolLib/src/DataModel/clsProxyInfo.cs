namespace VPNManagementToolLib.DataModel
{
    /// <summary>
    /// Proxy server Information class.
    /// </summary>
    public class clsProxyInfo
    {
        /// <summary>
        /// WebProxy formatted string
        /// </summary>
        private const string WEB_PROXY_FORMAT = @"http://{0}:{1}";

        //****************************************************************************
        // Property.
        //****************************************************************************
        #region Property
        /// <summary>
        /// Proxy host name 
        /// </summary>
        public string HostName { get; set; }

        /// <summary>
        /// Proxy port number
        /// </summary>
        public string Port { get; set; }

        /// <summary>
        /// Proxy username
        /// </summary>
        public string User { get; set; }

        /// <summary>
        /// Proxy password
        /// </summary>
        public string Password { get; set; }
        #endregion Property

        /// <summary>
        /// Get the Proxy URL
        /// </summary>
        /// <returns>Proxy URL</returns>
        public string GetProxyUrl()
        {
            return string.Format(WEB_PROXY_FORMAT, HostName, Port);
        }
    }
}
