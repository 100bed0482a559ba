using VPNManagementToolLib.DataAccess.Auth;

namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>
    /// 認証サーバアクセス用情報を格納するクラスのモデルクラス
    /// </summary>
    internal class clsAuthServerAccessInfo
    {
        /// <summary>
        /// 認証サーバホスト
        /// (IPアドレスまたは認証サーバFQDN)
        /// </summary>
        public string ServerHost;
        /// <summary>
        /// プロキシサーバ情報クラスのインスタンス
        /// </summary>
        public clsProxyInfo ProxyInfo;
        /// <summary>
        /// セッションID
        /// </summary>
        public string SessionId;
        /// <summary>
        /// ログインドメイン名
        /// </summary>
        public string LoginDomainName;
        /// <summary>
        /// ログインユーザID
        /// </summary>
        public string LoginUserId;
        /// <summary>
        /// ログインユーザパスワード
        /// </summary>
        public string LoginUserPassword;
        /// <summary>
        /// WebClientExクラスのインスタンス
        /// </summary>
        public WebClientEx WebClientInstance = new WebClientEx();
    }
}
