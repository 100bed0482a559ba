/*
 * Registers a new group in a domain on the authentication server. InternalRequest sends the stored
 * session ID, the domain name and the caller's group info object as XML to the group_regist entry
 * and deserializes the reply, wrapping any failure with both XML texts. Request runs it, and when
 * the server answers that the session is invalid, logs in again through LoginDA with the stored
 * credentials and sends the registration once more. A second session-invalid answer is returned
 * unchanged.
 */
using System;
using log4net;
using log4net.Config;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementToolLib.DataAccess.Auth
{
	/// <summary>
	/// グループ登録システムクラス
	/// </summary>
	internal class RegistGroupDA : DataAccessBase
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="authServerAccessInfo">認証サーバアクセス情報</param>
		public RegistGroupDA(clsAuthServerAccessInfo authServerAccessInfo)
			: base(authServerAccessInfo)
        {
        }

		/// <summary>
		/// グループ登録処理
		/// </summary>
		/// <param name="DomainName">ドメイン名</param>
		/// <param name="newGroupInfo">追加グループ情報</param>
		/// <returns>結果</returns>
		private RegistGroupResponse InternalRequest(string DomainName, clsGroupInfo newGroupInfo)
		{
			RegistGroupResponse result = null;
			// Declared outside the try so the catch can show them; either may still be null there.
			string xmlReqString = null;
			string xmlRspString = null;

			try
			{
				// リクエスト情報作成
				RegistGroupRequest request = new RegistGroupRequest();
				// Taken fresh on every call, so the repeated registration uses the session ID from
				// the re-login.
				request.SessionInfo.SessionId = _authServerAccessInfo.SessionId;
				request.DomainInfo.DomainName = DomainName;
				request.GroupInfo = newGroupInfo;

				// APIリクエスト要求(XML)作成
				xmlReqString = XmlSerialize(request, typeof(RegistGroupRequest));

				// WEB-API呼出し
				xmlRspString = _authServerAccessInfo.WebClientInstance.UploadXmlString(string.Format(URL_FORMAT,
					_authServerAccessInfo.ServerHost, LabeledEnumAttribute.GetLabel(URL_API_ENTRY.group_regist)), xmlReqString);

				// レスポンスDeserialize
				result = (RegistGroupResponse)XmlDeserialize(xmlRspString, typeof(RegistGroupResponse));
			}
			catch (Exception ex)
			{
				// Any error, from the network or from XML handling, leaves as RegistGroupException
				// carrying the request text, the response text and the cause.
				throw new RegistGroupException(string.Format("Request:\r\n{0}\r\nResponse:\r\n{1}", xmlReqString, xmlRspString), ex);
			}

			return result;
		}

		/// <summary>
		/// グループ登録処理要求
		/// </summary>
		/// <param name="DomainName">ドメイン名</param>
		/// <param name="newGroupInfo">追加グループ情報</param>
		/// <returns>結果</returns>
		public RegistGroupResponse Request(string DomainName, clsGroupInfo newGroupInfo)
		{
			RegistGroupResponse result = null;
			// Errors other than session-invalid are not retried and reach the caller inside the
			// result.
			result = InternalRequest(DomainName, newGroupInfo);

			// セッションタイムアウトの場合は自動でログインをやり直す
			if (result.Response.ResponseCode == clsResponse.RESPONSE_CODE_SESSION_ID_NG)
			{
				// These are saved because LoginDA nulls the same fields through its out parameters
				// before the login is even sent.
				var savedSessionId = _authServerAccessInfo.SessionId;
				var savedLoginUserId = _authServerAccessInfo.LoginUserId;
				var savedLoginUserPassword = _authServerAccessInfo.LoginUserPassword;
				var savedLoginDomainName = _authServerAccessInfo.LoginDomainName;
				try
				{
					// 自動再ログイン
					LoginDA loginDA = new LoginDA(_authServerAccessInfo);
					// The shared credentials are both inputs and out targets; a failed login
					// puts them back below.
					UserLoginResponse loginResult = loginDA.Request(_authServerAccessInfo.LoginUserId,
						_authServerAccessInfo.LoginUserPassword, _authServerAccessInfo.LoginDomainName,
						out _authServerAccessInfo.SessionId, out _authServerAccessInfo.LoginUserId,
						out _authServerAccessInfo.LoginUserPassword, out _authServerAccessInfo.LoginDomainName);
					// A reply with no Response element counts as a failed login; the throw lands
					// in the catch below.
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
					// The cause is kept as the inner exception, and the group is not sent a second
					// time.
					throw new clsSessionTimeoutReLoginException("Failed to automatic re-login.", ex);
				}

				// グループ登録処理実行
				result = InternalRequest(DomainName, newGroupInfo);
			}

			// Returned after at most one re-login, whatever code the second call gives.
			return result;
		}
	}
}
