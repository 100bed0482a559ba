/*
 * Searches log entries through the auth server's log_get entry. The search can be narrowed by a
 * log condition, a list of VPN terms and a list of users. InternalRequest places the shared
 * session ID, the domain name and these conditions into one XML request, uploads it and
 * deserializes the reply. Request calls it once. If the session was rejected, it logs in again
 * through LoginDA, which writes the new session and credentials into the shared
 * clsAuthServerAccessInfo, and then repeats the search with the same conditions.
 */
using System;
using System.Collections.Generic;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementToolLib.DataAccess.Auth
{
    /// <summary>
    ///  [API Access] GetLogInfoDA
    /// </summary>
    internal class GetLogInfoDA : DataAccessBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="authServerAccessInfo">The access info for the auth server.</param>
        public GetLogInfoDA(clsAuthServerAccessInfo authServerAccessInfo) 
            : base(authServerAccessInfo)
        {
        }


        /// <summary>
        /// Internal Request procedure
        /// </summary>
        /// <param name="DomainName">The domain name.</param>
        /// <param name="logInfo">The log information for condition to search.</param>
        /// <param name="lstVpnTermInfo">The list of the term information for condition to search.</param>
        /// <param name="lstUserInfo">The list of the user informaiton for condition to search.</param>
        /// <returns>The response data.</returns>
        private GetLogInfoResponse InternalRequest(string DomainName,
                                                   clsLogInfo logInfo,
                                                   List<clsVpnTermInfo> lstVpnTermInfo,
                                                   List<clsUserInfo> lstUserInfo)
        {
            GetLogInfoResponse objResponseFromAPI = null;
            // Kept outside the try so the catch can report both texts. If a step never ran, its
            // text is still null and prints as empty.
            String strRequestXMLText = null;
            String strResponseXMLText = null;

            try
            {
                //Request
                GetLogInfoRequest objRequestData = new GetLogInfoRequest();
                // Read from the shared access info on each call, which lets the repeated search
                // after re-login use the new session ID.
                objRequestData.SessionInfo.SessionId = _authServerAccessInfo.SessionId;
                objRequestData.DomainInfo.DomainName = DomainName;
                // The caller's condition objects are assigned directly rather than rebuilt. The
                // two lists are the caller's own instances, so whatever they contain at
                // serialization time is what gets sent.
                objRequestData.LogInfo = logInfo;
                objRequestData.VpnTermInfoList = lstVpnTermInfo;
                objRequestData.UserInfoList = lstUserInfo;

                //Data Serialize
                strRequestXMLText = XmlSerialize(objRequestData, typeof(GetLogInfoRequest));

                //Web Client Access
                strResponseXMLText = _authServerAccessInfo.WebClientInstance.UploadXmlString(
                                         string.Format(URL_FORMAT,
                                             _authServerAccessInfo.ServerHost,
                                             LabeledEnumAttribute.GetLabel(URL_API_ENTRY.log_get)
                                             ),
                                         strRequestXMLText);

                //Data Deserialize
                objResponseFromAPI = (GetLogInfoResponse)XmlDeserialize(strResponseXMLText, typeof(GetLogInfoResponse));
            }
            catch (Exception ex)
            {
                // Any failure while serializing, uploading or parsing becomes a
                // GetLogInfoException whose message quotes the request and response XML, with the
                // cause as inner exception.
                throw new GetLogInfoException(string.Format("Request:\r\n{0}\r\nResponse:\r\n{1}", strRequestXMLText, strResponseXMLText), ex);
            }

            return objResponseFromAPI;
        }


        /// <summary>
        /// Request procedure
        /// </summary>
        /// <param name="DomainName">The domain name.</param>
        /// <param name="logInfo">The log information for condition to search.</param>
        /// <param name="lstTermInfo">The list of the term information for condition to search.</param>
        /// <param name="lstUserInfo">The list of the user informaiton for condition to search.</param>
        /// <returns>The response data.</returns>
        public GetLogInfoResponse Request(string DomainName,
                                          clsLogInfo logInfo,
                                          List<clsVpnTermInfo> lstTermInfo,
                                          List<clsUserInfo> lstUserInfo)
        {
            GetLogInfoResponse objResponseFromAPI = null;

            //Request
            objResponseFromAPI = InternalRequest(DomainName, logInfo, lstTermInfo, lstUserInfo);
            // Only the session-rejected code triggers re-login. Every other response, including
            // error codes, is returned unchanged.
            if (objResponseFromAPI.Response.ResponseCode == clsResponse.RESPONSE_CODE_SESSION_ID_NG)
            {
                //AutoReLogin
                var savedSessionId = _authServerAccessInfo.SessionId;
                // These are saved because LoginDA receives these very fields as out arguments and
                // overwrites them in the shared object during the attempt.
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
                    // No Response or any non-OK code counts as a failed re-login. The throw is
                    // caught just below, where the saved values are restored and the exception is
                    // wrapped.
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
                    // Needed because LoginDA's out arguments may already have replaced the session
                    // and credentials by the time the failure is detected.
                    _authServerAccessInfo.LoginUserId = savedLoginUserId;
                    _authServerAccessInfo.LoginUserPassword = savedLoginUserPassword;
                    _authServerAccessInfo.LoginDomainName = savedLoginDomainName;
                    throw new clsSessionTimeoutReLoginException("Failed to automatic re-login.", ex);
                }
                // The search runs a second and final time with the same condition objects, and
                // this result is returned whatever its code.
                objResponseFromAPI = InternalRequest(DomainName, logInfo, lstTermInfo, lstUserInfo);
            }

            return objResponseFromAPI;
        }
    }
}
