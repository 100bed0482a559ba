/*
 * Logs a user in to the authentication server and hands the new session back through out
 * parameters. It posts the user ID, password and domain name as XML to the auth_login entry. Only
 * when the reply code is OK does it fill the four out parameters with the issued session ID and
 * the credentials it was given. The other data access classes call it to log in again after a
 * session-invalid answer.
 */
using System;
using System.Security.Cryptography;
using System.Net;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementToolLib.DataAccess.Auth
{
	/// <summary>
	/// ログイン／認証システムクラス
	/// </summary>
	class LoginDA : DataAccessBase
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="authServerAccessInfo">認証サーバアクセス情報</param>
		public LoginDA(clsAuthServerAccessInfo authServerAccessInfo)
			: base(authServerAccessInfo)
        {
        }

		/// <summary>
		/// ログイン要求
		/// </summary>
		/// <param name="UserId">ユーザID</param>
		/// <param name="UserPassword">ユーザパスワード</param>
		/// <param name="DomainName">ドメイン名</param>
		/// <param name="SessionId">セッションID</param>
		/// <param name="LoginUserId">ログインユーザID</param>
		/// <param name="LoginUserPassword">ログインパスワード</param>
		/// <param name="LoginDomainName">ログインドメイン名</param>
		/// <returns>結果</returns>
		public UserLoginResponse Request(string UserId, string UserPassword, string DomainName,
			out string SessionId, out string LoginUserId, out string LoginUserPassword, out string LoginDomainName)
		{
			UserLoginResponse result = null;
			// C# requires out parameters to be set before a normal return, so all four are nulled
			// first; a caller that passes shared fields as out targets sees them cleared at once.
			SessionId = null;
			LoginUserId = null;
			LoginUserPassword = null;
			LoginDomainName = null;
			string xmlReqString = null;
			string xmlRspString = null;

			try
			{
				// A new cookie container drops any cookies held from an earlier session before the
				// login request is sent.
				_authServerAccessInfo.WebClientInstance.CookieContainer = new CookieContainer();

				// リクエスト情報作成
				UserLoginRequest request = new UserLoginRequest();
				request.UserInfo.UserId = UserId;
				request.UserInfo.UserPasswd = UserPassword;
				request.DomainInfo.DomainName = DomainName;

				// APIリクエスト要求(XML)作成
				xmlReqString = XmlSerialize(request, typeof(UserLoginRequest));

				// WEB-API呼出し
				xmlRspString = _authServerAccessInfo.WebClientInstance.UploadXmlString(string.Format(URL_FORMAT,
					_authServerAccessInfo.ServerHost, LabeledEnumAttribute.GetLabel(URL_API_ENTRY.auth_login)), xmlReqString);

				// レスポンスDeserialize
				result = (UserLoginResponse)XmlDeserialize(xmlRspString, typeof(UserLoginResponse));

				// ログインが正常終了の場合、発行されたセッションIDを出力パラメータに設定
				if (result.Response != null && result.Response.ResponseCode == clsResponse.RESPONSE_CODE_OK)
				{
					// A non-OK or missing Response leaves all four out values null, and the result
					// is still returned rather than thrown.
					SessionId = result.SessionInfo.SessionId;
					LoginUserId = UserId;
					LoginUserPassword = UserPassword;
					LoginDomainName = DomainName;
				}
			}
			catch (Exception ex)
			{
				// The password element is masked before the request text goes into the exception
				// message. If masking fails, for instance because the request was never built, the
				// text is used unchanged.
				try
				{
					// 場合はパスワード情報をダミーに置換（厳密ではないため失敗は許容し処理は継続する）
					xmlReqString = Util.Common.ReplaceStringBetweenTwoStrings(xmlReqString, "<UserPasswd>", "</UserPasswd>", "******");
				}
				catch
				{
					// 失敗は許容
				}

				throw new UserLogoutException(string.Format("Request:\r\n{0}\r\nResponse:\r\n{1}", xmlReqString, xmlRspString), ex);
			}

			return result;
		}
	}
}
