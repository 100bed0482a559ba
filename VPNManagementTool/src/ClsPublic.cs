namespace VPNManagementTool
{
    /// <summary>
    /// Values shared by the main window and its panes.
    /// </summary>
    public static class ClsPublic
    {
        /// <summary>
        /// Name of the access point this machine is connected to; empty when not connected.
        /// </summary>
        public static string strConnectSubDomainId = "";

        /// <summary>
        /// Whether the area change menu is offered (more than one VPN area).
        /// </summary>
        public static bool blnAreaNmEnable = false;
    }
}
