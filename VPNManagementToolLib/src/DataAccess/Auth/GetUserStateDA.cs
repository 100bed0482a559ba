/*
 * Queries user state for a domain through the auth server's user_get_state entry, optionally
 * limited to given users. InternalRequest copies each given user's ID into a new condition object,
 * posts the XML request with the shared session ID and a numeric query type, and deserializes the
 * reply. Request calls it. When the session is rejected, it logs in again through LoginDA, which
 * updates the shared clsAuthServerAccessInfo, and then sends the same query once more.
 */
using System;
using System.Collections.Generic;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementToolLib.DataAccess.Auth
{
    /// <summary>
    ///  [API Access] GetUserStateDA
    /// </summary>
    internal class GetUserStateDA : DataAccessBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="authServerAccessInfo">The access info for the auth server.</param>
        public GetUserStateDA(clsAuthServerAccessInfo authServerAccessInfo) 
            : base(authServerAccessInfo)
        {
        }

        /// <summary>
        /// Internal Request procedure
        /// </summary>
        /// <param name="DomainName">The domain name.</param>
        /// <param name="QueryType">The query type.</param>
        /// <param name="UserInfoList">The query condition for user list.</param>
        /// <returns>The response data.</returns>
        private GetUserStateResponse InternalRequest(string DomainName, GetUserStateRequest.enumQueryType QueryType, List<clsUserInfo> UserInfoList)
        {
            GetUserStateResponse objResponseFromAPI = null;
            // Kept outside the try so the catch can quote both texts. They stay null, printed as
            // empty, for steps that never ran.
            string strRequestXMLText = null;
            string strResponseXMLText = null;
            try
            {
                //Request
                GetUserStateRequest objRequestData = new GetUserStateRequest();
                // Read on each call from the shared access info, so the repeated query after
                // re-login carries the new session ID.
                objRequestData.SessionInfo.SessionId = _authServerAccessInfo.SessionId;
                objRequestData.DomainInfo.DomainName = DomainName;
                // Sent as the enum's underlying integer in text form. For example, a member with
                // value 0 is sent as "0".
                objRequestData.QueryType = ((int)QueryType).ToString() ?? "";

                // A null list adds no user conditions. Otherwise there is one condition per entry,
                // in order.
                if (UserInfoList != null)
                {
                    for (int i = 0; i < UserInfoList.Count; i++)
                    {
                        clsUserInfo queryCondition = new clsUserInfo();
                        // Only UserId is taken from each given entry, so other fields of the
                        // caller's objects are not sent. A null entry makes this throw inside the
                        // try, so it surfaces as GetUserStateException.
                        queryCondition.UserId = UserInfoList[i].UserId;
                        objRequestData.UserInfoList.Add(queryCondition);
                    }
                }

                //Data Serialize
                strRequestXMLText = XmlSerialize(objRequestData, typeof(GetUserStateRequest));

                //Web Client Access
                strResponseXMLText = _authServerAccessInfo.WebClientInstance.UploadXmlString(
                                         string.Format(URL_FORMAT,
                                             _authServerAccessInfo.ServerHost,
                                             LabeledEnumAttribute.GetLabel(URL_API_ENTRY.user_get_state)
                                             ),
                                         strRequestXMLText);

                //Data Deserialize
                objResponseFromAPI = (GetUserStateResponse)XmlDeserialize(strResponseXMLText, typeof(GetUserStateResponse));

            }
            catch (Exception ex)
            {
                // Every failure in the round trip is rethrown as GetUserStateException with the
                // request and response XML in its message and the cause as inner exception.
                throw new GetUserStateException(string.Format("Request:\r\n{0}\r\nResponse:\r\n{1}", strRequestXMLText, strResponseXMLText), ex);
            }

            return objResponseFromAPI;
        }

        /// <summary>
        /// Request procedure
        /// </summary>
        /// <param name="DomainName">The domain name.</param>
        /// <param name="QueryType">The query type.</param>
        /// <param name="UserInfoList">The query condition for user list.</param>
        /// <returns>The response data.</returns>
        public GetUserStateResponse Request(string DomainName, GetUserStateRequest.enumQueryType QueryType, List<clsUserInfo> UserInfoList)
        {
            GetUserStateResponse objResponseFromAPI = null;

            //Request
            objResponseFromAPI = InternalRequest(DomainName, QueryType, UserInfoList);
            // Re-login is attempted only for the session-rejected code. Other replies return at
            // once.
            if (objResponseFromAPI.Response.ResponseCode == clsResponse.RESPONSE_CODE_SESSION_ID_NG)
            {
                //AutoReLogin
                var savedSessionId = _authServerAccessInfo.SessionId;
                // Saved because LoginDA's out arguments are these same fields and it overwrites
                // them in the shared object.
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
                    // A missing Response or any non-OK code fails the re-login. The exception is
                    // caught below and wrapped after the saved values are restored.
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
                    // Restoring reverses values LoginDA may already have written through its out
                    // arguments before the failure was detected.
                    _authServerAccessInfo.LoginUserId = savedLoginUserId;
                    _authServerAccessInfo.LoginUserPassword = savedLoginUserPassword;
                    _authServerAccessInfo.LoginDomainName = savedLoginDomainName;
                    throw new clsSessionTimeoutReLoginException("Failed to automatic re-login.", ex);
                }
                // The query is repeated once with the same user list, and this reply is returned
                // whatever its code.
                objResponseFromAPI = InternalRequest(DomainName, QueryType, UserInfoList);

            }


            return objResponseFromAPI;
        }
    }
}
