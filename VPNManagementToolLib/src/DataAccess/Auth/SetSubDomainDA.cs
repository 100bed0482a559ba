/*
 * Updates a sub-domain within a named domain by posting XML to the auth server's subdomain_set
 * entry and returning the parsed reply. Request calls InternalRequest once. On a session-rejected
 * reply it logs in again through LoginDA, which writes the new session and credentials into
 * _authServerAccessInfo, and repeats the call. A failed login restores the four saved fields
 * before throwing.
 */
using System;

namespace VPNManagementToolLib.DataAccess.Auth {
	internal class SetSubDomainDA : DataAccessBase {
		public SetSubDomainDA( DataModel.Auth.clsAuthServerAccessInfo authServerAccessInfo ) : base( authServerAccessInfo ) {
		}

		/// <summary>
		/// Each call reads the current session id, builds, posts and parses. Any exception on the
		/// way becomes SetSubDomainException, with the request and response XML in its message and
		/// a blank section for any string not yet set.
		/// </summary>
		private DataModel.Auth.SetSubDomainResponse InternalRequest( string DomainName , DataModel.Auth.clsSubDomainInfo modifySubDomain ) {
			DataModel.Auth.SetSubDomainResponse result = null;

			string RequestString = null;
			string ResponseString = null;
			try {
				var request = new DataModel.Auth.SetSubDomainRequest();
				request.SessionInfo.SessionId = _authServerAccessInfo.SessionId;
				request.DomainInfo.DomainName = DomainName;
				// The caller's sub-domain object is attached whole, so all its fields are
				// serialized alongside the domain name.
				request.SubDomainInfo = modifySubDomain;
				RequestString = XmlSerialize( request , typeof(DataModel.Auth.SetSubDomainRequest) );
				ResponseString = _authServerAccessInfo.WebClientInstance.UploadXmlString( string.Format( URL_FORMAT , _authServerAccessInfo.ServerHost , LabeledEnumAttribute.GetLabel( URL_API_ENTRY.subdomain_set ) ) , RequestString );
				result = (DataModel.Auth.SetSubDomainResponse)XmlDeserialize( ResponseString , typeof(DataModel.Auth.SetSubDomainResponse) );
				}
			catch( Exception ex ) {
				throw new DataModel.Auth.SetSubDomainException( string.Format( "Request:\r\n{0}\r\nResponse:\r\n{1}" , RequestString , ResponseString ) , ex );
				}

			return result;
			}

		public DataModel.Auth.SetSubDomainResponse Request( string DomainName , DataModel.Auth.clsSubDomainInfo modifySubDomain ) {
			DataModel.Auth.SetSubDomainResponse result = null;

			result = InternalRequest( DomainName , modifySubDomain );
			// Any code other than session-rejected is returned to the caller without re-login.
			if( result.Response.ResponseCode == DataModel.Auth.clsResponse.RESPONSE_CODE_SESSION_ID_NG ) {
				// セッション切れのため自動ログインを試行
				var savedSessionId = _authServerAccessInfo.SessionId;
				var savedLoginUserId = _authServerAccessInfo.LoginUserId;
				var savedLoginUserPassword = _authServerAccessInfo.LoginUserPassword;
				var savedLoginDomainName = _authServerAccessInfo.LoginDomainName;
				try {
					LoginDA loginDA = new LoginDA( _authServerAccessInfo );
					// Passing the stored fields both as inputs and as out targets means the old
					// credentials are sent and the new ones replace them in place.
					DataModel.Auth.UserLoginResponse loginResponse = loginDA.Request( _authServerAccessInfo.LoginUserId , _authServerAccessInfo.LoginUserPassword , _authServerAccessInfo.LoginDomainName , out _authServerAccessInfo.SessionId , out _authServerAccessInfo.LoginUserId , out _authServerAccessInfo.LoginUserPassword , out _authServerAccessInfo.LoginDomainName );
					if( loginResponse.Response == null || loginResponse.Response.ResponseCode != DataModel.Auth.clsResponse.RESPONSE_CODE_OK ) {
						// This throw lands in the catch just below, which restores the fields and
						// wraps it again.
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
				// Single retry with the refreshed session id; the result is returned whatever its
				// code.
				result = InternalRequest( DomainName , modifySubDomain );
				}

			return result;
			}
		}
	}
