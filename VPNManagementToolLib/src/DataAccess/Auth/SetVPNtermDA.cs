/*
 * Updates a list of VPN terminals within a named domain by posting XML to the auth server's
 * vpnterm_set entry and returning the parsed reply. InternalRequest makes one round trip using the
 * session id currently on _authServerAccessInfo. Request adds one automatic re-login and resend on
 * a session-rejected reply. It restores the saved session and credential fields if the login
 * fails.
 */
using System;
using System.Collections.Generic;

namespace VPNManagementToolLib.DataAccess.Auth {
	internal class SetVPNtermDA : DataAccessBase {
		public SetVPNtermDA( DataModel.Auth.clsAuthServerAccessInfo authServerAccessInfo ) : base( authServerAccessInfo ) {
		}

		/// <summary>
		/// All terminals in the list travel in one request and get one reply. Any failure is
		/// rethrown as SetVPNtermException with the request and response XML in its message.
		/// </summary>
		private DataModel.Auth.SetVPNtermResponse InternalRequest( string DomainName , List<DataModel.Auth.clsVpnTermInfo> modifyVpntermInfo ) {
			DataModel.Auth.SetVPNtermResponse result = null;

			string RequestString = null;
			string ResponseString = null;
			try {
				var request = new DataModel.Auth.SetVPNtermRequest();
				request.SessionInfo.SessionId = _authServerAccessInfo.SessionId;
				request.DomainInfo.DomainName = DomainName;
				// The same list object is sent again on the retry.
				request.VpnTermInfoList = modifyVpntermInfo;
				RequestString = XmlSerialize( request , typeof(DataModel.Auth.SetVPNtermRequest) );
				ResponseString = _authServerAccessInfo.WebClientInstance.UploadXmlString( string.Format( URL_FORMAT , _authServerAccessInfo.ServerHost , LabeledEnumAttribute.GetLabel( URL_API_ENTRY.vpnterm_set ) ) , RequestString );
				result = (DataModel.Auth.SetVPNtermResponse)XmlDeserialize( ResponseString , typeof(DataModel.Auth.SetVPNtermResponse) );
				}
			catch( Exception ex ) {
				throw new DataModel.Auth.SetVPNtermException( string.Format( "Request:\r\n{0}\r\nResponse:\r\n{1}" , RequestString , ResponseString ) , ex );
				}

			return result;
			}

		public DataModel.Auth.SetVPNtermResponse Request( string DomainName , List<DataModel.Auth.clsVpnTermInfo> modifyVpntermInfo ) {
			DataModel.Auth.SetVPNtermResponse result = null;

			result = InternalRequest( DomainName , modifyVpntermInfo );
			// Other codes return the first reply; re-login is tried only here and only once.
			if( result.Response.ResponseCode == DataModel.Auth.clsResponse.RESPONSE_CODE_SESSION_ID_NG ) {
				// セッション切れのため自動ログインを試行
				var savedSessionId = _authServerAccessInfo.SessionId;
				var savedLoginUserId = _authServerAccessInfo.LoginUserId;
				var savedLoginUserPassword = _authServerAccessInfo.LoginUserPassword;
				var savedLoginDomainName = _authServerAccessInfo.LoginDomainName;
				try {
					LoginDA loginDA = new LoginDA( _authServerAccessInfo );
					// The login both reads and overwrites the stored credentials through out, so a
					// success leaves the new session id in place for the resend below.
					DataModel.Auth.UserLoginResponse loginResponse = loginDA.Request( _authServerAccessInfo.LoginUserId , _authServerAccessInfo.LoginUserPassword , _authServerAccessInfo.LoginDomainName , out _authServerAccessInfo.SessionId , out _authServerAccessInfo.LoginUserId , out _authServerAccessInfo.LoginUserPassword , out _authServerAccessInfo.LoginDomainName );
					if( loginResponse.Response == null || loginResponse.Response.ResponseCode != DataModel.Auth.clsResponse.RESPONSE_CODE_OK ) {
						// Caught just below; the catch restores the saved fields and wraps this
						// exception again.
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
				// The repeat is not retried further; its reply is returned whatever its code.
				result = InternalRequest( DomainName , modifyVpntermInfo );
				}
			return result;
			}
		}
	}
