/*
 * Deletes one or more VPN server entries through the vpnterm/delete call, sending the caller's
 * list and force-delete flag in a single request. InternalRequest serializes and posts the request
 * and parses the reply, turning any failure into DeleteVPNtermException. Request sends once and
 * checks the reply for the session-invalid code. If it finds it, it logs in again through LoginDA
 * with the stored credentials, which refreshes the session kept in the access info, and sends once
 * more. A failed re-login restores the saved session and credentials and throws
 * clsSessionTimeoutReLoginException.
 */
using System;
using System.Collections.Generic;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementToolLib.DataAccess.Auth
{
	/// <summary>
	/// 接続先URL API - ドメイン VPNサーバ情報 削除(vpnterm/delete)のデータアクセス処理クラス
	/// </summary>
	internal class DeleteVPNtermDA : DataAccessBase
	{
		/// <summary>
		/// デフォルトコンストラクタ
		/// </summary>
		/// <param name="authServerAccessInfo">サーバ操作認証情報</param>
		public DeleteVPNtermDA(clsAuthServerAccessInfo authServerAccessInfo) : base(authServerAccessInfo)
		{
		}
		
		/// <summary>
		/// 接続先URL API - ドメイン VPNサーバ情報 削除(vpnterm/delete)の処理本体
		/// </summary>
		/// <param name="DomainName">ドメイン名</param>
		/// <param name="deleteVpntermInfo">VPNサーバ情報リスト</param>
		/// <param name="forceDelete">強制削除フラグ</param>
		/// <returns>VPNサーバ情報 削除レスポンスデータ</returns>
		private DeleteVPNtermResponse InternalRequest(string DomainName, List<clsVpnTermInfo> deleteVpntermInfo, string forceDelete)
		{
			DeleteVPNtermResponse response = null;
			// Initialised to null so the catch can report the XML reached so far; a null value
			// prints as empty text.
			string requestXml = null;
			string responseXml = null;
			try
			{
				// 接続先URLへデータ送信XML生成
				DeleteVPNtermRequest request = new DeleteVPNtermRequest();
				
				// 接続先URLへのアクセス情報
				request.SessionInfo.SessionId = _authServerAccessInfo.SessionId;
				request.DomainInfo.DomainName = DomainName;
				// The whole list goes into one request, so a single call carries every listed
				// entry, not one call per entry.
				request.VpnTermInfoList = deleteVpntermInfo;
				request.ForceDelete = forceDelete;
				requestXml = XmlSerialize(request, typeof(DeleteVPNtermRequest));
				// 送信と受信(retry付き)
				responseXml = _authServerAccessInfo.WebClientInstance.UploadXmlString(string.Format(URL_FORMAT, _authServerAccessInfo.ServerHost, LabeledEnumAttribute.GetLabel(URL_API_ENTRY.vpnterm_delete)), requestXml);
				// レスポンスデータのデシリアライズ
				response = (DeleteVPNtermResponse)XmlDeserialize(responseXml, typeof(DeleteVPNtermResponse));
			}
			catch (Exception e)
			{
				// Any failure, including a reply that does not fit DeleteVPNtermResponse, is
				// rethrown as DeleteVPNtermException. The message holds both XML texts and the
				// cause is the inner exception.
				throw new DeleteVPNtermException(string.Format("Request:\r\n{0}\r\nResponse:\r\n{1}", requestXml, responseXml), e);
			}
			return response;
		}
		
		/// <summary>
		/// 接続先URL API - ドメイン VPNサーバ情報 削除(vpnterm/delete)の要求処理
		/// </summary>
		/// <param name="DomainName">ドメイン名</param>
		/// <param name="deleteVpntermInfo">VPNサーバ情報リスト</param>
		/// <param name="forceDelete">強制削除フラグ</param>
		/// <returns>VPNサーバ情報 削除レスポンスデータ</returns>
		public DeleteVPNtermResponse Request(string DomainName, List<clsVpnTermInfo> deleteVpntermInfo, string forceDelete)
		{
			DeleteVPNtermResponse response = null;
			
			response = InternalRequest(DomainName, deleteVpntermInfo, forceDelete);
			if (response.Response.ResponseCode == clsResponse.RESPONSE_CODE_SESSION_ID_NG) // セッションのタイムアウトCode
			{
				// タイムアウトならログインから試す(自動再ログイン)
				var savedSessionId = _authServerAccessInfo.SessionId;
				// The login call writes its out results straight into these fields, so the earlier
				// values are saved here to be restored on failure.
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
					// Both a login exception and the rejected-code exception thrown above arrive
					// here. The caller always receives clsSessionTimeoutReLoginException with that
					// cause inside.
					_authServerAccessInfo.LoginUserId = savedLoginUserId;
					_authServerAccessInfo.LoginUserPassword = savedLoginUserPassword;
					_authServerAccessInfo.LoginDomainName = savedLoginDomainName;
					throw new clsSessionTimeoutReLoginException("Failed to automatic re-login.", e);
				}
				// 通常処理を実施
				response = InternalRequest(DomainName, deleteVpntermInfo, forceDelete);
			}

			// After a re-login this holds the second reply, which is not checked again for a
			// session error.
			return response;
		}
	}
}
