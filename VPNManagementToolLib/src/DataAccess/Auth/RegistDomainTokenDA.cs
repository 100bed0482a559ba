using System;
using System.Security.Cryptography;
using log4net;
using log4net.Config;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementToolLib.DataAccess.Auth
{
	/// <summary>
	/// ドメイン登録処理（二段階目）クラス
	/// </summary>
	internal class RegistDomainTokenDA : DataAccessBase
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="authServerAccessInfo">認証サーバアクセス情報</param>
		public RegistDomainTokenDA(clsAuthServerAccessInfo authServerAccessInfo)
			: base(authServerAccessInfo)
        {
        }

		/// <summary>
		/// ドメイン登録処理
		/// </summary>
		/// <param name="domainToken">ドメイントークン</param>
		/// <returns>結果</returns>
		private RegistDomainTokenResponse InternalRequest(clsDomainToken domainToken)
		{
			// Null until deserialization succeeds; failures throw rather than return null.
			RegistDomainTokenResponse result = null;
			string xmlReqString = null;
			string xmlRspString = null;

			try
			{
				// WEB-APIのURLを取得
				string apiUrlStr = LabeledEnumAttribute.GetLabel(URL_API_ENTRY.domain_regist_complete);

				// リクエスト情報作成
				RegistDomainTokenRequest request = new RegistDomainTokenRequest();
				// The token object is sent as the domain information of this second registration
				// step; no session id is set.
				request.DomainInfo = domainToken;

				// APIリクエスト要求(XML)作成
				xmlReqString = XmlSerialize(request, typeof(RegistDomainTokenRequest));

				// WEB-API呼出し
				xmlRspString = _authServerAccessInfo.WebClientInstance.UploadXmlString(string.Format(URL_FORMAT,
					_authServerAccessInfo.ServerHost, apiUrlStr), xmlReqString);

				// レスポンスDeserialize
				result = (RegistDomainTokenResponse)XmlDeserialize(xmlRspString, typeof(RegistDomainTokenResponse));
			}
			catch (Exception ex)
			{
				// Throws the same exception type as the first registration step, so callers cannot
				// tell the two steps apart by type. The request XML holds the administrator's password, so
				// the message carries only the response.
				throw new RegistDomainException(string.Format("Response:\r\n{0}", xmlRspString), ex);
			}

			return result;
		}

		/// <summary>
		/// ドメイン登録処理要求
		/// </summary>
		/// <param name="domainToken">ドメイントークン</param>
		/// <returns>結果</returns>
		public RegistDomainTokenResponse Request(clsDomainToken domainToken)
		{
			RegistDomainTokenResponse result = null;
			// A null result or a missing Response makes the timeout check throw
			// NullReferenceException.
			result = InternalRequest(domainToken);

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
					// them back below.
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
					// Wraps all failures, including the code-mismatch exception thrown above.
					throw new clsSessionTimeoutReLoginException("Failed to automatic re-login.", ex);
				}

				// ドメイン登録処理実行
				result = InternalRequest(domainToken);
			}

			// Only one re-login and retry; a repeated timeout is returned as is.
			return result;
		}
	}
}
