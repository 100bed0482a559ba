/*
 * Exception raised when a group deletion fails; each of its three constructors only passes a
 * message, a cause or both on to Exception.
 */
using System;

using VPNManagementToolLib.DataAccess;
using VPNManagementToolLib.DataAccess.Auth;

namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>グループ情報削除実行時の特定Exception</summary>
    public class DeleteGroupException : Exception
    {
        #region コンストラクタ

        // オーバーロード
        public DeleteGroupException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        public DeleteGroupException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// Passes null as the message, so Exception supplies its default message text and the cause
        /// is kept in InnerException.
        /// </summary>
        public DeleteGroupException(Exception innerException)
          : base(null, innerException)
        {
        }

        #endregion
    }
}
