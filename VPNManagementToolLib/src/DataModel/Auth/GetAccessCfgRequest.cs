/*
 * Request body asking which VPN terminal settings an authenticated distribution user may use,
 * serialized under a RemoteAccess root with session, domain and user elements.
 */
using System.Xml.Serialization;


namespace VPNManagementToolLib.DataModel.Auth
{
    ///////////////////////////////////
    // VPN接続設定情報取得 リクエスト
    ///////////////////////////////////
    
    /// <summary>認証された配布ユーザが利用可能なVPN端末の設定情報を取得するRESTⅡのデータ交換用クラス</summary>
    [XmlRoot("RemoteAccess")]
    public class GetAccessCfgRequest
    {
        /// <summary>
        /// Written as an attribute of the root element, with a default of 1.0.
        /// </summary>
        [XmlAttribute]
        public string version = "1.0"; // バージョン

        public clsSessionInfo SessionInfo { get; set; } 	// sessionInfo(セッション情報)
		public clsDomainInfo DomainInfo { get; set; }		// domainInfo(ドメイン情報)
        public clsUserInfo UserInfo { get; set; }			// userInfo(ユーザ情報)

        #region コンストラクタ 
        /// <summary>空インスタンスの初期化</summary>
		public GetAccessCfgRequest ()
		{
			// All three parts are created up front, so a caller only has to set nested fields
			// before sending.
			this.SessionInfo = new clsSessionInfo ();
			this.DomainInfo = new clsDomainInfo ();
			this.UserInfo = new clsUserInfo ();
		}
        #endregion
	}
}
