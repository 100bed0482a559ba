/*
 * Internal exception raised when an access-status query fails; each of its three constructors only
 * forwards a message, a cause or both to Exception.
 */
using System;

using VPNManagementToolLib.DataAccess;
using VPNManagementToolLib.DataAccess.Auth; //デバッグ用

namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>アクセス状況照会時の特定Exception</summary>
    internal class GetLogInfoException : Exception
    {
        #region コンストラクタ

        // オーバーロード
        public GetLogInfoException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        public GetLogInfoException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// A null message makes Exception fall back to its default message text, and the cause is
        /// kept in InnerException.
        /// </summary>
        public GetLogInfoException(Exception innerException)
          : base(null, innerException)
        {
        }

        #endregion
    }
}
