/*
 * Exception raised when reading VPN connection settings fails; each of its three constructors only
 * passes a message, a cause or both to Exception.
 */
using System;

namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>VPN接続設定情報取得時の特定Exception</summary>
    public class GetVPNtermConnectParamsException : Exception
    {
        public GetVPNtermConnectParamsException(string message) : base(message) { }
        public GetVPNtermConnectParamsException(string message, Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// With a null message, Exception supplies its default message text.
        /// </summary>
        public GetVPNtermConnectParamsException(Exception innerException) : base(null, innerException) { }
    }
}
