/*
 * Request body for user deletion, serialized under a RemoteAccess root with session, domain,
 * force-delete and user elements.
 */
using System.Xml.Serialization;

namespace VPNManagementToolLib.DataModel.Auth
{
    ///////////////////////////////////
    // ユーザ削除 リクエスト
    ///////////////////////////////////
    
    /// <summary>ドメイン内のユーザを削除するRESTⅡのデータ交換用クラス</summary>
    [XmlRoot("RemoteAccess")]
    public class DeleteUserRequest
    {
        [XmlAttribute]
        public string version = "1.0"; // バージョン

        public clsSessionInfo SessionInfo { get; set; } 	// sessionInfo(セッション情報)
        public clsDomainInfo DomainInfo { get; set; }		// domainInfo(ドメイン情報)

        /// <summary>
        /// Nothing in this class sets this string, so it stays null unless assigned, and
        /// XmlSerializer then omits the ForceDelete element.
        /// </summary>
        public string ForceDelete { get; set; }				// forceDelete

        public clsUserInfo UserInfo { get; set; } 			// userInfo(ユーザ情報)

        #region コンストラクタ
        /// <summary>空インスタンスの初期化</summary>
        public DeleteUserRequest() {
            // The three object parts are created here so callers can fill in nested fields;
            // ForceDelete is left null.
            this.SessionInfo = new clsSessionInfo();
            this.DomainInfo = new clsDomainInfo();
            this.UserInfo = new clsUserInfo();
        }
        #endregion
    }
}
