/*
 * Maps the XML reply of the login API, under a RemoteAccess root, to response, session, user and
 * token lifetime properties through XmlSerializer. ApiURL is computed from the label on
 * URL_API_ENTRY.auth_login and is not serialized. The version field is written as an attribute of
 * the root.
 */
using System.Xml.Serialization;
using VPNManagementToolLib.Util;

namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>
    /// ユーザ認証情報（署名付き）
    /// </summary>
    [XmlRoot("RemoteAccess")]
    public class UserLoginResponse
    {
        //---------------------------------------------------------
        //public properties
        //---------------------------------------------------------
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
                // Read-only and [XmlIgnore], so it is never filled from the XML. Every get returns
                // the label of auth_login.
                return VPNManagementToolLib.DataAccess.Auth.DataAccessBase.LabeledEnumAttribute.GetLabel(VPNManagementToolLib.DataAccess.Auth.DataAccessBase.URL_API_ENTRY.auth_login);
            }
        }
        /// <summary>
        /// セッション情報
        /// </summary>
        public clsSessionInfo SessionInfo { get; set; }
        /// <summary>
        /// ユーザ認証情報
        /// </summary>
        public clsUserInfo UserInfo { get; set; }
        /// <summary>
        /// トークン有効期間（秒）
        /// </summary>
        public string TokenExpireInterval { get; set; }

        /// <summary>
        /// [read-only]
        /// XMLドキュメントに出力するバージョン
        /// </summary>
        [XmlAttribute]
        public string version = "1.0";
    }
}
