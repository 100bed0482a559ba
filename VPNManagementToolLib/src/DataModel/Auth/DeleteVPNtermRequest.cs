/*
 * Request body for VPN terminal deletion: a RemoteAccess root holding session, domain and
 * force-delete elements and a list of terminals, so one request can name several terminals.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace VPNManagementToolLib.DataModel.Auth
{
    ///////////////////////////////////
    // VPN端末削除 リクエスト
    ///////////////////////////////////
    
    /// <summary>VPN端末の削除を実行するRESTⅡのデータ交換用クラス</summary>
    [XmlRoot("RemoteAccess")]
    public class DeleteVPNtermRequest
    {
        [XmlAttribute]
        public string version = "1.0"; // バージョン
        
        public clsSessionInfo SessionInfo { get; set; } 	// sessionInfo(セッション情報)
		public clsDomainInfo DomainInfo { get; set; }		// domainInfo(ドメイン情報)

        public string ForceDelete { get; set; }				// forceDelete

        /// <summary>
        /// XmlArrayItem writes a VpnTermInfoList wrapper with one VpnTermInfo element per entry; an
        /// empty list yields an empty wrapper.
        /// </summary>
        [XmlArrayItem("VpnTermInfo")]
		public List<clsVpnTermInfo> VpnTermInfoList { get; set; }

        #region コンストラクタ
        /// <summary>空インスタンスの初期化</summary>
		public DeleteVPNtermRequest ()
		{
            this.SessionInfo = new clsSessionInfo();
            this.DomainInfo = new clsDomainInfo();
            // The list starts empty rather than null, so callers can Add terminals without
            // creating it; ForceDelete is left null.
            this.VpnTermInfoList = new List<clsVpnTermInfo>();
		}
        #endregion
    }
}
