/*
 * Model for the domain-registration reply: the status and a token expiry interval. ApiURL is not
 * serialized and returns the domain_regist label.
 */
namespace VPNManagementToolLib.DataModel.Auth
{
    using System.Xml.Serialization;
    using static VPNManagementToolLib.DataAccess.Auth.DataAccessBase;

    /// <summary>
    /// APIに対するリクエストに対するレスポンスのデータモデル
    /// </summary>
    [XmlRootAttribute("RemoteAccess")]
    public class RegistDomainResponse
    {

        public clsResponse Response { get; set; }
        /// <summary>
        /// This is kept as the raw element text, and nothing here parses it.
        /// </summary>
        public string TokenExpireInterval { get; set; }

        [XmlIgnore]
        public string ApiURL { get => VPNManagementToolLib.DataAccess.Auth.DataAccessBase.LabeledEnumAttribute.GetLabel(URL_API_ENTRY.domain_regist); }

        [XmlAttribute]
        public string version = "1.0";
    }
}
