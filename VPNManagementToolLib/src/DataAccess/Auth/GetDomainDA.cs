/*
 * Looks up a domain through the auth server's domain_get entry. InternalRequest sends one request
 * carrying the shared session ID and the domain name as XML, and returns the deserialized reply.
 * Request calls it and checks the reply. On a session-rejected code it re-logs in through LoginDA,
 * which rewrites the session and credential fields of the shared clsAuthServerAccessInfo, and then
 * calls InternalRequest once more.
 */
using System;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementToolLib.DataAccess.Auth
{
    /// <summary>
    ///  [API Access] GetDomainDA
    /// </summary>
    internal class GetDomainDA : DataAccessBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="authServerAccessInfo">The access info for the auth server.</param>
        public GetDomainDA(clsAuthServerAccessInfo authServerAccessInfo) 
            : base(authServerAccessInfo)
        {
        }

        /// <summary>
        /// Internal Request procedure
        /// </summary>
        /// <param name="DomainName">The domain name.</param>
        /// <returns>The response data.</returns>
        private GetDomainResponse InternalRequest(string DomainName)
        {
            GetDomainResponse objResponseFromAPI = null;
            // Initialised to null before the try so the catch can include both texts. If
            // serialization itself fails, both are still null and appear empty in the message.
            string strRequestXMLText = null;
            string strResponseXMLText = null;
            try
            {
                //Request
                GetDomainRequest objRequestData = new GetDomainRequest();
                // Read on each call rather than captured once, so after a re-login the repeated
                // request carries the new session ID.
                objRequestData.SessionInfo.SessionId = _authServerAccessInfo.SessionId;
                objRequestData.DomainInfo.DomainName = DomainName;

                //Data Serialize
                strRequestXMLText = XmlSerialize(objRequestData, typeof(GetDomainRequest));

                //Web Client Access
                strResponseXMLText = _authServerAccessInfo.WebClientInstance.UploadXmlString(
                                         string.Format(URL_FORMAT,
                                             _authServerAccessInfo.ServerHost,
                                             LabeledEnumAttribute.GetLabel(URL_API_ENTRY.domain_get)
                                             ),
                                         strRequestXMLText);

                //Data Deserialize
                objResponseFromAPI = (GetDomainResponse)XmlDeserialize(strResponseXMLText, typeof(GetDomainResponse));
            }
            catch (Exception ex)
            {
                // The wrapping exception is a UserLogoutException whose message holds the request
                // and response XML, which shows how far the round trip got. For example, an upload
                // failure leaves the response part empty.
                throw new UserLogoutException(string.Format("Request:\r\n{0}\r\nResponse:\r\n{1}", strRequestXMLText, strResponseXMLText), ex);
            }


            return objResponseFromAPI;
        }


        /// <summary>
        /// Request procedure
        /// </summary>
        /// <param name="DomainName">The domain name.</param>
        /// <returns>The response data.</returns>
        public GetDomainResponse Request(string DomainName)
        {
            GetDomainResponse objResponseFromAPI = null;

            //Request
            objResponseFromAPI = InternalRequest(DomainName);
            // Only this code leads to re-login, and all others are handed straight back to the
            // caller.
            if (objResponseFromAPI.Response.ResponseCode == clsResponse.RESPONSE_CODE_SESSION_ID_NG)
            {
                //AutoReLogin
                var savedSessionId = _authServerAccessInfo.SessionId;
                // The values are saved before LoginDA runs because its out arguments point at
                // these same fields and are written into the shared object directly.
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
                    // Failure here means either no Response element or a code other than OK. The
                    // catch below turns this into the outer re-login exception.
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
                    // Restoring undoes what LoginDA already wrote through its out arguments, so
                    // the shared object holds the same session and credentials as before the
                    // attempt.
                    _authServerAccessInfo.LoginUserId = savedLoginUserId;
                    _authServerAccessInfo.LoginUserPassword = savedLoginUserPassword;
                    _authServerAccessInfo.LoginDomainName = savedLoginDomainName;
                    throw new clsSessionTimeoutReLoginException("Failed to automatic re-login.", ex);
                }
                // The call is retried a single time with the new session, and its result is
                // returned as is.
                objResponseFromAPI = InternalRequest(DomainName);
            }


            return objResponseFromAPI;
        }
    }
}
