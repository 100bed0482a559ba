using System;
 
namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>システムパラメータ情報取得時の特定Exception</summary>
    public class GetSystemParamsException : Exception
    {
        /// <summary>オーバーロード</summary>
        /// <param name="message">エラーメッセージ</param>
        public GetSystemParamsException(string message) : base(message) { }
        /// <summary>オーバーロード</summary>
        /// <param name="message">エラーメッセージ</param>
        /// <param name="innerException">InnerException(原因となった例外)</param>
        public GetSystemParamsException(string message, Exception innerException) : base(message, innerException) { }
        /// <summary>オーバーロード</summary>
        /// <param name="innerException">InnerException(原因となった例外)</param>
        public GetSystemParamsException(Exception innerException) : base(null, innerException) { }
    }
}
