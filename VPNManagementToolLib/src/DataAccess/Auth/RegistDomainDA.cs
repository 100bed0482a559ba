using System;
using System.Security.Cryptography;
using log4net;
using log4net.Config;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementToolLib.DataAccess.Auth
{
	/// <summary>
	/// ドメイン登録処理クラス
	/// </summary>
	internal class RegistDomainDA : DataAccessBase
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="authServerAccessInfo">認証サーバアクセス情報</param>
		public RegistDomainDA(clsAuthServerAccessInfo authServerAccessInfo)
			: base(authServerAccessInfo)
        {
        }

		/// <summary>
		/// ドメイン追加処理
		/// </summary>
		/// <param name="newDomainInfo">追加ドメイン情報</param>
		/// <returns>結果</returns>
		private RegistDomainResponse InternalRequest(clsDomainInfo newDomainInfo)
		{
			// Null until deserialization succeeds; failures throw instead of returning null.
			RegistDomainResponse result = null;
			string xmlReqString = null;
			string xmlRspString = null;

			try
			{
				// WEB-APIのURLを取得
				string apiUrlStr = LabeledEnumAttribute.GetLabel(URL_API_ENTRY.domain_regist);

				// リクエスト情報作成
				RegistDomainRequest request = new RegistDomainRequest();
				// No session id is set on this request, unlike the group and user registration
				// calls, although the timeout retry below still runs.
				request.DomainInfo = newDomainInfo;

				// APIリクエスト要求(XML)作成
				xmlReqString = XmlSerialize(request, typeof(RegistDomainRequest));

				// WEB-API呼出し
				xmlRspString = _authServerAccessInfo.WebClientInstance.UploadXmlString(string.Format(URL_FORMAT,
					_authServerAccessInfo.ServerHost, apiUrlStr), xmlReqString);

				// レスポンスDeserialize
				result = (RegistDomainResponse)XmlDeserialize(xmlRspString, typeof(RegistDomainResponse));
			}
			catch (Exception ex)
			{
				// The request XML holds the administrator's password, so the message carries only the
				// response, which may be null if the failure came early.
				throw new RegistDomainException(string.Format("Response:\r\n{0}", xmlRspString), ex);
			}

			return result;
		}

		/// <summary>
		/// ドメイン追加処理要求
		/// </summary>
		/// <param name="newDomainInfo">追加ドメイン情報</param>
		/// <returns>結果</returns>
		public RegistDomainResponse Request(clsDomainInfo newDomainInfo)
		{
			RegistDomainResponse result = null;
			// A null result or a missing Response element makes the timeout check throw
			// NullReferenceException.
			result = InternalRequest(newDomainInfo);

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
					// The stored credentials are both inputs and out targets; a failed login
					// puts all four back below.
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
					// Wraps every failure, including the code-mismatch exception thrown just
					// above.
					throw new clsSessionTimeoutReLoginException("Failed to automatic re-login.", ex);
				}

				// ドメイン追加処理実行
				result = InternalRequest(newDomainInfo);
			}

			// At most one retry; a second timeout response is returned unchanged.
			return result;
		}
	}
}
