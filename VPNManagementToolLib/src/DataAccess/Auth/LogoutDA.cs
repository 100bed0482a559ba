/*
 * Ends the current session on the authentication server by posting the stored session ID and the
 * domain name to the auth_logout entry and deserializing the reply. On an OK code it sets the
 * caller's ref session ID to null; it does not change the shared access info.
 */
using System;
using System.Security.Cryptography;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementToolLib.DataAccess.Auth
{
	/// <summary>
	/// ログアウトシステムクラス
	/// </summary>
	class LogoutDA : DataAccessBase
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="authServerAccessInfo">認証サーバアクセス情報</param>
		public LogoutDA(clsAuthServerAccessInfo authServerAccessInfo)
			: base(authServerAccessInfo)
        {
        }


		/// <summary>
		/// ログアウト要求
		/// </summary>
		/// <param name="DomainName">ドメイン名</param>
		/// <param name="SessionId">セッションID</param>
		/// <returns>結果</returns>
		public UserLogoutResponse Request(string DomainName, ref string SessionId)
		{
			UserLogoutResponse result = null;
			string xmlReqString = null;
			string xmlRspString = null;

			try
			{
				// リクエスト情報作成
				UserLogoutRequest request = new UserLogoutRequest();
				// The session sent is the one in the shared access info, not the ref parameter,
				// which this method only writes.
				request.SessionInfo.SessionId = _authServerAccessInfo.SessionId;
				request.DomainInfo.DomainName = DomainName;

				// APIリクエスト要求(XML)作成
				xmlReqString = XmlSerialize(request, typeof(UserLogoutRequest));

				// WEB-API呼出し
				xmlRspString = _authServerAccessInfo.WebClientInstance.UploadXmlString(string.Format(URL_FORMAT,
					_authServerAccessInfo.ServerHost, LabeledEnumAttribute.GetLabel(URL_API_ENTRY.auth_logout)), xmlReqString);

				// レスポンスDeserialize
				result = (UserLogoutResponse)XmlDeserialize(xmlRspString, typeof(UserLogoutResponse));

				// ログアウトが正常終了の場合、セッションIDをクリア
				if (result.Response != null && result.Response.ResponseCode == clsResponse.RESPONSE_CODE_OK)
				{
					// Any other code, or a missing Response, leaves the caller's session ID as it
					// was.
					SessionId = null;
				}
			}
			catch (Exception ex)
			{
				// Failures are wrapped as UserLogoutException, with both XML texts and the cause.
				throw new UserLogoutException(string.Format("Request:\r\n{0}\r\nResponse:\r\n{1}", xmlReqString, xmlRspString), ex);
			}

			return result;
		}
	}
}
