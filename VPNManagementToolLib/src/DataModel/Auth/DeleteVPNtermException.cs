/*
 * Exception raised when deleting a VPN terminal fails; each of its three constructors only hands a
 * message, a cause or both to Exception.
 */
using System;

using VPNManagementToolLib.DataAccess;
using VPNManagementToolLib.DataAccess.Auth; //デバッグ用

namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>VPN端末削除実行時の特定Exception</summary>
    public class DeleteVPNtermException : Exception
    {
        #region コンストラクタ

        // オーバーロード
        public DeleteVPNtermException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        public DeleteVPNtermException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// Passing null as the message makes Exception supply its default message text, and the
        /// cause is kept in InnerException.
        /// </summary>
        public DeleteVPNtermException(Exception innerException)
          : base(null, innerException)
        {
        }

        #endregion
    }
}
