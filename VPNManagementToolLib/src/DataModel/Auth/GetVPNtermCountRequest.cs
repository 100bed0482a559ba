/*
 * Request body for the VPN-count call. It carries session and domain info under RemoteAccess, and
 * version="1.0" is written as a root attribute.
 */
namespace VPNManagementToolLib.DataModel.Auth
{
    using System.Xml.Serialization;

    /// <summary>
    /// APIに対するリクエストに用いるデータモデル
    /// </summary>
    [XmlRootAttribute("RemoteAccess")]
    public class GetVPNtermCountRequest
    {
        public clsSessionInfo SessionInfo { get; set; }
        public clsDomainInfo DomainInfo { get; set; }

        [XmlAttribute]
        public string version = "1.0";

        /// <summary>
        /// Children are created here so the caller can set their fields without creating them
        /// first.
        /// </summary>
        public GetVPNtermCountRequest() {
            SessionInfo = new clsSessionInfo();
            DomainInfo = new clsDomainInfo();
        }
    }
}
