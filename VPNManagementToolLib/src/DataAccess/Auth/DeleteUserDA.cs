/*
 * Deletes a user on the server through the user/delete call. The force-delete flag is passed as a
 * string. InternalRequest serializes the session, domain name, user ID and flag, posts them, and
 * parses the reply, wrapping any failure in DeleteUserException. Request checks the reply for the
 * session-invalid code. If it finds it, it logs in again once through LoginDA, which updates the
 * stored session, and then repeats the send. A failed login restores the earlier session and
 * credentials and throws clsSessionTimeoutReLoginException.
 */
using System;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementToolLib.DataAccess.Auth
{
	/// <summary>
	/// 接続先URL API - ドメイン ユーザ情報 削除(user/delete)のデータアクセス処理クラス
	/// </summary>
	internal class DeleteUserDA : DataAccessBase
	{
		/// <summary>
		/// デフォルトコンストラクタ
		/// </summary>
		/// <param name="authServerAccessInfo">サーバ操作認証情報</param>
		public DeleteUserDA(clsAuthServerAccessInfo authServerAccessInfo) : base(authServerAccessInfo)
		{
		}
		
		/// <summary>
		/// 接続先URL API - ドメイン ユーザ情報 削除(user/delete)の処理本体
		/// </summary>
		/// <param name="DomainName">ドメイン名</param>
		/// <param name="deleteUser">ユーザ情報</param>
		/// <param name="forceDelete">強制削除フラグ</param>
		/// <returns>ユーザ情報 削除レスポンスデータ</returns>
		private DeleteUserResponse InternalRequest(string DomainName, clsUserInfo deleteUser, string forceDelete)
		{
			DeleteUserResponse response = null;
			// Kept outside the try so the catch can put whatever XML was produced into the
			// message; values not yet reached print as empty.
			string requestXml = null;
			string responseXml = null;
			try
			{
				// 接続先URLへデータ送信XML生成
				DeleteUserRequest request = new DeleteUserRequest();
				
				// 接続先URLへのアクセス情報
				request.SessionInfo.SessionId = _authServerAccessInfo.SessionId;
				request.DomainInfo.DomainName = DomainName;
				// The force-delete value goes to the server as the caller's string, unchanged.
				request.ForceDelete = forceDelete;
				// Only UserId is taken from the user info. A null deleteUser throws here and is
				// wrapped as DeleteUserException.
				request.UserInfo.UserId = deleteUser.UserId;
				requestXml = XmlSerialize(request, typeof(DeleteUserRequest));
				// 送信と受信(retry付き)
				responseXml = _authServerAccessInfo.WebClientInstance.UploadXmlString(string.Format(URL_FORMAT, _authServerAccessInfo.ServerHost, LabeledEnumAttribute.GetLabel(URL_API_ENTRY.user_delete)), requestXml);
				// レスポンスデータのデシリアライズ
				response = (DeleteUserResponse)XmlDeserialize(responseXml, typeof(DeleteUserResponse));
			}
			catch (Exception e)
			{
				// Any exception in the block is rethrown as DeleteUserException, with the request
				// and response XML in the message and the original as the inner exception.
				throw new DeleteUserException(string.Format("Request:\r\n{0}\r\nResponse:\r\n{1}", requestXml, responseXml), e);
			}
			return response;
		}
		
		/// <summary>
		/// 接続先URL API - ドメイン ユーザ情報 削除(user/delete)の要求処理
		/// </summary>
		/// <param name="DomainName">ドメイン名</param>
		/// <param name="deleteUser">ユーザ情報</param>
		/// <param name="forceDelete">強制削除フラグ</param>
		/// <returns>ユーザ情報 削除レスポンスデータ</returns>
		public DeleteUserResponse Request(string DomainName, clsUserInfo deleteUser, string forceDelete)
		{
			DeleteUserResponse response = null;
			
			response = InternalRequest(DomainName, deleteUser, forceDelete);
			if (response.Response.ResponseCode == clsResponse.RESPONSE_CODE_SESSION_ID_NG) // セッションのタイムアウトCode
			{
				// タイムアウトならログインから試す(自動再ログイン)
				var savedSessionId = _authServerAccessInfo.SessionId;
				// Saved before the login because LoginDA.Request fills these same fields through
				// its out parameters.
				var savedLoginUserId = _authServerAccessInfo.LoginUserId;
				var savedLoginUserPassword = _authServerAccessInfo.LoginUserPassword;
				var savedLoginDomainName = _authServerAccessInfo.LoginDomainName;
				try
				{
					LoginDA LoginDA = new LoginDA(_authServerAccessInfo);
					// ログイン試行
					UserLoginResponse loginResponse = LoginDA.Request(_authServerAccessInfo.LoginUserId, _authServerAccessInfo.LoginUserPassword,
						_authServerAccessInfo.LoginDomainName, out _authServerAccessInfo.SessionId,
						out _authServerAccessInfo.LoginUserId, out _authServerAccessInfo.LoginUserPassword, out _authServerAccessInfo.LoginDomainName);
					// 成功ならば再送を行う
					if ((loginResponse.Response == null) || (loginResponse.Response.ResponseCode != clsResponse.RESPONSE_CODE_OK))
					{
						// 失敗
						throw new clsSessionTimeoutReLoginException(string.Format("Failed to automatic re-login.({0})", (loginResponse.Response == null) ? "null" : loginResponse.Response.ResponseCode));
					}
				}
				catch (Exception e)
				{
					// The stored session and credential values are kept as they were before the attempt.
					_authServerAccessInfo.SessionId = savedSessionId;
					// The rejected-code exception thrown above is caught here too. Either way, the
					// caller gets clsSessionTimeoutReLoginException and the stored values are put
					// back.
					_authServerAccessInfo.LoginUserId = savedLoginUserId;
					_authServerAccessInfo.LoginUserPassword = savedLoginUserPassword;
					_authServerAccessInfo.LoginDomainName = savedLoginDomainName;
					throw new clsSessionTimeoutReLoginException("Failed to automatic re-login.", e);
				}
				// 通常処理を実施
				response = InternalRequest(DomainName, deleteUser, forceDelete);
			}

			// If a re-login happened, this is the second reply, returned as is even when it
			// reports a session error again.
			return response;
		}
	}
}
