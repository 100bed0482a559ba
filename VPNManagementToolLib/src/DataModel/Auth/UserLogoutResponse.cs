/*
 * Maps the XML reply of the logout API, under a RemoteAccess root, to a response object. It also
 * has a version attribute and an unserialized ApiURL taken from the auth_logout label.
 */
using System.Xml.Serialization;
using VPNManagementToolLib.Util;

namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>
    /// ログアウト結果
    /// </summary>
    [XmlRoot("RemoteAccess")]
    public class UserLogoutResponse
    {
        /// <summary>
        /// レスポンス情報
        /// </summary>
        public clsResponse Response { get; set; }
        /// <summary>
        /// APIのURL
        /// </summary>
        [XmlIgnore]
        public string ApiURL
        {
            get
            {
                // Computed on each get. It is never read from or written to the XML.
                return VPNManagementToolLib.DataAccess.Auth.DataAccessBase.LabeledEnumAttribute.GetLabel(VPNManagementToolLib.DataAccess.Auth.DataAccessBase.URL_API_ENTRY.auth_logout);
            }
        }

        /// <summary>
        /// [read-only]
        /// XMLドキュメントに出力するバージョン
        /// </summary>
        [XmlAttribute]
        public string version = "1.0";
    }
}
