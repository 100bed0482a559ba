/*
 * Posts a user's VPN terminal access setting and sub-domain list to the auth server's
 * user_set_access_cfg entry as XML and returns the parsed reply. Request sends through
 * InternalRequest. If the reply code says the session was rejected, it logs in again with the
 * credentials held on _authServerAccessInfo. When that login fails it restores those fields and
 * throws; otherwise it sends once more.
 */
using System;
using System.Collections.Generic;

namespace VPNManagementToolLib.DataAccess.Auth {
	internal class SetAccessCfgDA : DataAccessBase {
		public SetAccessCfgDA( DataModel.Auth.clsAuthServerAccessInfo authServerAccessInfo ) : base( authServerAccessInfo ) {
		}

		/// <summary>
		/// Only UserId is read from UserInfo. A null UserInfo throws inside the try, before any XML
		/// exists, and so reaches the caller as SetAccessCfgException with both sections empty.
		/// </summary>
		private DataModel.Auth.SetAccessCfgResponse InternalRequest( string DomainName , DataModel.Auth.clsUserInfo UserInfo , string VpnTermAccessCfg , List<DataModel.Auth.clsAccessSubDomainInfo> AccessSubDomainInfoList ) {
			DataModel.Auth.SetAccessCfgResponse result = null;

			string RequestString = null;
			string ResponseString = null;
			try {
				var request = new DataModel.Auth.SetAccessCfgRequest();
				request.SessionInfo.SessionId = _authServerAccessInfo.SessionId;
				request.DomainInfo.DomainName = DomainName;
				request.UserInfo.UserId = UserInfo.UserId;
				request.VpnTermAccessCfg = VpnTermAccessCfg;
				request.SubDomainInfoList = AccessSubDomainInfoList;
				RequestString = XmlSerialize( request , typeof(DataModel.Auth.SetAccessCfgRequest) );
				ResponseString = _authServerAccessInfo.WebClientInstance.UploadXmlString( string.Format( URL_FORMAT , _authServerAccessInfo.ServerHost , LabeledEnumAttribute.GetLabel( URL_API_ENTRY.user_set_access_cfg ) ) , RequestString );
				result = (DataModel.Auth.SetAccessCfgResponse)XmlDeserialize( ResponseString , typeof(DataModel.Auth.SetAccessCfgResponse) );
				}
			catch( Exception ex ) {
				throw new DataModel.Auth.SetAccessCfgException( string.Format( "Request:\r\n{0}\r\nResponse:\r\n{1}" , RequestString , ResponseString ) , ex );
				}

			return result;
			}

		public DataModel.Auth.SetAccessCfgResponse Request( string DomainName , DataModel.Auth.clsUserInfo UserInfo , string VpnTermAccessCfg , List<DataModel.Auth.clsAccessSubDomainInfo> AccessSubDomainInfoList ) {
			DataModel.Auth.SetAccessCfgResponse result = null;

			result = InternalRequest( DomainName , UserInfo , VpnTermAccessCfg , AccessSubDomainInfoList );
			// Any other code, success or failure, returns the first reply unchanged.
			if( result.Response.ResponseCode == DataModel.Auth.clsResponse.RESPONSE_CODE_SESSION_ID_NG ) {
				// セッション切れのため自動ログインを試行
				var savedSessionId = _authServerAccessInfo.SessionId;
				var savedLoginUserId = _authServerAccessInfo.LoginUserId;
				var savedLoginUserPassword = _authServerAccessInfo.LoginUserPassword;
				var savedLoginDomainName = _authServerAccessInfo.LoginDomainName;
				try {
					LoginDA loginDA = new LoginDA( _authServerAccessInfo );
					// Because the out arguments are fields of _authServerAccessInfo, a successful
					// login leaves the new session id and credentials there for later requests
					// made through that object.
					DataModel.Auth.UserLoginResponse loginResponse = loginDA.Request( _authServerAccessInfo.LoginUserId , _authServerAccessInfo.LoginUserPassword , _authServerAccessInfo.LoginDomainName , out _authServerAccessInfo.SessionId , out _authServerAccessInfo.LoginUserId , out _authServerAccessInfo.LoginUserPassword , out _authServerAccessInfo.LoginDomainName );
					// A missing Response element and a non-OK code both count as failure. This
					// exception is caught just below, so the caller sees it wrapped a second time
					// after the fields are restored.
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
				// The rebuilt request picks up the new session id; no further retry follows.
				result = InternalRequest( DomainName , UserInfo , VpnTermAccessCfg , AccessSubDomainInfoList );
				}

			return result;
			}
		}
	}
