using System.Xml.Serialization;
using VPNManagementToolLib.Util;

namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>
    /// ログアウト要求
    /// </summary>
    [XmlRoot("RemoteAccess")]
    public class UserLogoutRequest
    {
        /// <summary>
        /// セッション情報
        /// </summary>
        public clsSessionInfo SessionInfo { get; set; }
        /// <summary>
        /// ドメイン情報
        /// </summary>
        public clsDomainInfo DomainInfo { get; set; }
        

        /// <summary>
        /// [read-only]
        /// XMLドキュメントに出力するバージョン
        /// </summary>
        [XmlAttribute]
        public string version = "1.0";

        
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UserLogoutRequest()
        {
            // Both nested objects are created up front so callers can fill their fields without
            // null checks. XmlSerializer writes both elements because they are not null.
            SessionInfo = new clsSessionInfo();
            DomainInfo = new clsDomainInfo();
        }

    }
}
