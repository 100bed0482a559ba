namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>
    /// Domain Configuration Information class.
    /// </summary>
    public class clsDomainConfigInfo
    {
        /// <summary>
        /// Key
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Value
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Constructor.
        /// Domain Configuration Information class.
        /// </summary>
        public clsDomainConfigInfo()
        {
        }

        /// <summary>
        /// Constructor.
        /// Domain Configuration Information class.
        /// </summary>
        /// <param name="info">Domain Configuration Information class.</param>
        public clsDomainConfigInfo(clsDomainConfigInfo info)
        {
            // A null source gives an object with Key and Value both null rather than an exception.
            if (info != null)
            {
                Key = info.Key;
                Value = info.Value;
            }
        }
    }
}
