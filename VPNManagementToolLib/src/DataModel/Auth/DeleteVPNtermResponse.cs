/*
 * Deserialization target for the VPN-terminal-deletion reply: the version attribute and a Response
 * element, plus an ApiURL that is never serialized.
 */
using System.Xml.Serialization;

using VPNManagementToolLib.DataAccess.Auth;

using VPNManagementToolLib.DataAccess; //デバッグ用

namespace VPNManagementToolLib.DataModel.Auth
{
    ///////////////////////////////////
    // VPN端末削除 レスポンス
    ///////////////////////////////////
    
    /// <summary>VPN端末の削除を実行するRESTⅡのデータ交換用クラス</summary>
    [XmlRoot("RemoteAccess")]
    public class DeleteVPNtermResponse
    {
        [XmlAttribute]
        public string version = "1.0"; // バージョン

        public clsResponse Response { get; set; }   // response(API応答)
        /// <summary>
        /// XmlIgnore keeps ApiURL out of the XML; it is resolved on each read through
        /// LabeledEnumAttribute.GetLabel for the vpnterm_delete entry.
        /// </summary>
        [XmlIgnore]
        public string ApiURL
        {
            get
            {
                return DataAccessBase.LabeledEnumAttribute.GetLabel(DataAccessBase.URL_API_ENTRY.vpnterm_delete);
            }
        }
    }
}
