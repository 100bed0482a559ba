/*
 * Deserialization target for the domain-configuration reply: response status and a list of
 * configuration entries, plus an ApiURL that is not serialized.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using VPNManagementToolLib.DataAccess.Auth;

using VPNManagementToolLib.DataAccess; //デバッグ用

namespace VPNManagementToolLib.DataModel.Auth
{
    ///////////////////////////////////
    // ドメイン Config 情報取得 レスポンス
    ///////////////////////////////////
    
    /// <summary>ドメイン Config 情報を取得するRESTⅡのデータ交換用クラス</summary>
    [XmlRoot("RemoteAccess")]
    public class GetDomainConfigResponse
    {
        [XmlAttribute]
        public string version = "1.0"; // バージョン

        public clsResponse Response { get; set; }   // response(API応答)

        /// <summary>
        /// XmlIgnore keeps ApiURL out of the XML; it is resolved on each read through
        /// LabeledEnumAttribute.GetLabel for the domain_config_get entry.
        /// </summary>
        [XmlIgnore]
        public string ApiURL
        {
            get
            {
                return DataAccessBase.LabeledEnumAttribute.GetLabel(DataAccessBase.URL_API_ENTRY.domain_config_get);
            }
        }

        /// <summary>
        /// The list is filled from DomainConfigInfo children of the wrapper element; nothing
        /// initializes it, so it is null if the wrapper is absent.
        /// </summary>
        [XmlArrayItem("DomainConfigInfo")]
		public List<clsDomainConfigInfo> DomainConfigInfoList { get; set; }	// domainConfigInfo(ドメインコンフィグ情報)

    }
}
