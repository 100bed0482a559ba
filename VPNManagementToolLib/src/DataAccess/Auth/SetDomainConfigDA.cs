/*
 * Sends a domain's list of configuration entries to the auth server's domain_config_regist entry
 * and returns the parsed reply. Request wraps the single post in InternalRequest and adds one
 * automatic re-login. On the session-rejected code it logs in again through LoginDA, which writes
 * the new session and credentials into _authServerAccessInfo, and then resends. If the login
 * fails, it restores the four saved fields and throws clsSessionTimeoutReLoginException.
 */
using System;
using System.Collections.Generic;

namespace VPNManagementToolLib.DataAccess.Auth {
	internal class SetDomainConfigDA : DataAccessBase {
		public SetDomainConfigDA( DataModel.Auth.clsAuthServerAccessInfo authServerAccessInfo ) : base( authServerAccessInfo ) {
		}

		/// <summary>
		/// The session id is read here at each call rather than kept, which is what lets the
		/// post-login retry succeed with the refreshed id.
		/// </summary>
		private DataModel.Auth.SetDomainConfigResponse InternalRequest( string domainName , List<DataModel.Auth.clsDomainConfigInfo> domainOptionInfoList ) {
			DataModel.Auth.SetDomainConfigResponse result = null;

			string RequestString = null;
			string ResponseString = null;
			try {
				var request = new DataModel.Auth.SetDomainConfigRequest();
				request.SessionInfo.SessionId = _authServerAccessInfo.SessionId;
				request.DomainInfo.DomainName = domainName;
				// The same list object passed to Request is sent again on the retry.
				request.DomainConfigInfoList = domainOptionInfoList;
				RequestString = XmlSerialize( request , typeof(DataModel.Auth.SetDomainConfigRequest) );
				ResponseString = _authServerAccessInfo.WebClientInstance.UploadXmlString( string.Format( URL_FORMAT , _authServerAccessInfo.ServerHost , LabeledEnumAttribute.GetLabel( URL_API_ENTRY.domain_config_regist ) ) , RequestString );
				result = (DataModel.Auth.SetDomainConfigResponse)XmlDeserialize( ResponseString , typeof(DataModel.Auth.SetDomainConfigResponse) );
				}
			catch( Exception ex ) {
				// The message embeds the request and response XML; either section is empty if the
				// failure came before that string was set.
				throw new DataModel.Auth.UserLogoutException( string.Format( "Request:\r\n{0}\r\nResponse:\r\n{1}" , RequestString , ResponseString ) , ex );
				}

			return result;
			}

		public DataModel.Auth.SetDomainConfigResponse Request( string domainName , List<DataModel.Auth.clsDomainConfigInfo> domainOptionInfoList ) {
			DataModel.Auth.SetDomainConfigResponse result = null;

			result = InternalRequest( domainName , domainOptionInfoList );
			// Re-login is tried only for this code, and at most once per Request call.
			if( result.Response.ResponseCode == DataModel.Auth.clsResponse.RESPONSE_CODE_SESSION_ID_NG ) {
				// セッション切れのため自動ログインを試行
				var savedSessionId = _authServerAccessInfo.SessionId;
				var savedLoginUserId = _authServerAccessInfo.LoginUserId;
				var savedLoginUserPassword = _authServerAccessInfo.LoginUserPassword;
				var savedLoginDomainName = _authServerAccessInfo.LoginDomainName;
				try {
					LoginDA loginDA = new LoginDA( _authServerAccessInfo );
					// The login writes straight into the shared fields through out, so a login
					// that throws partway can leave them mixed until the catch restores the saved
					// copies.
					DataModel.Auth.UserLoginResponse loginResponse = loginDA.Request( _authServerAccessInfo.LoginUserId , _authServerAccessInfo.LoginUserPassword , _authServerAccessInfo.LoginDomainName , out _authServerAccessInfo.SessionId , out _authServerAccessInfo.LoginUserId , out _authServerAccessInfo.LoginUserPassword , out _authServerAccessInfo.LoginDomainName );
					if( loginResponse.Response == null || loginResponse.Response.ResponseCode != DataModel.Auth.clsResponse.RESPONSE_CODE_OK ) {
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
				// Second attempt under the new session; its reply is returned as is.
				result = InternalRequest( domainName , domainOptionInfoList );
				}

			return result;
			}
		}
	}
