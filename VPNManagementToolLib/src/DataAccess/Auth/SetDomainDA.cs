/*
 * Replaces a domain's settings on the auth server by posting the caller's domain object as XML to
 * the domain_set entry and returning the parsed reply. Request calls InternalRequest, and when the
 * reply code marks the session as rejected, it logs in again with the credentials stored on
 * _authServerAccessInfo and resends once. A failed login restores the saved session and credential
 * fields before throwing.
 */
using System;

namespace VPNManagementToolLib.DataAccess.Auth {
	internal class SetDomainDA : DataAccessBase {
		public SetDomainDA( DataModel.Auth.clsAuthServerAccessInfo authServerAccessInfo ) : base( authServerAccessInfo ) {
		}

		/// <summary>
		/// Any exception from serialization, the post or parsing comes back as SetDomainException,
		/// with the request and response XML in its message.
		/// </summary>
		private DataModel.Auth.SetDomainResponse InternalRequest( DataModel.Auth.clsDomainInfo modifyDomain ) {
			DataModel.Auth.SetDomainResponse result = null;

			string RequestString = null;
			string ResponseString = null;
			try {
				var request = new DataModel.Auth.SetDomainRequest();
				request.SessionInfo.SessionId = _authServerAccessInfo.SessionId;
				// The caller's domain object becomes the whole DomainInfo, so every field it
				// carries is serialized, not just the name.
				request.DomainInfo = modifyDomain;
				RequestString = XmlSerialize( request , typeof(DataModel.Auth.SetDomainRequest) );
				ResponseString = _authServerAccessInfo.WebClientInstance.UploadXmlString( string.Format( URL_FORMAT , _authServerAccessInfo.ServerHost , LabeledEnumAttribute.GetLabel( URL_API_ENTRY.domain_set ) ) , RequestString );
				result = (DataModel.Auth.SetDomainResponse)XmlDeserialize( ResponseString , typeof(DataModel.Auth.SetDomainResponse) );
				}
			catch( Exception ex ) {
				throw new DataModel.Auth.SetDomainException( string.Format( "Request:\r\n{0}\r\nResponse:\r\n{1}" , RequestString , ResponseString ) , ex );
				}

			return result;
			}

		public DataModel.Auth.SetDomainResponse Request( DataModel.Auth.clsDomainInfo modifyDomain ) {
			DataModel.Auth.SetDomainResponse result = null;

			result = InternalRequest( modifyDomain );
			// Only the session-rejected code leads to re-login; any other reply is returned
			// directly.
			if( result.Response.ResponseCode == DataModel.Auth.clsResponse.RESPONSE_CODE_SESSION_ID_NG ) {
				// セッション切れのため自動ログインを試行
				var savedSessionId = _authServerAccessInfo.SessionId;
				var savedLoginUserId = _authServerAccessInfo.LoginUserId;
				var savedLoginUserPassword = _authServerAccessInfo.LoginUserPassword;
				var savedLoginDomainName = _authServerAccessInfo.LoginDomainName;
				try {
					LoginDA loginDA = new LoginDA( _authServerAccessInfo );
					// The out targets are the same fields read as inputs, so LoginDA receives the
					// old credentials and returns the new values into those fields.
					DataModel.Auth.UserLoginResponse loginResponse = loginDA.Request( _authServerAccessInfo.LoginUserId , _authServerAccessInfo.LoginUserPassword , _authServerAccessInfo.LoginDomainName , out _authServerAccessInfo.SessionId , out _authServerAccessInfo.LoginUserId , out _authServerAccessInfo.LoginUserPassword , out _authServerAccessInfo.LoginDomainName );
					if( loginResponse.Response == null || loginResponse.Response.ResponseCode != DataModel.Auth.clsResponse.RESPONSE_CODE_OK ) {
						// A null Response is reported as "null" in the message; the outer catch
						// then restores the fields and wraps this exception.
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
				// Sent again with the refreshed session id; this reply is returned whatever its
				// code.
				result = InternalRequest( modifyDomain );
				}

			return result;
			}
		}
	}
