/*
 * Reads a domain's configuration from the auth server's domain_config_get entry. InternalRequest
 * builds a request from the shared session ID and the given domain name, serializes it to XML,
 * uploads it and deserializes the reply. Request wraps that round trip. When the reply says the
 * session ID was rejected, Request logs in again with the credentials kept in
 * clsAuthServerAccessInfo, which updates that shared object, and then sends the same request one
 * more time.
 */
using System;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementToolLib.DataAccess.Auth
{
    /// <summary>
    ///  [API Access] GetDomainConfigDA
    /// </summary>
    internal class GetDomainConfigDA : DataAccessBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="authServerAccessInfo">The access info for the auth server.</param>
        public GetDomainConfigDA(clsAuthServerAccessInfo authServerAccessInfo) 
            : base(authServerAccessInfo)
        {
        }

        /// <summary>
        /// Internal Request procedure
        /// </summary>
        /// <param name="DomainName">The domain name.</param>
        /// <returns>The response data.</returns>
        private GetDomainConfigResponse InternalRequest(string DomainName)
        {
            GetDomainConfigResponse objResponseFromAPI = null;
            // Kept outside the try so both texts can go into the exception message. Whichever step
            // has not run yet leaves its text null, and it prints as empty.
            string strRequestXMLText = null;
            string strResponseXMLText = null;
            try
            {
                //Request
                GetDomainConfigRequest objRequestData = new GetDomainConfigRequest();
                // The session ID comes from the shared access info at call time, which is how the
                // second attempt in Request uses the ID obtained by re-login.
                objRequestData.SessionInfo.SessionId = _authServerAccessInfo.SessionId;
                objRequestData.DomainInfo.DomainName = DomainName;

                //Data Serialize
                strRequestXMLText = XmlSerialize(objRequestData, typeof(GetDomainConfigRequest));

                //Web Client Access
                strResponseXMLText = _authServerAccessInfo.WebClientInstance.UploadXmlString(
                                         string.Format(URL_FORMAT,
                                             _authServerAccessInfo.ServerHost,
                                             LabeledEnumAttribute.GetLabel(URL_API_ENTRY.domain_config_get)
                                             ),
                                         strRequestXMLText);

                //Data Deserialize
                objResponseFromAPI = (GetDomainConfigResponse)XmlDeserialize(strResponseXMLText, typeof(GetDomainConfigResponse));
            }
            catch (Exception ex)
            {
                // Any serialization, transport or parse failure is rethrown as a
                // UserLogoutException carrying the request and response XML, with the original
                // exception as its inner exception.
                throw new UserLogoutException(string.Format("Request:\r\n{0}\r\nResponse:\r\n{1}", strRequestXMLText, strResponseXMLText), ex);
            }


            return objResponseFromAPI;
        }


        /// <summary>
        /// Request procedure
        /// </summary>
        /// <param name="DomainName">The domain name.</param>
        /// <returns>The response data.</returns>
        public GetDomainConfigResponse Request(string DomainName)
        {
            GetDomainConfigResponse objResponseFromAPI = null;

            //Request
            objResponseFromAPI = InternalRequest(DomainName);
            // Any code other than the session-rejected one, success or error, is returned directly
            // without a retry.
            if (objResponseFromAPI.Response.ResponseCode == clsResponse.RESPONSE_CODE_SESSION_ID_NG)
            {
                //AutoReLogin
                var savedSessionId = _authServerAccessInfo.SessionId;
                // The current session and credentials are copied aside because LoginDA receives
                // these fields as out arguments and overwrites them in the shared object as it
                // runs.
                var savedLoginUserId = _authServerAccessInfo.LoginUserId;
                var savedLoginUserPassword = _authServerAccessInfo.LoginUserPassword;
                var savedLoginDomainName = _authServerAccessInfo.LoginDomainName;
                try
                {
                    LoginDA loginDA = new LoginDA(_authServerAccessInfo);
                    UserLoginResponse objResponseFromAPI_Login = loginDA.Request(_authServerAccessInfo.LoginUserId,
                                                                                 _authServerAccessInfo.LoginUserPassword,
                                                                                 _authServerAccessInfo.LoginDomainName,
                                                                                 out _authServerAccessInfo.SessionId,
                                                                                 out _authServerAccessInfo.LoginUserId,
                                                                                 out _authServerAccessInfo.LoginUserPassword,
                                                                                 out _authServerAccessInfo.LoginDomainName
                                                                                 );
                    // A null Response or a non-OK code is treated as a failed re-login. This throw
                    // lands in the catch below, which restores the saved values and wraps it.
                    if (objResponseFromAPI_Login.Response == null
                        || objResponseFromAPI_Login.Response.ResponseCode != clsResponse.RESPONSE_CODE_OK)
                    {
                        throw new clsSessionTimeoutReLoginException(string.Format("Failed to automatic re-login.({0})",
                                                                                  objResponseFromAPI_Login.Response == null
                                                                                      ? "null"
                                                                                      : objResponseFromAPI_Login.Response
                                                                                                                .ResponseCode));
                    }
                }
                catch (Exception ex)
                {
                    // The stored session and credential values are kept as they were before the attempt.
                    _authServerAccessInfo.SessionId = savedSessionId;
                    // Without this restore, a non-OK login would leave the shared object holding
                    // whatever LoginDA assigned to its out arguments, and later calls would send
                    // that session ID.
                    _authServerAccessInfo.LoginUserId = savedLoginUserId;
                    _authServerAccessInfo.LoginUserPassword = savedLoginUserPassword;
                    _authServerAccessInfo.LoginDomainName = savedLoginDomainName;
                    throw new clsSessionTimeoutReLoginException("Failed to automatic re-login.", ex);
                }
                // There is exactly one retry, and its response is returned even if the session is
                // rejected again.
                objResponseFromAPI = InternalRequest(DomainName);
            }


            return objResponseFromAPI;
        }
    }
}
