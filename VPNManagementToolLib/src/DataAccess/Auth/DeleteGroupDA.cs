/*
 * Deletes a user group through the group/delete call and logs in again once if the session has
 * expired. Request runs InternalRequest. If the reply carries the session-invalid code, it logs in
 * with the credentials stored in the access info, which writes the new session into that info. It
 * then sends the same deletion once more and returns that second reply whatever its code.
 */
using System;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementToolLib.DataAccess.Auth
{
	/// <summary>
	/// 接続先URL API - ドメイン ユーザグループ 削除(group/delete)のデータアクセス処理クラス
	/// </summary>
	internal class DeleteGroupDA : DataAccessBase
	{
		/// <summary>
		/// デフォルトコンストラクタ
		/// </summary>
		/// <param name="authServerAccessInfo">サーバ操作認証情報</param>
		public DeleteGroupDA(clsAuthServerAccessInfo authServerAccessInfo) : base(authServerAccessInfo)
		{
		}
		
		/// <summary>
		/// 接続先URL API - ドメイン ユーザグループ 削除(group/delete)の処理本体
		/// </summary>
		/// <param name="DomainName">ドメイン名</param>
		/// <param name="deleteGroupInfo">ユーザグループ情報</param>
		/// <returns>ユーザグループ 削除レスポンスデータ</returns>
		private DeleteGroupResponse InternalRequest(string DomainName, clsGroupInfo deleteGroupInfo)
		{
			DeleteGroupResponse response = null;
			// Both texts start as null, so the error message shows whichever was reached before a
			// failure. A failure before serialization shows both as empty text.
			string requestXml = null;
			string responseXml = null;
			try
			{
				// 接続先URLへデータ送信XML生成
				DeleteGroupRequest request = new DeleteGroupRequest();
				
				// 接続先URLへのアクセス情報
				request.SessionInfo.SessionId = _authServerAccessInfo.SessionId;
				request.DomainInfo.DomainName = DomainName;
				// Only GroupNo is taken from the group info. A null deleteGroupInfo throws here
				// and is wrapped like any other failure below.
				request.GroupInfo.GroupNo = deleteGroupInfo.GroupNo;
				requestXml = XmlSerialize(request, typeof(DeleteGroupRequest));
				// 送信と受信(retry付き)
				responseXml = _authServerAccessInfo.WebClientInstance.UploadXmlString(string.Format(URL_FORMAT, _authServerAccessInfo.ServerHost, LabeledEnumAttribute.GetLabel(URL_API_ENTRY.group_delete)), requestXml);
				// レスポンスデータのデシリアライズ
				response = (DeleteGroupResponse)XmlDeserialize(responseXml, typeof(DeleteGroupResponse));
			}
			catch (Exception e)
			{
				// Any failure while building, sending or parsing, including a reply that does not
				// fit DeleteGroupResponse, is rethrown as DeleteGroupException. The message holds
				// both XML texts and the cause is the inner exception.
				throw new DeleteGroupException(string.Format("Request:\r\n{0}\r\nResponse:\r\n{1}", requestXml, responseXml), e);
			}
			return response;
		}
		
		/// <summary>
		/// 接続先URL API - ドメイン ユーザグループ 削除(group/delete)の要求処理
		/// </summary>
		/// <param name="DomainName">ドメイン名</param>
		/// <param name="deleteGroupInfo">ユーザグループ情報</param>
		/// <returns>ユーザグループ 削除レスポンスデータ</returns>
		public DeleteGroupResponse Request(string DomainName, clsGroupInfo deleteGroupInfo)
		{
			DeleteGroupResponse response = null;
			
			response = InternalRequest(DomainName, deleteGroupInfo);
			if (response.Response.ResponseCode == clsResponse.RESPONSE_CODE_SESSION_ID_NG) // セッションのタイムアウトCode
			{
				// タイムアウトならログインから試す(自動再ログイン)
				var savedSessionId = _authServerAccessInfo.SessionId;
				// The four values are copied first because the login call writes its out results
				// straight into these same fields. The copies let them be put back if the attempt
				// fails.
				var savedLoginUserId = _authServerAccessInfo.LoginUserId;
				var savedLoginUserPassword = _authServerAccessInfo.LoginUserPassword;
				var savedLoginDomainName = _authServerAccessInfo.LoginDomainName;
				try
				{
					LoginDA LoginDA = new LoginDA(_authServerAccessInfo);
					// ログイン試行
					UserLoginResponse loginResponse = LoginDA.Request(_authServerAccessInfo.LoginUserId, _authServerAccessInfo.LoginUserPassword, _authServerAccessInfo.LoginDomainName, out _authServerAccessInfo.SessionId, out _authServerAccessInfo.LoginUserId, out _authServerAccessInfo.LoginUserPassword, out _authServerAccessInfo.LoginDomainName);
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
					// The failure check above throws inside this try, so it lands here as well.
					// The caller therefore always gets a clsSessionTimeoutReLoginException, with
					// the login error or the rejected code as the inner exception.
					_authServerAccessInfo.LoginUserId = savedLoginUserId;
					_authServerAccessInfo.LoginUserPassword = savedLoginUserPassword;
					_authServerAccessInfo.LoginDomainName = savedLoginDomainName;
					throw new clsSessionTimeoutReLoginException("Failed to automatic re-login.", e);
				}
				// 通常処理を実施
				response = InternalRequest(DomainName, deleteGroupInfo);
			}

			return response;
		}
	}
}
