/*
 * Asks the authentication server for the number of VPN terminals in a domain. It sends only the
 * stored session ID and the domain name to the vpnterm_get_count entry and deserializes the XML
 * reply. Request makes the call and, on a session-invalid answer, logs in again through LoginDA
 * and repeats it once. This retry receives the login's outputs in locals and writes them to the
 * shared access info only after the login has succeeded, so a failed login leaves the stored
 * values untouched without any saving.
 */
using System;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementToolLib.DataAccess.Auth
{
	/// <summary>
	/// VPNターミナル数取得
	/// </summary>
	internal class GetVPNtermCountDA : DataAccessBase
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="authServerAccessInfo">認証サーバアクセス情報</param>
		public GetVPNtermCountDA(clsAuthServerAccessInfo authServerAccessInfo)
			: base(authServerAccessInfo)
        {
        }

		/// <summary>
		/// VPNターミナル数取得
		/// </summary>
		/// <param name="DomainName">ドメイン名</param>
		/// <returns>結果</returns>
		private GetVPNtermCountResponse InternalRequest(string DomainName)
		{
			GetVPNtermCountResponse result = null;
			// Null until set, so the exception message shows how far the call got.
			string xmlReqString = null;
			string xmlRspString = null;

			try
			{
				// リクエスト情報作成
				GetVPNtermCountRequest request = new GetVPNtermCountRequest();
				request.SessionInfo.SessionId = _authServerAccessInfo.SessionId;
				request.DomainInfo.DomainName = DomainName;

				// APIリクエスト要求(XML)作成
				xmlReqString = XmlSerialize(request, typeof(GetVPNtermCountRequest));

				// WEB-API呼出し
				xmlRspString = _authServerAccessInfo.WebClientInstance.UploadXmlString(string.Format(URL_FORMAT,
					_authServerAccessInfo.ServerHost, LabeledEnumAttribute.GetLabel(URL_API_ENTRY.vpnterm_get_count)), xmlReqString);

				// レスポンスDeserialize
				result = (GetVPNtermCountResponse)XmlDeserialize(xmlRspString, typeof(GetVPNtermCountResponse));
			}
			catch (Exception ex)
			{
				// Wraps any failure as GetVPNtermCountException, with both XML texts and the
				// cause.
				throw new GetVPNtermCountException(string.Format("Request:\r\n{0}\r\nResponse:\r\n{1}", xmlReqString, xmlRspString), ex);
			}

			return result;
		}

		/// <summary>
		/// VPNターミナル数取得要求
		/// </summary>
		/// <param name="DomainName">ドメイン名</param>
		/// <returns>結果</returns>
		public GetVPNtermCountResponse Request(string DomainName)
		{
			GetVPNtermCountResponse result = null;
			// Any code other than session-invalid is handed back unchanged.
			result = InternalRequest(DomainName);

			// セッションタイムアウトの場合は自動でログインをやり直す
			if (result.Response.ResponseCode == clsResponse.RESPONSE_CODE_SESSION_ID_NG)
			{
				try
				{
					// 自動再ログイン
					LoginDA loginDA = new LoginDA(_authServerAccessInfo);
					// The stored credentials are the inputs; the out values are stored only after
					// a successful login.
					string newSessionId, newUserId, newUserPassword, newDomainName;
					UserLoginResponse loginResult = loginDA.Request(_authServerAccessInfo.LoginUserId,
						_authServerAccessInfo.LoginUserPassword, _authServerAccessInfo.LoginDomainName,
						out newSessionId, out newUserId,
						out newUserPassword, out newDomainName);
					if (loginResult.Response == null || loginResult.Response.ResponseCode != clsResponse.RESPONSE_CODE_OK)
					{
						// ログイン失敗
						throw new clsSessionTimeoutReLoginException(string.Format("Failed to automatic re-login.({0})",
							loginResult.Response == null ? "null" : loginResult.Response.ResponseCode));
					}
					// This is reached only when the response code was OK, so these are the values
					// LoginDA set on success: the new session ID and the credentials that were
					// sent.
					_authServerAccessInfo.SessionId = newSessionId;
					_authServerAccessInfo.LoginUserId = newUserId;
					_authServerAccessInfo.LoginUserPassword = newUserPassword;
					_authServerAccessInfo.LoginDomainName = newDomainName;
				}
				catch (Exception ex)
				{
					// No shared field was changed on this path, so nothing needs restoring before
					// the cause is wrapped.
					throw new clsSessionTimeoutReLoginException("Failed to automatic re-login.", ex);
				}

				// VPNターミナル数取得処理実行
				result = InternalRequest(DomainName);
			}

			// A second session-invalid answer is returned as is, because re-login happens at most
			// once.
			return result;
		}
	}
}
