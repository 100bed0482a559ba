/*
 * Sets a user's password on the auth server by posting the user id and new password as XML to the
 * user_set_passwd entry and returning the parsed reply. Request sends through InternalRequest.
 * When the reply code reports a rejected session, it logs in again with the credentials held on
 * _authServerAccessInfo and resends once. If that login fails, it restores the saved session and
 * credential fields and throws clsSessionTimeoutReLoginException.
 */
using System;

namespace VPNManagementToolLib.DataAccess.Auth {
	internal class SetPasswordDA : DataAccessBase {
		public SetPasswordDA( DataModel.Auth.clsAuthServerAccessInfo authServerAccessInfo ) : base( authServerAccessInfo ) {
		}

		/// <summary>
		/// Copies only UserId and UserPasswd from the given user. The password is in the request
		/// XML, so the wrapping exception message carries only the response.
		/// </summary>
		private DataModel.Auth.SetPasswordResponse InternalRequest( string DomainName , DataModel.Auth.clsUserInfo passwordUser ) {
			DataModel.Auth.SetPasswordResponse result = null;

			string RequestString = null;
			string ResponseString = null;
			try {
				var request = new DataModel.Auth.SetPasswordRequest();
				request.SessionInfo.SessionId = _authServerAccessInfo.SessionId;
				request.DomainInfo.DomainName = DomainName;
				// A null passwordUser throws here, before any XML exists, so the resulting
				// SetPasswordException has an empty Response section.
				request.UserInfo.UserId = passwordUser.UserId;
				request.UserInfo.UserPasswd = passwordUser.UserPasswd;
				RequestString = XmlSerialize( request , typeof(DataModel.Auth.SetPasswordRequest) );
				ResponseString = _authServerAccessInfo.WebClientInstance.UploadXmlString( string.Format( URL_FORMAT , _authServerAccessInfo.ServerHost , LabeledEnumAttribute.GetLabel( URL_API_ENTRY.user_set_passwd ) ) , RequestString );
				result = (DataModel.Auth.SetPasswordResponse)XmlDeserialize( ResponseString , typeof(DataModel.Auth.SetPasswordResponse) );
				}
			catch( Exception ex ) {
				// The request XML holds the password, so the message carries only the response.
				throw new DataModel.Auth.SetPasswordException( string.Format( "Response:\r\n{0}" , ResponseString ) , ex );
				}

			return result;
			}

		public DataModel.Auth.SetPasswordResponse Request( string DomainName , DataModel.Auth.clsUserInfo passwordUser ) {
			DataModel.Auth.SetPasswordResponse result = null;

			result = InternalRequest( DomainName , passwordUser );
			// Re-login happens only on the session-rejected code; other replies, including
			// password errors, are returned directly.
			if( result.Response.ResponseCode == DataModel.Auth.clsResponse.RESPONSE_CODE_SESSION_ID_NG ) {
				// セッション切れのため自動ログインを試行
				var savedSessionId = _authServerAccessInfo.SessionId;
				var savedLoginUserId = _authServerAccessInfo.LoginUserId;
				var savedLoginUserPassword = _authServerAccessInfo.LoginUserPassword;
				var savedLoginDomainName = _authServerAccessInfo.LoginDomainName;
				try {
					LoginDA loginDA = new LoginDA( _authServerAccessInfo );
					// The login overwrites the stored session id and credentials through out;
					// these are the login credentials, separate from the user password being set.
					DataModel.Auth.UserLoginResponse loginResponse = loginDA.Request( _authServerAccessInfo.LoginUserId , _authServerAccessInfo.LoginUserPassword , _authServerAccessInfo.LoginDomainName , out _authServerAccessInfo.SessionId , out _authServerAccessInfo.LoginUserId , out _authServerAccessInfo.LoginUserPassword , out _authServerAccessInfo.LoginDomainName );
					if( loginResponse.Response == null || loginResponse.Response.ResponseCode != DataModel.Auth.clsResponse.RESPONSE_CODE_OK ) {
						// The failure message reports only the response code, or "null" when the
						// Response element is missing.
						throw new DataModel.Auth.clsSessionTimeoutReLoginException( string.Format( "Failed to automatic re-login.({0})" , ((loginResponse.Response == null)?"null" : loginResponse.Response.ResponseCode) ) );
						}
					}
				catch( Exception ex ) {
					// The stored session and credential values are kept as they were before the attempt.
					_authServerAccessInfo.SessionId = savedSessionId;
					_authServerAccessInfo.LoginUserId = savedLoginUserId;
					_authServerAccessInfo.LoginUserPassword = savedLoginUserPassword;
					_authServerAccessInfo.LoginDomainName = savedLoginDomainName;
					throw new DataModel.Auth.clsSessionTimeoutReLoginException( "Failed to automatic re-login." , ex );
					}
				// InternalRequest rebuilds the request, so the new password is serialized and sent
				// again under the new session id. This second reply is returned whatever its code.
				result = InternalRequest( DomainName , passwordUser );
				}
			return result;
			}
		}
	}
