/*
 * Request body for the VPN-area call, holding only session and domain info under a RemoteAccess
 * root with a version attribute.
 */
namespace VPNManagementToolLib.DataModel.Auth
{
    using System.Xml.Serialization;

    /// <summary>
    /// APIに対するリクエストに用いるデータモデル
    /// </summary>
    [XmlRootAttribute("RemoteAccess")]
    public class GetVPNAreasRequest
    {
        public clsSessionInfo SessionInfo { get; set; }
        public clsDomainInfo DomainInfo { get; set; }

        [XmlAttribute]
        public string version = "1.0";

        /// <summary>
        /// Both parts are made up front so they can be filled in place.
        /// </summary>
        public GetVPNAreasRequest () {
            SessionInfo = new clsSessionInfo();
            DomainInfo = new clsDomainInfo();
        }
    }
}
