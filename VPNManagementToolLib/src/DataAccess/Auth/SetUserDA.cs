/*
 * Updates a user within a named domain by posting XML to the auth server's user_set entry and
 * returning the parsed reply. Request sends through InternalRequest. If the reply code reports a
 * rejected session, it logs in again with the credentials stored on _authServerAccessInfo,
 * restores them if that login fails, and otherwise sends once more with the new session id.
 */
using System;

namespace VPNManagementToolLib.DataAccess.Auth {
	internal class SetUserDA : DataAccessBase {
		public SetUserDA( DataModel.Auth.clsAuthServerAccessInfo authServerAccessInfo ) : base( authServerAccessInfo ) {
		}

		/// <summary>
		/// Any exception from building, serializing, posting or parsing is rethrown with both XML
		/// strings in its message, empty where not yet set.
		/// </summary>
		private DataModel.Auth.SetUserResponse InternalRequest( string DomainName , DataModel.Auth.clsUserInfo modifyUser ) {
			DataModel.Auth.SetUserResponse result = null;

			string RequestString = null;
			string ResponseString = null;
			try {
				var request = new DataModel.Auth.SetUserRequest();
				request.SessionInfo.SessionId = _authServerAccessInfo.SessionId;
				request.DomainInfo.DomainName = DomainName;
				// With a null modifyUser the request keeps whatever UserInfo its constructor set,
				// and it is still sent instead of being stopped here.
				if( modifyUser != null ) {
					request.UserInfo = modifyUser;
					}
				RequestString = XmlSerialize( request , typeof(DataModel.Auth.SetUserRequest) );
				ResponseString = _authServerAccessInfo.WebClientInstance.UploadXmlString( string.Format( URL_FORMAT , _authServerAccessInfo.ServerHost , LabeledEnumAttribute.GetLabel( URL_API_ENTRY.user_set ) ) , RequestString );
				result = (DataModel.Auth.SetUserResponse)XmlDeserialize( ResponseString , typeof(DataModel.Auth.SetUserResponse) );
				}
			catch( Exception ex ) {
				throw new DataModel.Auth.RegistUserException( string.Format( "Request:\r\n{0}\r\nResponse:\r\n{1}" , RequestString , ResponseString ) , ex );
				}

			return result;
			}

		public DataModel.Auth.SetUserResponse Request( string DomainName , DataModel.Auth.clsUserInfo modifyUser ) {
			DataModel.Auth.SetUserResponse result = null;

			result = InternalRequest( DomainName , modifyUser );
			// Only this code triggers re-login; all other replies return directly.
			if( result.Response.ResponseCode == DataModel.Auth.clsResponse.RESPONSE_CODE_SESSION_ID_NG ) {
				// セッション切れのため自動ログインを試行
				var savedSessionId = _authServerAccessInfo.SessionId;
				var savedLoginUserId = _authServerAccessInfo.LoginUserId;
				var savedLoginUserPassword = _authServerAccessInfo.LoginUserPassword;
				var savedLoginDomainName = _authServerAccessInfo.LoginDomainName;
				try {
					LoginDA loginDA = new LoginDA( _authServerAccessInfo );
					// The new session id and credentials are written straight into
					// _authServerAccessInfo through out, which is why the catch puts the saved
					// copies back on failure.
					DataModel.Auth.UserLoginResponse loginResponse = loginDA.Request( _authServerAccessInfo.LoginUserId , _authServerAccessInfo.LoginUserPassword , _authServerAccessInfo.LoginDomainName , out _authServerAccessInfo.SessionId , out _authServerAccessInfo.LoginUserId , out _authServerAccessInfo.LoginUserPassword , out _authServerAccessInfo.LoginDomainName );
					if( loginResponse.Response == null || loginResponse.Response.ResponseCode != DataModel.Auth.clsResponse.RESPONSE_CODE_OK ) {
						// A missing Response and a non-OK code are both failures; the thrown
						// exception is wrapped again by the catch after the fields are restored.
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
				// Retried once with the refreshed session; this reply is returned as is.
				result = InternalRequest( DomainName , modifyUser );
				}
			return result;
			}
		}
	}
