namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>
    /// VPN connect parameter information class.
    /// </summary>
    public class clsVpnConnectParamsInfo
    {
        /// <summary>
        /// VPN server information class.
        /// </summary>
        public clsVpnServerInfo VpnServerInfo { get; set; }

        /// <summary>
        /// VPN terminal informartion class.
        /// </summary>
        public clsVpnTermInfo VpnTermInfo { get; set; }

        /// <summary>
        /// Constructor.
        /// VPN connect parameter information class.
        /// </summary>
        public clsVpnConnectParamsInfo()
        {
        }
    }
}
