/*
 * Exception raised when a user deletion fails; each of its three constructors only forwards a
 * message, a cause or both to Exception.
 */
using System;

using VPNManagementToolLib.DataAccess;
using VPNManagementToolLib.DataAccess.Auth; //デバッグ用

namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>ユーザ削除実行時の特定Exception</summary>
    public class DeleteUserException : Exception
    {
        #region コンストラクタ

        //// オーバーロード
        public DeleteUserException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        public DeleteUserException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// A null message makes Exception fall back to its default message text, and the cause is
        /// kept in InnerException.
        /// </summary>
        public DeleteUserException(Exception innerException)
          : base(null, innerException)
        {
        }

        #endregion
    }
}
