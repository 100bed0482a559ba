namespace VPNManagementToolLib.DataModel.Auth
{
    using System.Xml.Serialization;

    /// <summary>
    /// APIに対するリクエストに用いるデータモデル
    /// </summary>
    [XmlRootAttribute("RemoteAccess")]
    public class GetVPNtermConnectParamsRequest
    {
        /// <summary>
        /// Unlike most requests here, this one carries no SessionInfo element.
        /// </summary>
        public clsDomainInfo DomainInfo { get; set; }
        public clsVpnTermInfo VpnTermInfo { get; set; }

        [XmlAttribute]
        public string version = "1.0";

        public GetVPNtermConnectParamsRequest() {
            DomainInfo = new clsDomainInfo();
            VpnTermInfo = new clsVpnTermInfo();
        }
    }
}
