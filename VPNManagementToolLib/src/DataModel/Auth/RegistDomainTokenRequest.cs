/*
 * Request body for registering a domain token, serialized under RemoteAccess with a version
 * attribute.
 */
namespace VPNManagementToolLib.DataModel.Auth
{
    using System.Xml.Serialization;

    /// <summary>
    /// APIに対するリクエストに用いるデータモデル
    /// </summary>
    [XmlRootAttribute("RemoteAccess")]
    public class RegistDomainTokenRequest
    {
        /// <summary>
        /// The element is named DomainInfo but holds a clsDomainToken.
        /// </summary>
        public clsDomainToken DomainInfo { get; set; }

        [XmlAttribute]
        public string version = "1.0";

        public RegistDomainTokenRequest() {
            DomainInfo = new clsDomainToken();
        }
    }
}
