using System;
using log4net;
using log4net.Config;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementToolLib.DataAccess.Auth
{
	/// <summary>
	/// ユーザ登録システムクラス
	/// </summary>
	internal class RegistUserDA : DataAccessBase
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="authServerAccessInfo">認証サーバアクセス情報</param>
		public RegistUserDA(clsAuthServerAccessInfo authServerAccessInfo)
			: base(authServerAccessInfo)
        {
		}

		/// <summary>
		/// ユーザ登録処理
		/// </summary>
		/// <param name="DomainName">ドメイン名</param>
		/// <param name="newUser">追加ユーザ情報</param>
		/// <returns>結果</returns>
		private RegistUserResponse InternalRequest(string DomainName, clsUserInfo newUser)
		{
			// Null until deserialization succeeds; failures throw rather than return null.
			RegistUserResponse result = null;
			string xmlReqString = null;
			string xmlRspString = null;

			try
			{
				// リクエスト情報作成
				RegistUserRequest request = new RegistUserRequest();
				// The session id is read at call time so the retry uses the id from re-login.
				request.SessionInfo.SessionId = _authServerAccessInfo.SessionId;
				request.DomainInfo.DomainName = DomainName;
				// A null user leaves the request's default UserInfo in place instead of assigning
				// null.
				if (newUser != null)
				{
					request.UserInfo = newUser;
				}

				// APIリクエスト要求(XML)作成
				xmlReqString = XmlSerialize(request, typeof(RegistUserRequest));

				// WEB-API呼出し
				xmlRspString = _authServerAccessInfo.WebClientInstance.UploadXmlString(string.Format(URL_FORMAT, 
					_authServerAccessInfo.ServerHost, LabeledEnumAttribute.GetLabel(URL_API_ENTRY.user_regist)), xmlReqString);

				// レスポンスDeserialize
				result = (RegistUserResponse)XmlDeserialize(xmlRspString, typeof(RegistUserResponse));
			}
			catch (Exception ex)
			{
				// The request XML holds the user's password, so the message carries only the response.
				throw new RegistUserException(string.Format("Response:\r\n{0}", xmlRspString), ex);
			}

			return result;
		}

		/// <summary>
		/// ユーザ登録処理要求
		/// </summary>
		/// <param name="DomainName">ドメイン名</param>
		/// <param name="newUser">追加ユーザ情報</param>
		/// <returns>結果</returns>
		public RegistUserResponse Request(string DomainName, clsUserInfo newUser)
		{
			RegistUserResponse result = null;
			// A null result or a missing Response makes the timeout check throw
			// NullReferenceException.
			result = InternalRequest(DomainName, newUser);

			// セッションタイムアウトの場合は自動でログインをやり直す
			if (result.Response.ResponseCode == clsResponse.RESPONSE_CODE_SESSION_ID_NG)
			{
				var savedSessionId = _authServerAccessInfo.SessionId;
				var savedLoginUserId = _authServerAccessInfo.LoginUserId;
				var savedLoginUserPassword = _authServerAccessInfo.LoginUserPassword;
				var savedLoginDomainName = _authServerAccessInfo.LoginDomainName;
				try
				{
					// 自動再ログイン
					LoginDA loginDA = new LoginDA(_authServerAccessInfo);
					// The shared credentials are both inputs and out targets; a failed login puts
					// all four back below.
					UserLoginResponse loginResult = loginDA.Request(_authServerAccessInfo.LoginUserId,
						_authServerAccessInfo.LoginUserPassword, _authServerAccessInfo.LoginDomainName,
						out _authServerAccessInfo.SessionId, out _authServerAccessInfo.LoginUserId,
						out _authServerAccessInfo.LoginUserPassword, out _authServerAccessInfo.LoginDomainName);
					if (loginResult.Response == null || loginResult.Response.ResponseCode != clsResponse.RESPONSE_CODE_OK)
					{
						// ログイン失敗
						throw new clsSessionTimeoutReLoginException(string.Format("Failed to automatic re-login.({0})",
							loginResult.Response == null ? "null" : loginResult.Response.ResponseCode));
					}
				}
				catch (Exception ex)
				{
					// The stored session and credential values are kept as they were before the attempt.
					_authServerAccessInfo.SessionId = savedSessionId;
					_authServerAccessInfo.LoginUserId = savedLoginUserId;
					_authServerAccessInfo.LoginUserPassword = savedLoginUserPassword;
					_authServerAccessInfo.LoginDomainName = savedLoginDomainName;
					// Wraps every failure, including the code-mismatch exception thrown above.
					throw new clsSessionTimeoutReLoginException("Failed to automatic re-login.", ex);
				}

				// ユーザ登録処理実行
				result = InternalRequest(DomainName, newUser);
			}

			// Only one retry; a repeated timeout is returned unchanged.
			return result;
		}
	}
}
