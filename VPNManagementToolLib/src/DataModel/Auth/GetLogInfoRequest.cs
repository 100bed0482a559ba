/*
 * Request body for collecting log information per domain, user or VPN terminal, serialized under a
 * RemoteAccess root with session, domain and log elements and two lists.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace VPNManagementToolLib.DataModel.Auth
{
    ///////////////////////////////////
    // アクセス状況照会 リクエスト
    ///////////////////////////////////
    
    /// <summary>ドメインや、ユーザ単位のログ情報を収集するRESTⅡのデータ交換用クラス</summary>
    [XmlRoot("RemoteAccess")]
    public class GetLogInfoRequest
    {
		[XmlAttribute]
		public string version = "1.0";  // バージョン
	    public clsSessionInfo SessionInfo { get; set; } 		// sessionInfo(セッション情報)
		public clsDomainInfo DomainInfo { get; set; }		// domainInfo(ドメイン情報)
		public clsLogInfo LogInfo { get; set; }				// logInfo(ログ情報)
		/// <summary>
		/// Serialized as a VpnTermInfoList wrapper with one VpnTermInfo element per terminal; an
		/// empty list still produces an empty wrapper.
		/// </summary>
		[XmlArrayItem("VpnTermInfo")]
		public List<clsVpnTermInfo> VpnTermInfoList { get; set; }		// vpntermInfo(VPN端末情報)
		/// <summary>
		/// Serialized as a UserInfoList wrapper with one UserInfo element per user, so both lists
		/// can narrow the same query.
		/// </summary>
		[XmlArrayItem("UserInfo")]
		public List<clsUserInfo> UserInfoList{ get; set; }			// userInfo(ユーザ情報)

        #region コンストラクタ 
        /// <summary>空インスタンスの初期化</summary>
        public GetLogInfoRequest ()
		{
			// Every part, including both lists, starts non-null so a caller can add filter entries
			// without creating them first.
			this.SessionInfo = new clsSessionInfo ();
			this.DomainInfo = new clsDomainInfo ();
			this.LogInfo = new clsLogInfo ();
			this.VpnTermInfoList = new List<clsVpnTermInfo> ();
			this.UserInfoList = new List<clsUserInfo> ();
		}
        #endregion
	}
}
