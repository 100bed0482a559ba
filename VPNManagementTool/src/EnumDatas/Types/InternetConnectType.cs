namespace VPNManagementTool.EnumDatas.Types
{
    /// <summary>
    /// インターネット接続種別を表す列挙型です
    /// </summary>
    public enum InternetConnectType
    {
        /// <summary>
        /// Directでの接続
        /// </summary>
        ConnectDirect = 0,
        /// <summary>
        /// 認証プロキシ経由での接続
        /// </summary>
        ConnectProxy = 1,
    }
}
