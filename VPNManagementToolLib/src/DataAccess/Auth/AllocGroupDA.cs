/*
 * Sends a group allocation request to the authentication server, assigning a list of groups to one
 * subdomain of a domain under the session ID held in the shared access info. InternalRequest
 * builds the request object, serializes it to XML, posts it to the group_alloc entry under the
 * server host and deserializes the reply, wrapping any failure with both XML texts. Request calls
 * it once. When the server reports an invalid session, Request logs in again with the stored
 * credentials through LoginDA and repeats the call one time.
 */
using System;
using System.Collections.Generic;
using log4net;
using log4net.Config;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementToolLib.DataAccess.Auth
{
	/// <summary>
	/// グループ割当システムクラス
	/// </summary>
	internal class AllocGroupDA : DataAccessBase
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="authServerAccessInfo">認証サーバアクセス情報</param>
		public AllocGroupDA(clsAuthServerAccessInfo authServerAccessInfo)
			: base(authServerAccessInfo)
        {
        }

		/// <summary>
		/// グループ割当処理
		/// </summary>
		/// <param name="DomainName">ドメイン名</param>
		/// <param name="AllocSubDomain">割当先サブドメイン情報</param>
		/// <param name="AllocGroupInfoList">割当先グループ情報リスト</param>
		/// <returns>結果</returns>
		private AllocGroupResponse InternalRequest(string DomainName, clsSubDomainInfo AllocSubDomain, List<clsGroupInfo> AllocGroupInfoList)
		{
			AllocGroupResponse result = null;
			// Both strings start as null so the catch can report however far the call got; a
			// failure during serialization leaves both null in the message.
			string xmlReqString = null;
			string xmlRspString = null;

			try
			{
				// リクエスト情報作成
				AllocGroupRequest request = new AllocGroupRequest();
				// The session ID is read from the shared access info on every call, so the retry
				// after a re-login sends the newly issued ID.
				request.SessionInfo.SessionId = _authServerAccessInfo.SessionId;
				request.DomainInfo.DomainName = DomainName;
				// Only the subdomain's ID is taken from AllocSubDomain, and the group list
				// reference is attached as given; a null AllocSubDomain throws here inside the try
				// and is wrapped below.
				request.SubDomainInfo.SubDomainId = AllocSubDomain.SubDomainId;
				request.GroupInfoList = AllocGroupInfoList;

				// APIリクエスト要求(XML)作成
				xmlReqString = XmlSerialize(request, typeof(AllocGroupRequest));

				// WEB-API呼出し
				xmlRspString = _authServerAccessInfo.WebClientInstance.UploadXmlString(string.Format(URL_FORMAT,
					_authServerAccessInfo.ServerHost, LabeledEnumAttribute.GetLabel(URL_API_ENTRY.group_alloc)), xmlReqString);

				// レスポンスDeserialize
				result = (AllocGroupResponse)XmlDeserialize(xmlRspString, typeof(AllocGroupResponse));
			}
			catch (Exception ex)
			{
				// Any failure, including a null argument, an HTTP error or a reply that does not
				// match the response type, is rethrown as AllocGroupException with the request and
				// response text and the original as inner exception.
				throw new AllocGroupException(string.Format("Request:\r\n{0}\r\nResponse:\r\n{1}", xmlReqString, xmlRspString), ex);
			}

			return result;
		}

		/// <summary>
		/// グループ割当処理要求
		/// </summary>
		/// <param name="DomainName">ドメイン名</param>
		/// <param name="AllocSubDomain">割当先サブドメイン情報</param>
		/// <param name="AllocGroupInfoList">割当先グループ情報リスト</param>
		/// <returns>結果</returns>
		public AllocGroupResponse Request(string DomainName, clsSubDomainInfo AllocSubDomain, List<clsGroupInfo> AllocGroupInfoList)
		{
			AllocGroupResponse result = null;
			// Any code other than session-invalid, errors included, is returned to the caller
			// unchanged for it to check.
			result = InternalRequest(DomainName, AllocSubDomain, AllocGroupInfoList);

			// セッションタイムアウトの場合は自動でログインをやり直す
			if (result.Response.ResponseCode == clsResponse.RESPONSE_CODE_SESSION_ID_NG)
			{
				// These four values are copied before the login because LoginDA writes directly
				// into the same fields through its out parameters and sets them to null as its
				// first step.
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
					// A reply with no Response element counts as a failed login; throwing inside
					// the try sends it to the catch below, which restores the fields.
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
					// The login's own failure is kept as the inner exception, and the allocation
					// is not sent again.
					throw new clsSessionTimeoutReLoginException("Failed to automatic re-login.", ex);
				}

				// グループ割当処理実行
				result = InternalRequest(DomainName, AllocSubDomain, AllocGroupInfoList);
			}

			// If the repeated call also reports an invalid session, that result is returned as is,
			// because there is only one re-login per call.
			return result;
		}
	}
}
