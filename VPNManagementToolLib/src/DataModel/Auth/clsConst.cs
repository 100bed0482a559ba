namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>
    /// Constant class.
    /// </summary>
    public class clsConst
    {
        /// <summary>
        /// Remote VPN Access version
        /// </summary>
        public const string REMOTE_ACCESS_VERSION = "1.0";

        /// <summary>
        /// Constructor.
        /// Constant class.
        /// </summary>
        public clsConst()
        {
        }
    }
}
