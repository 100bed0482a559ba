/*
 * Holds the session, domain and VPN terminal details for a request, serialized under a
 * RemoteAccess root; the constructor creates all three parts so callers can set their fields
 * without null checks.
 */
namespace VPNManagementToolLib.DataModel.Auth
{
    using System.Xml.Serialization;

    /// <summary>
    /// APIに対するリクエストに用いるデータモデル
    /// </summary>
    [XmlRootAttribute("RemoteAccess")]
    public class GetVPNtermConnectParamsRequest
    {
        public clsSessionInfo SessionInfo { get; set; }
        public clsDomainInfo DomainInfo { get; set; }
        public clsVpnTermInfo VpnTermInfo { get; set; }

        /// <summary>
        /// Written as an attribute on the root element.
        /// </summary>
        [XmlAttribute]
        public string version = "1.0";

        public GetVPNtermConnectParamsRequest() {
            SessionInfo = new clsSessionInfo();
            DomainInfo = new clsDomainInfo();
            VpnTermInfo = new clsVpnTermInfo();
        }
    }
}
