/*
 * Deserialization target for the access-configuration reply: response status, a terminal
 * configuration string and a list of subdomains, plus an ApiURL that is not serialized.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using VPNManagementToolLib.DataAccess.Auth;

using VPNManagementToolLib.DataAccess; //デバッグ用

namespace VPNManagementToolLib.DataModel.Auth
{
    ///////////////////////////////////
    // VPN接続設定情報取得 レスポンス
    ///////////////////////////////////
    
    /// <summary>認証された配布ユーザが利用可能なVPN端末の設定情報を取得するRESTⅡのデータ交換用クラス</summary>
    [XmlRoot("RemoteAccess")]
    public class GetAccessCfgResponse
    {
        [XmlAttribute]
        public string version = "1.0"; // バージョン

        public clsResponse Response { get; set; }   // response(API応答)
        /// <summary>
        /// XmlIgnore keeps ApiURL out of the XML; it is resolved on each read through
        /// LabeledEnumAttribute.GetLabel for the user_get_access_cfg entry.
        /// </summary>
        [XmlIgnore]
        public string ApiURL
        {
            get
            {
                return DataAccessBase.LabeledEnumAttribute.GetLabel(DataAccessBase.URL_API_ENTRY.user_get_access_cfg);
            }
        }

        [XmlElement("VpnTermAccessCfg")]
        public string VpnTermAccessCfg { get; set; }     // VPN端末アクセスコンフィグ情報
        /// <summary>
        /// No constructor creates this list, so it stays null when the reply has no
        /// SubDomainInfoList element; when the element is present, each SubDomainInfo child becomes
        /// one entry.
        /// </summary>
        [XmlArrayItem("SubDomainInfo")]
        public List<clsAccessSubDomainInfo> SubDomainInfoList { get; set; } // サブドメイン情報
    }
}
