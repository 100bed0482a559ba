/*
 * Exception used to signal, for display to the caller, that a re-login after a session timeout
 * happened or failed; each constructor only forwards a message, a cause or both to Exception.
 */
using System;

using VPNManagementToolLib.DataAccess;
using VPNManagementToolLib.DataAccess.Auth; //デバッグ用

namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>セッションタイムアウト時の再ログイン処理外部表示用の特定Exception</summary>
    public class clsSessionTimeoutReLoginException : Exception
    {
        #region コンストラクタ

        // オーバーロード
        public clsSessionTimeoutReLoginException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        public clsSessionTimeoutReLoginException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// A null message makes Exception use its default message text, while the cause stays in
        /// InnerException.
        /// </summary>
        public clsSessionTimeoutReLoginException(Exception innerException)
          : base(null, innerException)
        {
        }

        #endregion
    }
}
