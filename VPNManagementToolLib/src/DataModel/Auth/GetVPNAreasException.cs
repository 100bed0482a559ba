/*
 * Internal exception raised when reading VPN target areas fails; each of its constructors only
 * forwards a message, a cause or both to Exception.
 */
using System;

namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>VPN対象エリア情報取得時の特定Exception</summary>
    internal class GetVPNAreasException : Exception
    {
        #region コンストラクタ

        // オーバーロード
        public GetVPNAreasException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        public GetVPNAreasException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// A null message makes Exception use its default message text, and the cause stays in
        /// InnerException.
        /// </summary>
        public GetVPNAreasException(Exception innerException)
          : base(null, innerException)
        {
        }

        #endregion
    }
}
