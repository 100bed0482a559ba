/*
 * Exception raised when reading VPN terminal counts fails; each of its constructors only forwards
 * a message, a cause or both to Exception.
 */
using System;

namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>VPN端末数情報取得時の特定Exception</summary>
    public class GetVPNtermCountException : Exception
    {
        public GetVPNtermCountException(string message) : base(message) { }
        public GetVPNtermCountException(string message, Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// With a null message, Exception supplies its default message text.
        /// </summary>
        public GetVPNtermCountException(Exception innerException) : base(null, innerException) { }
    }
}
