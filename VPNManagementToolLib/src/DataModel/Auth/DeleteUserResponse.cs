/*
 * Deserialization target for the user-deletion reply: the version attribute and a Response
 * element, plus an ApiURL that is never serialized.
 */
using System.Xml.Serialization;

using VPNManagementToolLib.DataAccess.Auth;

using VPNManagementToolLib.DataAccess; //デバッグ用

namespace VPNManagementToolLib.DataModel.Auth
{
    ///////////////////////////////////
    // ユーザ削除 レスポンス
    ///////////////////////////////////
    
    /// <summary>ドメイン内のユーザを削除するRESTⅡのデータ交換用クラス</summary>
    [XmlRoot("RemoteAccess")]
    public class DeleteUserResponse
    {
        [XmlAttribute]
        public string version = "1.0"; // バージョン

        public clsResponse Response { get; set; }   // response(API応答)
        /// <summary>
        /// XmlIgnore keeps ApiURL out of the XML; it is resolved on each read through
        /// LabeledEnumAttribute.GetLabel for the user_delete entry.
        /// </summary>
        [XmlIgnore]
        public string ApiURL
        {
            get
            {
                return DataAccessBase.LabeledEnumAttribute.GetLabel(DataAccessBase.URL_API_ENTRY.user_delete);
            }
        }
    }
}
