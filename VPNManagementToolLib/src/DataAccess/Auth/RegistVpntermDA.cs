/*
 * Sends a VPN terminal registration to the auth server as XML and returns the parsed reply,
 * choosing the endpoint by registration type. Request calls InternalRequest once. If the reply
 * reports a rejected session, it logs in again through LoginDA using the credentials stored on
 * _authServerAccessInfo, then repeats the call once. InternalRequest reads the session id from
 * _authServerAccessInfo on every call, so the repeat carries the id that the re-login wrote there.
 */
using System;
using System.Collections.Generic;

namespace VPNManagementToolLib.DataAccess.Auth {
	internal class RegistVpntermDA : DataAccessBase {
		public RegistVpntermDA( DataModel.Auth.clsAuthServerAccessInfo authServerAccessInfo ) : base( authServerAccessInfo ) {
		}

		/// <summary>
		/// Builds the request from the stored session id and the arguments, posts it, and parses
		/// the reply. Any exception while building, serializing, posting or parsing becomes a
		/// RegistVpntermException whose message holds both XML strings. A string not yet set shows
		/// as an empty section: a failed post, for example, gives the request XML and a blank
		/// Response part.
		/// </summary>
		private DataModel.Auth.RegistVpntermResponse InternalRequest( string DomainName , List<DataModel.Auth.clsVpnTermInfo> newVpnTermInfoList , DataModel.Auth.clsVpnTermInfo.enumRegistType RegistType , string RegistCount , string SubDomainID ) {
			DataModel.Auth.RegistVpntermResponse result = null;

			string RequestString = null;
			string ResponseString = null;
			try {
				var request = new DataModel.Auth.RegistVpntermRequest();
				request.SessionInfo.SessionId = _authServerAccessInfo.SessionId;
				request.DomainInfo.DomainName = DomainName;
				request.VpnTermInfoList = newVpnTermInfoList;
				// Non-provisional registrations always send this "1", because the RegistCount
				// argument is copied in only on the provisional branch below.
				request.RegistCount = "1"; // default value
				request.SubDomainInfo.SubDomainId = SubDomainID;
				// Provisional registration goes to the vpnterm_regist entry with type 1 and the
				// caller's count. Every other registration type goes to vpnterm_regist_complete
				// and sends the enum's own numeric value.
				if( RegistType == DataModel.Auth.clsVpnTermInfo.enumRegistType.ProvisionalRegist ) {
					request.RegistCount = RegistCount;
					request.RegistType = 1;	//Start Registration
					RequestString = XmlSerialize( request , typeof(DataModel.Auth.RegistVpntermRequest) );
					ResponseString = _authServerAccessInfo.WebClientInstance.UploadXmlString( string.Format( URL_FORMAT , _authServerAccessInfo.ServerHost , LabeledEnumAttribute.GetLabel( URL_API_ENTRY.vpnterm_regist ) ) , RequestString );
					}
				else {
					request.RegistType = (int)RegistType;
					RequestString = XmlSerialize( request , typeof(DataModel.Auth.RegistVpntermRequest) );
					ResponseString = _authServerAccessInfo.WebClientInstance.UploadXmlString( string.Format( URL_FORMAT , _authServerAccessInfo.ServerHost , LabeledEnumAttribute.GetLabel( URL_API_ENTRY.vpnterm_regist_complete ) ) , RequestString );
					}
				result = (DataModel.Auth.RegistVpntermResponse)XmlDeserialize( ResponseString , typeof(DataModel.Auth.RegistVpntermResponse) );
				}
			catch( Exception ex ) {
				throw new DataModel.Auth.RegistVpntermException( string.Format( "Request:\r\n{0}\r\nResponse:\r\n{1}" , RequestString , ResponseString ) , ex );
				}

			return result;
			}

		public DataModel.Auth.RegistVpntermResponse Request( string DomainName , List<DataModel.Auth.clsVpnTermInfo> newTermInfoList , DataModel.Auth.clsVpnTermInfo.enumRegistType RegistType , string RegistCount , string SubDomainID ) {
			DataModel.Auth.RegistVpntermResponse result = null;

			result = InternalRequest( DomainName , newTermInfoList , RegistType , RegistCount , SubDomainID );
			// Only the session-rejected code starts a re-login. Any other code, success or error,
			// goes back to the caller in the first reply.
			if( result.Response.ResponseCode == DataModel.Auth.clsResponse.RESPONSE_CODE_SESSION_ID_NG ) {
				// セッション切れのため自動ログインを試行
				var savedSessionId = _authServerAccessInfo.SessionId;
				var savedLoginUserId = _authServerAccessInfo.LoginUserId;
				var savedLoginUserPassword = _authServerAccessInfo.LoginUserPassword;
				var savedLoginDomainName = _authServerAccessInfo.LoginDomainName;
				try {
					LoginDA loginDA = new LoginDA( _authServerAccessInfo );
					// The out arguments are fields of _authServerAccessInfo, so the login call
					// writes into them in place and can do so before it throws. The values saved
					// above let the catch undo such a partial write.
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
				// The repeat uses the new session id and is not retried again; this second reply
				// is returned whatever its code.
				result = InternalRequest( DomainName , newTermInfoList , RegistType , RegistCount , SubDomainID );
				}

			return result;
			}
		}
	}
