/*
 * Exception raised when reading group information fails; each of its three constructors only
 * forwards a message, a cause or both to Exception.
 */
using System;

namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>VPN端末がドメインに属しているか確認するためのグループ情報取得時の特定Exception</summary>
    public class GetGroupException : Exception
    {
        #region コンストラクタ

        // オーバーロード
        public GetGroupException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        public GetGroupException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// A null message makes Exception use its default message text, and the cause stays in
        /// InnerException.
        /// </summary>
        public GetGroupException(Exception innerException)
          : base(null, innerException)
        {
        }

        #endregion
    }
}
