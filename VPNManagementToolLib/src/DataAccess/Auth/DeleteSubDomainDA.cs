/*
 * Deletes a site (subdomain) on the server through the subdomain/delete call. If the session has
 * expired, it logs in again with the stored credentials and sends the same request once more.
 * InternalRequest sends the domain name, the site ID and the force-delete string exactly as given.
 * Request checks the reply for the session-invalid code and uses LoginDA to refresh the session in
 * the shared access info. If that login fails, the saved values are restored before it throws.
 */
using System;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementToolLib.DataAccess.Auth
{
	/// <summary>
	/// 接続先URL API - ドメイン 拠点情報 削除(subdomain/delete)のデータアクセス処理クラス
	/// </summary>
	internal class DeleteSubDomainDA : DataAccessBase
	{
		/// <summary>
		/// デフォルトコンストラクタ
		/// </summary>
		/// <param name="authServerAccessInfo">サーバ操作認証情報</param>
		public DeleteSubDomainDA(clsAuthServerAccessInfo authServerAccessInfo) : base(authServerAccessInfo)
		{
		}
		
		/// <summary>
		/// 接続先URL API - ドメイン 拠点情報 削除(subdomain/delete)の処理本体
		/// </summary>
		/// <param name="DomainName">ドメイン名</param>
		/// <param name="deleteSubDomain">拠点情報</param>
		/// <param name="forceDelete">強制削除フラグ</param>
		/// <returns>拠点情報 削除レスポンスデータ</returns>
		private DeleteSubDomainResponse InternalRequest(string DomainName, clsSubDomainInfo deleteSubDomain, string forceDelete)
		{
			DeleteSubDomainResponse response = null;
			// These stay null until their step runs, so the exception message reports only the
			// parts that were produced; null prints as empty text.
			string requestXml = null;
			string responseXml = null;
			try
			{
				// 接続先URLへデータ送信XML生成
				DeleteSubDomainRequest request = new DeleteSubDomainRequest();
				
				// 接続先URLへのアクセス情報
				request.SessionInfo.SessionId = _authServerAccessInfo.SessionId;
				request.DomainInfo.DomainName = DomainName;
				// The force-delete flag is passed through as the caller's string, with no check or
				// conversion here.
				request.ForceDelete = forceDelete;
				// Only SubDomainId is read from the site info. A null deleteSubDomain throws
				// inside this try and comes back as DeleteSubDomainException.
				request.SubDomainInfo.SubDomainId = deleteSubDomain.SubDomainId;
				requestXml = XmlSerialize(request, typeof(DeleteSubDomainRequest));
				// 送信と受信(retry付き)
				responseXml = _authServerAccessInfo.WebClientInstance.UploadXmlString(string.Format(URL_FORMAT, _authServerAccessInfo.ServerHost, LabeledEnumAttribute.GetLabel(URL_API_ENTRY.subdomain_delete)), requestXml);
				// レスポンスデータのデシリアライズ
				response = (DeleteSubDomainResponse)XmlDeserialize(responseXml, typeof(DeleteSubDomainResponse));
			}
			catch (Exception e)
			{
				// Every failure in this block, including network, serialization and parse errors,
				// becomes DeleteSubDomainException. It carries both XML texts for diagnosis.
				throw new DeleteSubDomainException(string.Format("Request:\r\n{0}\r\nResponse:\r\n{1}", requestXml, responseXml), e);
			}
			return response;
		}
		
		/// <summary>
		/// 接続先URL API - ドメイン 拠点情報 削除(subdomain/delete)の要求処理
		/// </summary>
		/// <param name="DomainName">ドメイン名</param>
		/// <param name="deleteSubDomain">拠点情報</param>
		/// <param name="forceDelete">強制削除フラグ</param>
		/// <returns>拠点情報 削除レスポンスデータ</returns>
		public DeleteSubDomainResponse Request(string DomainName, clsSubDomainInfo deleteSubDomain, string forceDelete)
		{
			DeleteSubDomainResponse response = null;
			
			response = InternalRequest(DomainName, deleteSubDomain, forceDelete);
			if (response.Response.ResponseCode == clsResponse.RESPONSE_CODE_SESSION_ID_NG) // セッションのタイムアウトCode
			{
				// タイムアウトならログインから試す(自動再ログイン)
				var savedSessionId = _authServerAccessInfo.SessionId;
				// The session and credentials are saved because LoginDA.Request writes its out
				// values directly into these fields during the attempt.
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
					// Both a thrown login error and the rejected-code exception raised above end
					// here. The caller sees one clsSessionTimeoutReLoginException wrapping the
					// cause.
					_authServerAccessInfo.LoginUserId = savedLoginUserId;
					_authServerAccessInfo.LoginUserPassword = savedLoginUserPassword;
					_authServerAccessInfo.LoginDomainName = savedLoginDomainName;
					throw new clsSessionTimeoutReLoginException("Failed to automatic re-login.", e);
				}
				// 通常処理を実施
				response = InternalRequest(DomainName, deleteSubDomain, forceDelete);
			}

			// After a re-login this is the reply to the second send, even if it again reports a
			// session error, since no further attempt is made.
			return response;
		}
	}
}
