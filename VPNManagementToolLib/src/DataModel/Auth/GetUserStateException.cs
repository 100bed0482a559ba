using System;
 
namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>ユーザ状態情報取得時の特定Exception</summary>
    public class GetUserStateException : Exception
    {
        /// <summary>オーバーロード</summary>
        /// <param name="message">エラーメッセージ</param>
        public GetUserStateException(string message) : base(message) { }
        /// <summary>オーバーロード</summary>
        /// <param name="message">エラーメッセージ</param>
        /// <param name="innerException">InnerException(原因となった例外)</param>
        public GetUserStateException(string message, Exception innerException) : base(message, innerException) { }
        /// <summary>オーバーロード</summary>
        /// <param name="innerException">InnerException(原因となった例外)</param>
        public GetUserStateException(Exception innerException) : base(null, innerException) { }
    }
}
