/*
 * Fetches an access configuration for a domain, optionally narrowed to one user ID, by posting XML
 * to the auth server's user_get_access_cfg entry. InternalRequest does one round trip: it fills
 * the request with the session ID held in the shared clsAuthServerAccessInfo, serializes it,
 * uploads it and deserializes the reply. Request calls it once. If the server rejects the session
 * ID, Request logs in again through LoginDA with the stored credentials, which writes a new
 * session back into that same shared object, and then repeats the call once.
 */
using System;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementToolLib.DataAccess.Auth
{
    /// <summary>
    ///  [API Access] GetAccessCfgDA
    /// </summary>
    internal class GetAccessCfgDA : DataAccessBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="authServerAccessInfo">The access info for the auth server.</param>
        public GetAccessCfgDA(clsAuthServerAccessInfo authServerAccessInfo) 
            : base(authServerAccessInfo)
        {
        }

        /// <summary>
        /// Internal Request procedure
        /// </summary>
        /// <param name="DomainName">The domain name.</param>
        /// <param name="UseInfo">The user information.</param>
        /// <returns>The response data.</returns>
        private GetAccessCfgResponse InternalRequest(string DomainName, clsUserInfo UseInfo)
        {
            GetAccessCfgResponse objResponseFromAPI = null;
            // Declared before the try so the catch can quote both texts. If the failure comes
            // before serialization or upload, they are still null and string.Format prints them as
            // empty.
            String strRequestXMLText = null;
            String strResponseXMLText = null;

            try
            {
                //Request
                GetAccessCfgRequest objRequestData = new GetAccessCfgRequest();
                // The session ID is read from the shared access info on every call, so the
                // repeated call in Request picks up whatever ID the re-login stored there.
                objRequestData.SessionInfo.SessionId = _authServerAccessInfo.SessionId;
                objRequestData.DomainInfo.DomainName = DomainName;

                if (UseInfo != null)
                {
                    // Only the user ID is copied into a fresh object, so no other field of the
                    // caller's clsUserInfo reaches the request XML. With UseInfo null, UserInfo
                    // keeps whatever the request type gives it.
                    clsUserInfo queryCondition = new clsUserInfo();
                    queryCondition.UserId = UseInfo.UserId;
                    objRequestData.UserInfo = queryCondition;
                }

                //Data Serialize
                strRequestXMLText = XmlSerialize(objRequestData, typeof(GetAccessCfgRequest));

                //Web Client Access
                strResponseXMLText = _authServerAccessInfo.WebClientInstance.UploadXmlString(
                                         string.Format(URL_FORMAT,
                                             _authServerAccessInfo.ServerHost,
                                             LabeledEnumAttribute.GetLabel(URL_API_ENTRY.user_get_access_cfg)
                                             ),
                                         strRequestXMLText);

                //Data Deserialize
                objResponseFromAPI = (GetAccessCfgResponse)XmlDeserialize(strResponseXMLText, typeof(GetAccessCfgResponse));
            }
            catch (Exception ex)
            {
                // Every failure in building, sending or parsing becomes a GetAccessCfgException
                // whose message carries the raw request and response text. For example, a parse
                // error shows both the XML sent and the reply that could not be read.
                throw new GetAccessCfgException(string.Format("Request:\r\n{0}\r\nResponse:\r\n{1}", strRequestXMLText, strResponseXMLText), ex);
            }


            return objResponseFromAPI;
        }


        /// <summary>
        /// Request procedure
        /// </summary>
        /// <param name="DomainName">The domain name.</param>
        /// <param name="UseInfo">The user information.</param>
        /// <returns>The response data.</returns>
        public GetAccessCfgResponse Request(string DomainName, clsUserInfo UseInfo)
        {
            GetAccessCfgResponse objResponseFromAPI = null;

            //Request
            objResponseFromAPI = InternalRequest(DomainName, UseInfo);
            // Only the session-rejected code triggers re-login. Every other code, errors included,
            // goes back to the caller unchanged.
            if (objResponseFromAPI.Response.ResponseCode == clsResponse.RESPONSE_CODE_SESSION_ID_NG)
            {
                //AutoReLogin
                var savedSessionId = _authServerAccessInfo.SessionId;
                // These four values are saved first because LoginDA's out arguments are these very
                // fields. It writes into the shared object directly, so a failed attempt would
                // otherwise leave it altered.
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
                    // A missing Response or any code other than OK counts as a failed login. The
                    // exception thrown here is caught just below and becomes the inner exception
                    // of the one rethrown there.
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
                    // Restoring is needed even when LoginDA returned normally with a non-OK code,
                    // because by then its out arguments had already overwritten the session ID and
                    // credentials.
                    _authServerAccessInfo.LoginUserId = savedLoginUserId;
                    _authServerAccessInfo.LoginUserPassword = savedLoginUserPassword;
                    _authServerAccessInfo.LoginDomainName = savedLoginDomainName;
                    throw new clsSessionTimeoutReLoginException("Failed to automatic re-login.", ex);
                }
                // The call is repeated only once with the refreshed session, and this second
                // response is returned whatever its code.
                objResponseFromAPI = InternalRequest(DomainName, UseInfo);
            }


            return objResponseFromAPI;
        }
    }
}
