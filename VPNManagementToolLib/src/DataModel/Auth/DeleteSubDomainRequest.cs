/*
 * Request body for subdomain deletion, serialized under a RemoteAccess root with session, domain,
 * force-delete and subdomain elements.
 */
using System.Xml.Serialization;

namespace VPNManagementToolLib.DataModel.Auth
{
    ///////////////////////////////////
    // サブドメイン削除 リクエスト
    ///////////////////////////////////
    
    /// <summary>ドメイン内のサブドメインを削除するRESTⅡのデータ交換用クラス</summary>
    [XmlRoot("RemoteAccess")]
    public class DeleteSubDomainRequest
    {
        [XmlAttribute]
        public string version = "1.0"; // バージョン

        public clsSessionInfo SessionInfo { get; set; } 	// sessionInfo(セッション情報)
        public clsDomainInfo DomainInfo { get; set; }		// domainInfo(ドメイン情報)

        /// <summary>
        /// The constructor never sets this string, so it stays null unless a caller assigns it, and
        /// XmlSerializer then writes no ForceDelete element.
        /// </summary>
        public string ForceDelete { get; set; }				// forceDelete

        public clsSubDomainInfo SubDomainInfo { get; set; } 	// subDomainInfo(サブドメイン情報)

        #region コンストラクタ
        /// <summary>空インスタンスの初期化</summary>
        public DeleteSubDomainRequest()
        {
            // Only the three object parts are created here, so nested fields can be set at once;
            // ForceDelete is not one of them.
            this.SessionInfo = new clsSessionInfo();
            this.DomainInfo = new clsDomainInfo();
            this.SubDomainInfo = new clsSubDomainInfo();
        }
        #endregion
    }
}
