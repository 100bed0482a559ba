using System.Collections.Generic;

using VPNManagementToolLib.DataAccess;

namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>
    /// API応答コードマスタの定義クラス
    /// </summary>
    public class clsResponse
    {
        /// <summary>
        /// API応答コード
        /// </summary>
        public string ResponseCode { get; set; }
        /// <summary>
        /// REST 情報
        /// RESTⅡ 5.4.3.1.2 サーバ処理時間
        /// </summary>
        public string ResponseTime { get; set; }

        /// <summary>
        /// 正常終了のResponseCode定数
        /// </summary>
        public const string RESPONSE_CODE_OK = "E0000000";
        /// <summary>
        /// セッションID不正のResponseCode定数
        /// </summary>
        public const string RESPONSE_CODE_SESSION_ID_NG = "E0003000";
        /// <summary>
        /// 未登録のVPN端末のResponseCode定数 
        /// </summary>
        public const string RESPONSE_CODE_NO_VPNTERM = "E0085060";
        /// <summary>
        /// Filled once, when the type is first used. If GetWarningCodeList throws, every later use
        /// of clsResponse fails with a type initialization error. Readonly only fixes the
        /// reference, not the list contents.
        /// </summary>
        static public readonly List<string> WARN_RESPONSE_CODE_LIST
            = new List<string>(ResponseMessageDA.GetWarningCodeList());

        /// <summary>
        /// clsResponse空インスタンス
        /// </summary>
        public clsResponse ()
        {
        }
    }
}
