/*
 * Updates a group within a named domain by posting XML to the auth server's group_set entry and
 * returning the parsed reply. InternalRequest makes one round trip with the session id currently
 * on _authServerAccessInfo. Request adds a single re-login and resend when the reply code shows a
 * rejected session. It restores the saved session and credential fields if that login fails.
 */
using System;

namespace VPNManagementToolLib.DataAccess.Auth {
	internal class SetGroupDA : DataAccessBase {
		public SetGroupDA( DataModel.Auth.clsAuthServerAccessInfo authServerAccessInfo ) : base( authServerAccessInfo ) {
		}

		/// <summary>
		/// modifySubDomain is sent as the request's GroupInfo under the given domain name. Any
		/// failure is rethrown as SetGroupException carrying whatever request and response XML was
		/// produced.
		/// </summary>
		private DataModel.Auth.SetGroupResponse InternalRequest( string DomainName , DataModel.Auth.clsGroupInfo modifySubDomain ) {
			DataModel.Auth.SetGroupResponse result = null;

			string RequestString = null;
			string ResponseString = null;
			try {
				var request = new DataModel.Auth.SetGroupRequest();
				request.SessionInfo.SessionId = _authServerAccessInfo.SessionId;
				request.DomainInfo.DomainName = DomainName;
				// The caller's object is attached as is, so all of its fields go into the request
				// XML.
				request.GroupInfo = modifySubDomain;
				RequestString = XmlSerialize( request , typeof(DataModel.Auth.SetGroupRequest) );
				ResponseString = _authServerAccessInfo.WebClientInstance.UploadXmlString( string.Format( URL_FORMAT , _authServerAccessInfo.ServerHost , LabeledEnumAttribute.GetLabel( URL_API_ENTRY.group_set ) ) , RequestString );
				result = (DataModel.Auth.SetGroupResponse)XmlDeserialize( ResponseString , typeof(DataModel.Auth.SetGroupResponse) );
				}
			catch( Exception ex ) {
				throw new DataModel.Auth.SetGroupException( string.Format( "Request:\r\n{0}\r\nResponse:\r\n{1}" , RequestString , ResponseString ) , ex );
				}

			return result;
			}

		public DataModel.Auth.SetGroupResponse Request( string DomainName , DataModel.Auth.clsGroupInfo modifySubDomain ) {
			DataModel.Auth.SetGroupResponse result = null;

			result = InternalRequest( DomainName , modifySubDomain );
			// Any other code returns the first reply without a retry.
			if( result.Response.ResponseCode == DataModel.Auth.clsResponse.RESPONSE_CODE_SESSION_ID_NG ) {
				// セッション切れのため自動ログインを試行
				var savedSessionId = _authServerAccessInfo.SessionId;
				var savedLoginUserId = _authServerAccessInfo.LoginUserId;
				var savedLoginUserPassword = _authServerAccessInfo.LoginUserPassword;
				var savedLoginDomainName = _authServerAccessInfo.LoginDomainName;
				try {
					LoginDA loginDA = new LoginDA( _authServerAccessInfo );
					// A successful login leaves new values in _authServerAccessInfo for this and
					// later requests; a thrown exception is handled by the catch, which puts the
					// saved copies back.
					DataModel.Auth.UserLoginResponse loginResponse = loginDA.Request( _authServerAccessInfo.LoginUserId , _authServerAccessInfo.LoginUserPassword , _authServerAccessInfo.LoginDomainName , out _authServerAccessInfo.SessionId , out _authServerAccessInfo.LoginUserId , out _authServerAccessInfo.LoginUserPassword , out _authServerAccessInfo.LoginDomainName );
					if( loginResponse.Response == null || loginResponse.Response.ResponseCode != DataModel.Auth.clsResponse.RESPONSE_CODE_OK ) {
						// Both a missing Response and a non-OK code raise this exception, which
						// the catch below wraps again after restoring the fields.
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
				// One retry only; its reply is returned unchanged.
				result = InternalRequest( DomainName , modifySubDomain );
				}

			return result;
			}
		}
	}
