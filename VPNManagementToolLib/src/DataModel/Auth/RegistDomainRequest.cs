/*
 * Request body for domain registration, sending only domain info under a RemoteAccess root.
 */
namespace VPNManagementToolLib.DataModel.Auth
{
    using System.Xml.Serialization;

    /// <summary>
    /// APIに対するリクエストに用いるデータモデル
    /// </summary>
    [XmlRootAttribute("RemoteAccess")]
    public class RegistDomainRequest
    {
        public clsDomainInfo DomainInfo { get; set; }

        [XmlAttribute]
        public string version = "1.0";

        /// <summary>
        /// DomainInfo starts out non-null so it can be filled in place.
        /// </summary>
        public RegistDomainRequest() {
            DomainInfo = new clsDomainInfo();
        }
    }
}
