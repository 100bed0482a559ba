/*
 * Exception raised when registering domain information fails; each of its three constructors only
 * forwards a message, a cause or both to Exception.
 */
using System;

namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>ドメイン情報登録時の特定Exception</summary>
    public class RegistDomainException : Exception
    {
        #region コンストラクタ

        // オーバーロード
        public RegistDomainException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        public RegistDomainException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// A null message makes Exception use its default message text, while the cause stays in
        /// InnerException.
        /// </summary>
        public RegistDomainException(Exception innerException)
          : base(null, innerException)
        {
        }

        #endregion
    }
}
