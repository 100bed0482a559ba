namespace VPNManagementTool.LocalNetwork
{
    /// <summary>
    /// A VPN terminal's local LAN setting kept on this machine.
    /// </summary>
    public class clsVpnTerm
    {
        public string activeId { get; set; }
        public string localNetworkIpAddress { get; set; }
        public string localNetworkSubnetMask { get; set; }
    }
}
