/*
 * Adds a subdomain to a domain on the authentication server. InternalRequest puts the stored
 * session ID, the domain name, the registration type as its integer value and the caller's
 * subdomain info into a request. It then serializes the request, posts it to the subdomain_regist
 * entry and deserializes the reply into RegistSubDomanResponse. Request calls it once. On a
 * session-invalid answer, Request logs in again through LoginDA with the credentials kept in the
 * shared access info, restores them if that fails, and then repeats the call a single time.
 */
using System;
using log4net;
using log4net.Config;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementToolLib.DataAccess.Auth
{
	/// <summary>
	/// サブドメイン登録システムクラス
	/// </summary>
	internal class RegistSubDomainDA : DataAccessBase
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="authServerAccessInfo">認証サーバアクセス情報</param>
		public RegistSubDomainDA(clsAuthServerAccessInfo authServerAccessInfo)
			: base(authServerAccessInfo)
        {
        }

		/// <summary>
		/// サブドメイン追加処理
		/// </summary>
		/// <param name="DomainName">ドメイン名</param>
		/// <param name="newSubDomain">追加サブドメイン</param>
		/// <param name="RegistType">追加種別</param>
		/// <returns>結果</returns>
		private RegistSubDomanResponse InternalRequest(string DomainName,
			clsSubDomainInfo newSubDomain, clsSubDomainInfo.enumRegistType RegistType)
		{
			RegistSubDomanResponse result = null;
			// Null until the step that sets them, so the exception message reflects how far the
			// call got.
			string xmlReqString = null;
			string xmlRspString = null;

			try
			{
				// リクエスト情報作成
				RegistSubDomainRequest request = new RegistSubDomainRequest();
				// Read on each call, so after a re-login the repeated call sends the new ID.
				request.SessionInfo.SessionId = _authServerAccessInfo.SessionId;
				request.DomainInfo.DomainName = DomainName;
				// The enum is sent as its underlying integer, so the server sees the member's
				// numeric value, not its name.
				request.RegistType = (int)RegistType;
				request.SubDomainInfo = newSubDomain;

				// APIリクエスト要求(XML)作成
				xmlReqString = XmlSerialize(request, typeof(RegistSubDomainRequest));

				// WEB-API呼出し
				xmlRspString = _authServerAccessInfo.WebClientInstance.UploadXmlString(string.Format(URL_FORMAT,
					_authServerAccessInfo.ServerHost, LabeledEnumAttribute.GetLabel(URL_API_ENTRY.subdomain_regist)), xmlReqString);

				// レスポンスDeserialize
				result = (RegistSubDomanResponse)XmlDeserialize(xmlRspString, typeof(RegistSubDomanResponse));
			}
			catch (Exception ex)
			{
				// All failures are wrapped as RegistSubDomainException, with both XML texts and
				// the cause.
				throw new RegistSubDomainException(string.Format("Request:\r\n{0}\r\nResponse:\r\n{1}", xmlReqString, xmlRspString), ex);
			}

			return result;
		}

		/// <summary>
		/// サブドメイン追加処理要求
		/// </summary>
		/// <param name="DomainName">ドメイン名</param>
		/// <param name="newSubDomain">追加サブドメイン</param>
		/// <param name="RegistType">追加種別</param>
		/// <returns>結果</returns>
		public RegistSubDomanResponse Request(string DomainName,
			clsSubDomainInfo newSubDomain, clsSubDomainInfo.enumRegistType RegistType)
		{
			RegistSubDomanResponse result = null;
			// Codes other than session-invalid are returned for the caller to check.
			result = InternalRequest(DomainName, newSubDomain, RegistType);

			// セッションタイムアウトの場合は自動でログインをやり直す
			if (result.Response.ResponseCode == clsResponse.RESPONSE_CODE_SESSION_ID_NG)
			{
				// LoginDA writes into these same fields through out parameters and nulls them
				// first, so they are copied here for restoring.
				var savedSessionId = _authServerAccessInfo.SessionId;
				var savedLoginUserId = _authServerAccessInfo.LoginUserId;
				var savedLoginUserPassword = _authServerAccessInfo.LoginUserPassword;
				var savedLoginDomainName = _authServerAccessInfo.LoginDomainName;
				try
				{
					// 自動再ログイン
					LoginDA loginDA = new LoginDA(_authServerAccessInfo);
					// The stored credentials are both inputs and out targets; a failed login
					// puts them back below.
					UserLoginResponse loginResult = loginDA.Request(_authServerAccessInfo.LoginUserId,
						_authServerAccessInfo.LoginUserPassword, _authServerAccessInfo.LoginDomainName,
						out _authServerAccessInfo.SessionId, out _authServerAccessInfo.LoginUserId,
						out _authServerAccessInfo.LoginUserPassword, out _authServerAccessInfo.LoginDomainName);
					// A missing Response counts as a failed login; the exception is caught below
					// so the restore runs.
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
					// The fields are restored, the original cause is kept as the inner exception,
					// and no second registration attempt is made.
					throw new clsSessionTimeoutReLoginException("Failed to automatic re-login.", ex);
				}

				// サブドメイン追加処理実行
				result = InternalRequest(DomainName, newSubDomain, RegistType);
			}

			// There is at most one re-login, and a second session-invalid result is returned
			// unchanged.
			return result;
		}
	}
}
