/*
 * Request body for group deletion: an XML document with a RemoteAccess root, a version attribute,
 * and session, domain and group child elements.
 */
using System.Xml.Serialization;

namespace VPNManagementToolLib.DataModel.Auth
{
    ///////////////////////////////////
    // ゲループ削除 リクエスト
    ///////////////////////////////////
    
    /// <summary>グループの削除を行うRESTⅡ通信のデータ交換用クラス</summary>
    [XmlRoot("RemoteAccess")]
    public class DeleteGroupRequest
    {
        /// <summary>
        /// Serialized as an attribute of the RemoteAccess root rather than as a child element, and
        /// defaults to 1.0.
        /// </summary>
        [XmlAttribute]
        public string version = "1.0"; // バージョン
        public clsSessionInfo SessionInfo { get; set; } 	// sessionInfo(セッション情報)
        public clsDomainInfo DomainInfo { get; set; }		// domainInfo(ドメイン情報)
        public clsGroupInfo GroupInfo { get; set; }

        #region コンストラクタ
        /// <summary>空インスタンスの初期化</summary>
        public DeleteGroupRequest()
        {
            // All three parts are created here so callers can fill in nested fields straight away.
            this.SessionInfo = new clsSessionInfo();
            this.DomainInfo = new clsDomainInfo();
            this.GroupInfo = new clsGroupInfo();
        }
        #endregion
    }
}
