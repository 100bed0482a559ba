/*
 * Model for the reply to token registration, holding only the status. ApiURL is left out of XML
 * and returns the domain_regist_complete label.
 */
namespace VPNManagementToolLib.DataModel.Auth
{
    using System.Xml.Serialization;
    using static VPNManagementToolLib.DataAccess.Auth.DataAccessBase;

    /// <summary>
    /// APIに対するリクエストに対するレスポンスのデータモデル
    /// </summary>
    [XmlRootAttribute("RemoteAccess")]
    public class RegistDomainTokenResponse
    {

        public clsResponse Response { get; set; }

        /// <summary>
        /// This URL label is domain_regist_complete, unlike the domain_regist label used by
        /// RegistDomainResponse.
        /// </summary>
        [XmlIgnore]
        public string ApiURL { get => VPNManagementToolLib.DataAccess.Auth.DataAccessBase.LabeledEnumAttribute.GetLabel(URL_API_ENTRY.domain_regist_complete); }

        [XmlAttribute]
        public string version = "1.0";
    }
}
