namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>
    /// VPN端末数情報を格納するモデルクラス
    /// </summary>
    public class clsVpnTermCountInfo
    {
        /// <summary>
        /// 登録済みVPN端末数
        /// </summary>
        public string RegisteredCount { get; set; }
        /// <summary>
        /// 登録可能VPN端末数
        /// </summary>
        public string AvailableCount { get; set; }

        /// <summary>
        /// 空インスタンスの初期化
        /// </summary>
        public clsVpnTermCountInfo() { }
    }
}
