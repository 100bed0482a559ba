/*
 * Reads selected system parameters for a domain through the auth server's system_get_params entry.
 * InternalRequest puts the shared session ID, the domain name and the caller's parameter list into
 * an XML request, uploads it and deserializes the reply. Request calls it. On a session-rejected
 * reply, Request logs in again with the credentials stored in clsAuthServerAccessInfo, which
 * updates that shared object through LoginDA's out arguments, and then asks once more.
 */
using System;
using System.Collections.Generic;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementToolLib.DataAccess.Auth
{
    /// <summary>
    ///  [API Access] GetSystemParamsDA
    /// </summary>
    internal class GetSystemParamsDA : DataAccessBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="authServerAccessInfo">The access info for the auth server.</param>
        public GetSystemParamsDA(clsAuthServerAccessInfo authServerAccessInfo) 
            : base(authServerAccessInfo)
        {
        }

        /// <summary>
        /// Internal Request procedure
        /// </summary>
        /// <param name="DomainName">The domain name.</param>
        /// <param name="targetParamInfoLis">The target parameter list.</param>
        /// <returns>The response data.</returns>
        private GetSystemParamsResponse InternalRequest(string DomainName, List<clsSystemParamsInfo> targetParamInfoLis)
        {
            GetSystemParamsResponse objResponseFromAPI = null;
            // Declared before the try so the catch can include both texts in the exception
            // message. They print as empty when still null.
            String strRequestXMLText = null;
            String strResponseXMLText = null;

            try
            {
                //Request
                GetSystemParamsRequest objRequestData = new GetSystemParamsRequest();
                // The session ID is read at call time from the shared access info, so the second
                // attempt uses the ID stored by re-login.
                objRequestData.SessionInfo.SessionId = _authServerAccessInfo.SessionId;
                objRequestData.DomainInfo.DomainName = DomainName;
                // The caller's list is assigned as it is, so the same list instance, with its
                // contents at serialization time, decides which parameters are requested.
                objRequestData.ParamList = targetParamInfoLis;

                //Data Serialize
                strRequestXMLText = XmlSerialize(objRequestData, typeof(GetSystemParamsRequest));

                //Web Client Access
                strResponseXMLText = _authServerAccessInfo.WebClientInstance.UploadXmlString(
                                         string.Format(URL_FORMAT,
                                             _authServerAccessInfo.ServerHost,
                                             LabeledEnumAttribute.GetLabel(URL_API_ENTRY.system_get_params)
                                             ),
                                         strRequestXMLText);

                //Data Deserialize
                objResponseFromAPI = (GetSystemParamsResponse)XmlDeserialize(strResponseXMLText, typeof(GetSystemParamsResponse));
            }
            catch (Exception ex)
            {
                // Failures anywhere in the round trip are rethrown as GetSystemParamsException.
                // The message holds the request and response XML, and the cause is the inner
                // exception.
                throw new GetSystemParamsException(string.Format("Request:\r\n{0}\r\nResponse:\r\n{1}", strRequestXMLText, strResponseXMLText), ex);
            }


            return objResponseFromAPI;
        }


        /// <summary>
        /// Request procedure
        /// </summary>
        /// <param name="DomainName">The domain name.</param>
        /// <param name="targetParamInfoList">The target parameter list.</param>
        /// <returns>The response data.</returns>
        public GetSystemParamsResponse Request(string DomainName, List<clsSystemParamsInfo> targetParamInfoList)
        {
            GetSystemParamsResponse objResponseFromAPI = null;

            //Request
            objResponseFromAPI = InternalRequest(DomainName, targetParamInfoList);
            // Re-login is attempted only for this code. Other replies go straight back to the
            // caller.
            if (objResponseFromAPI.Response.ResponseCode == clsResponse.RESPONSE_CODE_SESSION_ID_NG)
            {
                //AutoReLogin
                var savedSessionId = _authServerAccessInfo.SessionId;
                // Saved because LoginDA's out arguments are these fields, so it writes into the
                // shared object directly.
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
                    // A null Response or non-OK code means the re-login failed. The exception
                    // thrown here is caught below and becomes the inner exception of the rethrown
                    // one.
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
                    // Restoring reverses any values LoginDA already wrote through its out
                    // arguments before the failure was found.
                    _authServerAccessInfo.LoginUserId = savedLoginUserId;
                    _authServerAccessInfo.LoginUserPassword = savedLoginUserPassword;
                    _authServerAccessInfo.LoginDomainName = savedLoginDomainName;
                    throw new clsSessionTimeoutReLoginException("Failed to automatic re-login.", ex);
                }
                // The call is repeated once with the same parameter list, and its reply is
                // returned even if the session is rejected again.
                objResponseFromAPI = InternalRequest(DomainName, targetParamInfoList);
            }

            return objResponseFromAPI;
        }
    }
}
