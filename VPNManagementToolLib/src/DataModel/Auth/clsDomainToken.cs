namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>
    /// Domain token class.
    /// </summary>
    public class clsDomainToken
    {
        /// <summary>
        /// Expiration date of domain token(hour)
        /// </summary>
        public const string DEFAULT_TOKEN_EXPIRE_INTERVAL = "72";

        /// <summary>
        /// Domain Name
        /// </summary>
        public string DomainName { get; set; }

        /// <summary>
        /// Token
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// Domain administrator ID
        /// </summary>
        public string AdminUserId { get; set; }

        /// <summary>
        /// Administrator password
        /// </summary>
        public string AdminUserPasswd { get; set; }
    }
}
