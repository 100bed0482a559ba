/*
 * Deserialization target for the subdomain-deletion reply: the version attribute and a Response
 * element, plus an ApiURL that is not serialized.
 */
using System.Xml.Serialization;

using VPNManagementToolLib.DataAccess.Auth;

using VPNManagementToolLib.DataAccess; //デバッグ用

namespace VPNManagementToolLib.DataModel.Auth
{
    ///////////////////////////////////
    // サブドメイン削除 レスポンス
    ///////////////////////////////////
    
    
    /// <summary>ドメイン内のサブドメインを削除するRESTⅡのデータ交換用クラス</summary>
    [XmlRoot("RemoteAccess")]
    public class DeleteSubDomainResponse
    {
        [XmlAttribute]
        public string version = "1.0"; // バージョン

        public clsResponse Response { get; set; }   // response(API応答)
        /// <summary>
        /// XmlIgnore keeps ApiURL out of the XML; it is resolved on each read through
        /// LabeledEnumAttribute.GetLabel for the subdomain_delete entry.
        /// </summary>
        [XmlIgnore]
        public string ApiURL
        {
            get
            {
                return DataAccessBase.LabeledEnumAttribute.GetLabel(DataAccessBase.URL_API_ENTRY.subdomain_delete);
            }
        }
    }
}
