/*
 * Request body for a group query, serialized under a RemoteAccess root with session, domain,
 * query-type and subdomain elements; the nested enum lists the query types.
 */
using System.Xml.Serialization;

namespace VPNManagementToolLib.DataModel.Auth
{
    ///////////////////////////////////
    // ゲループ情報照会 リクエスト
    ///////////////////////////////////
    
    /// <summary>VPN端末がドメインに属しているか確認するためのグループ情報を取得するRESTⅡのデータ交換用クラス</summary>
    [XmlRoot("RemoteAccess")]
    public class GetGroupRequest
    {
        [XmlAttribute]
        public string version = "1.0"; // バージョン

        public clsSessionInfo SessionInfo { get; set; } 	// sessionInfo(セッション情報)
        public clsDomainInfo DomainInfo { get; set; }		// domainInfo(ドメイン情報)

        /// <summary>照会種別のEnum型定義</summary>
        public enum enumQueryType
        {
            /// <summary>すべて</summary>
            AllSubDomain = 0,
            /// <summary>対象のサブドメイン</summary>
            TargetSubDomainId = 1,
        }

        /// <summary>
        /// A string, not enumQueryType, so the enum is not applied automatically; to query one
        /// subdomain a caller stores its number as text, "1" for TargetSubDomainId, and "0" for
        /// AllSubDomain.
        /// </summary>
        public string QueryType { get; set; }	// queryType(照会種別)

        /// <summary>
        /// Only meaningful when QueryType selects a single subdomain; it is still created by the
        /// constructor and serialized either way.
        /// </summary>
        public clsSubDomainInfo SubDomainInfo { get; set; }	// subDomainInfo(サブドメイン情報)

        #region コンストラクタ 
        /// <summary>空インスタンスの初期化</summary>
        public GetGroupRequest ()
		{
            // QueryType is not set here and stays null, so XmlSerializer omits it until a caller
            // assigns it.
            this.SessionInfo = new clsSessionInfo();
            this.DomainInfo = new clsDomainInfo();
            this.SubDomainInfo = new clsSubDomainInfo();
		}
        #endregion

    }
}
