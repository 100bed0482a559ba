/*
 * Exception raised when registering group information fails; each of its three constructors only
 * forwards a message, a cause or both to Exception.
 */
using System;

namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>グループ情報登録時の特定Exception</summary>
    public class RegistGroupException : Exception
    {
        #region コンストラクタ

        // オーバーロード
        public RegistGroupException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        public RegistGroupException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// A null message makes Exception use its default message text, while the cause stays in
        /// InnerException.
        /// </summary>
        public RegistGroupException(Exception innerException)
          : base(null, innerException)
        {
        }

        #endregion
    }
}
