namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>
    /// sessionInfo (セッション情報) データ交換用クラス
    /// </summary>
    public class clsSessionInfo
    {
        /// <summary>
        /// Written as the SessionId element inside each request's SessionInfo.
        /// </summary>
        public string SessionId { get; set; }	// セッションID

        /// <summary>
        /// 空インスタンスの初期化
        /// </summary>
        public clsSessionInfo() { }
    }
}
