/*
 * Exception raised when removing a subdomain from a domain fails; each of its constructors only
 * forwards a message, a cause or both to Exception.
 */
using System;

using VPNManagementToolLib.DataAccess.Auth;

namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>ドメイン内のサブドメインを削除する処理が失敗した場合のException</summary>
    public class DeleteSubDomainException : Exception
    {
        #region コンストラクタ

        // オーバーロード
        public DeleteSubDomainException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        public DeleteSubDomainException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// A null message makes Exception use its default message text, while the cause stays in
        /// InnerException.
        /// </summary>
        public DeleteSubDomainException(Exception innerException)
          : base(null, innerException)
        {
        }

        #endregion
    }
}
