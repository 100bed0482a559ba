/*
 * Request body for reading a domain's configuration, serialized under a RemoteAccess root with
 * session and domain elements.
 */
using System.Xml.Serialization;

namespace VPNManagementToolLib.DataModel.Auth
{
    ///////////////////////////////////
    // ドメイン Config 情報取得 リクエスト
    ///////////////////////////////////
    
    /// <summary>ドメイン Config 情報を取得するRESTⅡのデータ交換用クラス</summary>
    [XmlRoot("RemoteAccess")]
    public class GetDomainConfigRequest
    {
        [XmlAttribute]
        public string version = "1.0"; // バージョン
        
        public clsSessionInfo SessionInfo { get; set; } 	// sessionInfo(セッション情報)
		public clsDomainInfo DomainInfo { get; set; }		// domainInfo(ドメイン情報)

        #region コンストラクタ
        /// <summary>空インスタンスの初期化</summary>
        public GetDomainConfigRequest() 
        {
            // Both parts are created here so a caller can set the session ID and domain fields
            // directly.
            this.SessionInfo = new clsSessionInfo ();
            this.DomainInfo = new clsDomainInfo ();
        }
        #endregion
    }
}
