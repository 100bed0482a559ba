/*
 * Fetches the connection parameters of one VPN terminal in a domain from the authentication
 * server, using the session ID held in the shared access info. InternalRequest serializes a
 * request carrying the session, the domain name and the terminal info object, posts it to the
 * vpnterm_get_connect_params entry and deserializes the reply. Request makes one automatic
 * re-login through LoginDA when the server answers with the session-invalid code, then repeats the
 * fetch once.
 */
using System;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementToolLib.DataAccess.Auth
{
	/// <summary>
	/// アプライアンス接続情報取得クラス
	/// </summary>
	internal class GetVPNtermConnectParamsDA : DataAccessBase
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="authServerAccessInfo">認証サーバアクセス情報</param>
		public GetVPNtermConnectParamsDA(clsAuthServerAccessInfo authServerAccessInfo)
			: base(authServerAccessInfo)
        {
        }

		/// <summary>
		/// アプライアンス接続情報取得処理
		/// </summary>
		/// <param name="DomainName">ドメイン名</param>
		/// <param name="targetTermInfo">対象VPNターミナル情報</param>
		/// <returns>結果</returns>
		private GetVPNtermConnectParamsResponse InternalRequest(string DomainName, clsVpnTermInfo targetTermInfo)
		{
			GetVPNtermConnectParamsResponse result = null;
			// Declared outside the try so the catch can put whichever XML texts exist into the
			// exception; both are still null if building the request failed.
			string xmlReqString = null;
			string xmlRspString = null;

			try
			{
				// リクエスト情報作成
				GetVPNtermConnectParamsRequest request = new GetVPNtermConnectParamsRequest();
				// Read on each call, so the second call after a re-login sends the new session ID.
				request.SessionInfo.SessionId = _authServerAccessInfo.SessionId;
				request.DomainInfo.DomainName = DomainName;
				// The caller's terminal info object is attached directly rather than copied field
				// by field, so all of its serialized fields go into the request.
				request.VpnTermInfo = targetTermInfo;

				// APIリクエスト要求(XML)作成
				xmlReqString = XmlSerialize(request, typeof(GetVPNtermConnectParamsRequest));

				// WEB-API呼出し
				xmlRspString = _authServerAccessInfo.WebClientInstance.UploadXmlString(string.Format(URL_FORMAT,
					_authServerAccessInfo.ServerHost, LabeledEnumAttribute.GetLabel(URL_API_ENTRY.vpnterm_get_connect_params)), xmlReqString);

				// レスポンスDeserialize
				result = (GetVPNtermConnectParamsResponse)XmlDeserialize(xmlRspString, typeof(GetVPNtermConnectParamsResponse));
			}
			catch (Exception ex)
			{
				// Every failure inside the try, whether from the network or from XML handling,
				// leaves as GetVPNtermConnectParamsException with both XML texts in the message.
				throw new GetVPNtermConnectParamsException(string.Format("Request:\r\n{0}\r\nResponse:\r\n{1}", xmlReqString, xmlRspString), ex);
			}

			return result;
		}

		/// <summary>
		/// アプライアンス接続情報取得要求
		/// </summary>
		/// <param name="DomainName">ドメイン名</param>
		/// <param name="targetTermInfo">対象VPNターミナル情報</param>
		/// <returns>結果</returns>
		public GetVPNtermConnectParamsResponse Request(string DomainName, clsVpnTermInfo targetTermInfo)
		{
			GetVPNtermConnectParamsResponse result = null;
			// Results with any other code, errors included, pass straight back to the caller.
			result = InternalRequest(DomainName, targetTermInfo);

			// セッションタイムアウトの場合は自動でログインをやり直す
			if (result.Response.ResponseCode == clsResponse.RESPONSE_CODE_SESSION_ID_NG)
			{
				// The stored credentials are passed in and the same fields are the out targets, so
				// they are saved here and put back if the login fails.
				var savedSessionId = _authServerAccessInfo.SessionId;
				var savedLoginUserId = _authServerAccessInfo.LoginUserId;
				var savedLoginUserPassword = _authServerAccessInfo.LoginUserPassword;
				var savedLoginDomainName = _authServerAccessInfo.LoginDomainName;
				try
				{
					// 自動再ログイン
					LoginDA loginDA = new LoginDA(_authServerAccessInfo);
					// LoginDA sets its out parameters to null first, so from this call on the
					// shared fields hold null until a successful login fills them.
					UserLoginResponse loginResult = loginDA.Request(_authServerAccessInfo.LoginUserId,
						_authServerAccessInfo.LoginUserPassword, _authServerAccessInfo.LoginDomainName,
						out _authServerAccessInfo.SessionId, out _authServerAccessInfo.LoginUserId,
						out _authServerAccessInfo.LoginUserPassword, out _authServerAccessInfo.LoginDomainName);
					// A refused login is thrown inside the try, so a refused login and a failed
					// login both go through the same catch and restore the saved values.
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
					// The original cause is kept as the inner exception, and no second fetch is
					// made.
					throw new clsSessionTimeoutReLoginException("Failed to automatic re-login.", ex);
				}

				// アプライアンス接続情報取得処理実行
				result = InternalRequest(DomainName, targetTermInfo);
			}

			// Only one re-login is tried, and a second session-invalid answer is returned
			// unchanged.
			return result;
		}
	}
}
