using System;

namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>認証された配布ユーザが利用可能なVPN端末の設定情報取得時の特定Exception</summary>
    public class GetAccessCfgException : Exception
    {
        /// <summary>オーバーロード</summary>
        /// <param name="message">エラーメッセージ</param>
        public GetAccessCfgException(string message) : base(message) { }
        /// <summary>オーバーロード</summary>
        /// <param name="message">エラーメッセージ</param>
        /// <param name="innerException">InnerException(原因となった例外)</param> 
        public GetAccessCfgException(string message, Exception innerException) : base(message, innerException) { }
        /// <summary>オーバーロード</summary>
        /// <param name="innerException">InnerException(原因となった例外)</param>
        public GetAccessCfgException(Exception innerException) : base(null, innerException) { }
    }
}
