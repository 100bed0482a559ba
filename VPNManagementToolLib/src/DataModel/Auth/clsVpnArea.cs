namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>
    /// VPN area class.
    /// </summary>
    public class clsVpnArea
    {
        /// <summary>
        /// VPN area number
        /// </summary>
        public string VpnAreaNo { get; set; }

        /// <summary>
        /// Japanese name
        /// </summary>
        public string VpnAreaNameJP { get; set; }

        /// <summary>
        /// English name
        /// </summary>
        public string VpnAreaNameEn { get; set; }

        /// <summary>
        /// Default flag
        /// </summary>
        public string IsDefault { get; set; }

        /// <summary>
        /// Change state
        /// </summary>
        public string ChangeState { get; set; }

        /// <summary>
        /// Constructor.
        /// VPN area class.
        /// </summary>
        public clsVpnArea()
        {
        }

        /// <summary>
        /// Constructor.
        /// VPN area class.
        /// </summary>
        /// <param name="vpnArea">VPN area class.</param>
        public clsVpnArea(clsVpnArea vpnArea)
        {
            // A null source leaves every member null.
            if (vpnArea != null)
            {
                VpnAreaNo = vpnArea.VpnAreaNo;
                VpnAreaNameJP = vpnArea.VpnAreaNameJP;
                VpnAreaNameEn = vpnArea.VpnAreaNameEn;
                // IsDefault and ChangeState are strings copied unchanged, with no parsing or
                // checks.
                IsDefault = vpnArea.IsDefault;
                ChangeState = vpnArea.ChangeState;
            }
        }
    }
}
