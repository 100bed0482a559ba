/*
 * Reads the VPN areas of a domain through the auth server's system_get_vpn_areas entry.
 * InternalRequest builds an XML request from the shared session ID and the domain name, uploads it
 * and deserializes the reply. Request calls it. If the reply reports a rejected session ID, it
 * logs in again through LoginDA, which writes the new session and credentials into the shared
 * clsAuthServerAccessInfo, and then repeats the request one time.
 */
using System;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementToolLib.DataAccess.Auth
{
    /// <summary>
    ///  [API Access] GetVpnAreasDA
    /// </summary>
    internal class GetVpnAreasDA : DataAccessBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="authServerAccessInfo">The access info for the auth server.</param>
        public GetVpnAreasDA(clsAuthServerAccessInfo authServerAccessInfo) 
            : base(authServerAccessInfo)
        {
        }

        /// <summary>
        /// Internal Request procedure
        /// </summary>
        /// <param name="DomainName">The domain name.</param>
        /// <returns>The response data.</returns>
        private GetVPNAreasResponse InternalRequest(string DomainName)
        {
            GetVPNAreasResponse objResponseFromAPI = null;
            // Declared before the try so the catch can include both texts. If a step never ran,
            // its text is still null and prints as empty.
            string strRequestXMLText = null;
            string strResponseXMLText = null;
            try
            {
                //Request
                GetVPNAreasRequest objRequestData = new GetVPNAreasRequest();
                // Taken from the shared access info on each call, so the retry after re-login
                // sends the refreshed session ID.
                objRequestData.SessionInfo.SessionId = _authServerAccessInfo.SessionId;
                objRequestData.DomainInfo.DomainName = DomainName;

                //Data Serialize
                strRequestXMLText = XmlSerialize(objRequestData, typeof(GetVPNAreasRequest));

                //Web Client Access
                strResponseXMLText = _authServerAccessInfo.WebClientInstance.UploadXmlString(
                                         string.Format(URL_FORMAT,
                                             _authServerAccessInfo.ServerHost,
                                             LabeledEnumAttribute.GetLabel(URL_API_ENTRY.system_get_vpn_areas)
                                             ),
                                         strRequestXMLText);

                //Data Deserialize
                objResponseFromAPI = (GetVPNAreasResponse)XmlDeserialize(strResponseXMLText, typeof(GetVPNAreasResponse));
            }
            catch (Exception ex)
            {
                // Every failure in serializing, uploading or parsing is rethrown as
                // GetVPNAreasException carrying the request and response XML, with the cause as
                // inner exception.
                throw new GetVPNAreasException(string.Format("Request:\r\n{0}\r\nResponse:\r\n{1}", strRequestXMLText, strResponseXMLText), ex);
            }


            return objResponseFromAPI;
        }


        /// <summary>
        /// Request procedure
        /// </summary>
        /// <param name="DomainName">The domain name.</param>
        /// <returns>The response data.</returns>
        public GetVPNAreasResponse Request(string DomainName)
        {
            GetVPNAreasResponse objResponseFromAPI = null;

            //Request
            objResponseFromAPI = InternalRequest(DomainName);
            // Only the session-rejected code starts a re-login. Every other reply, error codes
            // included, is returned directly.
            if (objResponseFromAPI.Response.ResponseCode == clsResponse.RESPONSE_CODE_SESSION_ID_NG)
            {
                //AutoReLogin
                var savedSessionId = _authServerAccessInfo.SessionId;
                // Saved because LoginDA takes these fields as out arguments and writes into the
                // shared object during the attempt.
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
                    // No Response or a non-OK code means the re-login failed. The exception thrown
                    // here is caught below and becomes the inner exception of the rethrown one.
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
                    // Restoring undoes what LoginDA's out arguments already assigned, so the
                    // shared object returns to its state before the attempt.
                    _authServerAccessInfo.LoginUserId = savedLoginUserId;
                    _authServerAccessInfo.LoginUserPassword = savedLoginUserPassword;
                    _authServerAccessInfo.LoginDomainName = savedLoginDomainName;
                    throw new clsSessionTimeoutReLoginException("Failed to automatic re-login.", ex);
                }
                // The request is sent a second and final time, and its response is returned even
                // if the session is rejected again.
                objResponseFromAPI = InternalRequest(DomainName);
            }


            return objResponseFromAPI;
        }
    }
}
