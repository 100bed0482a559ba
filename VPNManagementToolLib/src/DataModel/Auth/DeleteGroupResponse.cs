/*
 * Deserialization target for the group-deletion reply: the root's version attribute and a Response
 * element, plus an ApiURL property that names the endpoint.
 */
using System.Xml.Serialization;

using VPNManagementToolLib.DataAccess.Auth;

using VPNManagementToolLib.DataAccess; //デバッグ用

namespace VPNManagementToolLib.DataModel.Auth
{
    ///////////////////////////////////
    // ゲループ削除 レスポンス
    ///////////////////////////////////
    
    /// <summary>グループの削除を行うRESTⅡ通信のデータ交換用クラス</summary>
    [XmlRoot("RemoteAccess")]
    public class DeleteGroupResponse
    {
        [XmlAttribute]
        public string version = "1.0"; // バージョン

        public clsResponse Response { get; set; }   // response(API応答)
        /// <summary>
        /// XmlIgnore keeps ApiURL out of the XML; its value is looked up on each read through
        /// LabeledEnumAttribute.GetLabel for the group_delete entry.
        /// </summary>
        [XmlIgnore]
        public string ApiURL
        {
            get
            {
                return DataAccessBase.LabeledEnumAttribute.GetLabel(DataAccessBase.URL_API_ENTRY.group_delete);
            }
        }
    }
}
