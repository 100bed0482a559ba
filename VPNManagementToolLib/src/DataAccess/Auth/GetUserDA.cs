/*
 * Fetches users of a domain through the auth server's user_get entry, optionally limited to given
 * user IDs, and can drop users whose PermType is "1". InternalRequest turns each ID into a minimal
 * clsUserInfo, posts the XML request with the shared session ID and numeric query type,
 * deserializes the reply and filters it. Request calls it, and on a session-rejected reply it logs
 * in again through LoginDA, which rewrites the shared clsAuthServerAccessInfo, and then repeats
 * the call once. The filter therefore applies to whichever reply is returned.
 */
using System;
using System.Collections.Generic;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementToolLib.DataAccess.Auth
{
    /// <summary>
    ///  [API Access] GetUserDA
    /// </summary>
    internal class GetUserDA : DataAccessBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="authServerAccessInfo">The access info for the auth server.</param>
        public GetUserDA(clsAuthServerAccessInfo authServerAccessInfo) 
            : base(authServerAccessInfo)
        {
        }

        /// <summary>
        /// Internal Request procedure
        /// </summary>
        /// <param name="DomainName">The domain name.</param>
        /// <param name="QueryType">The query type.</param>
        /// <param name="UserIdList">The list of the user ID for condition to search.</param>
        /// <param name="IsIncludeOperationalUser">Specifies whether operational users is included or not.</param>
        /// <returns>The response data.</returns>
        private GetUserResponse InternalRequest(string DomainName, GetUserRequest.enumQueryType QueryType, List<string> UserIdList, bool IsIncludeOperationalUser)
        {
            GetUserResponse objResponseFromAPI = null;
            // Held outside the try so the catch can report both texts, which print as empty if
            // still null.
            string strRequestXMLText = null;
            string strResponseXMLText = null;

            try
            {
                //Request
                GetUserRequest objRequestData = new GetUserRequest();
                // Read from the shared access info on every call, so the repeated call after
                // re-login sends the refreshed session ID.
                objRequestData.SessionInfo.SessionId = _authServerAccessInfo.SessionId;
                objRequestData.DomainInfo.DomainName = DomainName;
                // The enum is sent as its underlying integer in text form. For example, a member
                // with value 1 becomes "1".
                objRequestData.QueryType = ((int)QueryType).ToString() ?? "";

                // With a null list, no user conditions are added. Otherwise one entry is added per
                // ID, in the list's order, duplicates included.
                if (UserIdList != null)
                {
                    for (int i = 0; i < UserIdList.Count; i++)
                    {
                        // Each condition carries only the user ID, so the request lists IDs and
                        // nothing else about the users.
                        clsUserInfo queryCondition = new clsUserInfo();
                        queryCondition.UserId = UserIdList[i];
                        objRequestData.UserInfoList.Add(queryCondition);
                    }
                }

                //Data Serialize
                strRequestXMLText = XmlSerialize(objRequestData, typeof(GetUserRequest));

                //Web Client Access
                strResponseXMLText = _authServerAccessInfo.WebClientInstance.UploadXmlString(
                                         string.Format(URL_FORMAT,
                                             _authServerAccessInfo.ServerHost,
                                             LabeledEnumAttribute.GetLabel(URL_API_ENTRY.user_get)
                                             ),
                                         strRequestXMLText);

                //Data Deserialize
                objResponseFromAPI = (GetUserResponse)XmlDeserialize(strResponseXMLText, typeof(GetUserResponse));
                
                //Delete the line where the item PermType equals "1"
                if (!IsIncludeOperationalUser && objResponseFromAPI != null && objResponseFromAPI.UserInfoList != null)
                {
                    // Entries with PermType "1" are removed from the returned list unless
                    // IsIncludeOperationalUser is set.
                    for (int i = 0; i < objResponseFromAPI.UserInfoList.Count; i++)
                    {
                        // When IsIncludeOperationalUser is false, entries whose PermType is
                        // exactly "1" are dropped from the reply. Other values, or null, are kept.
                        if(objResponseFromAPI.UserInfoList[i].PermType == "1")
                        {
                            objResponseFromAPI.UserInfoList.RemoveAt(i);
                            // Stepping back after RemoveAt makes the loop look again at the index
                            // that the next entry has just shifted into. For example, with
                            // PermTypes ["1","1","0"], the first two are removed in turn at index
                            // 0 and the "0" entry stays.
                            i--;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in building, sending, parsing or filtering is rethrown as
                // GetUserException with the request and response XML in its message.
                throw new GetUserException(string.Format("Request:\r\n{0}\r\nResponse:\r\n{1}", strRequestXMLText, strResponseXMLText), ex);
            }

            return objResponseFromAPI;
        }

        /// <summary>
        /// Request procedure
        /// </summary>
        /// <param name="DomainName">The domain name.</param>
        /// <param name="QueryType">The query type.</param>
        /// <param name="UserIdList">The list of the user ID for condition to search.</param>
        /// <param name="IsIncludeOperationalUser">Specifies whether operational users is included or not.</param>
        /// <returns>The response data.</returns>
        public GetUserResponse Request(string DomainName, GetUserRequest.enumQueryType QueryType, List<string> UserIdList, bool IsIncludeOperationalUser)
        {
            GetUserResponse objResponseFromAPI = null;

            //Request
            objResponseFromAPI = InternalRequest(DomainName, QueryType, UserIdList, IsIncludeOperationalUser);
            // Only the session-rejected code triggers re-login. Other codes return the already
            // filtered reply.
            if (objResponseFromAPI.Response.ResponseCode == clsResponse.RESPONSE_CODE_SESSION_ID_NG)
            {
                //AutoReLogin
                var savedSessionId = _authServerAccessInfo.SessionId;
                // Saved because LoginDA writes these fields of the shared object directly through
                // its out arguments.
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
                    // A missing Response or non-OK code counts as failure. The throw is caught
                    // below, where the saved values are restored and it is wrapped.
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
                    // Restoring reverses anything LoginDA already wrote through its out arguments
                    // before the failure was found.
                    _authServerAccessInfo.LoginUserId = savedLoginUserId;
                    _authServerAccessInfo.LoginUserPassword = savedLoginUserPassword;
                    _authServerAccessInfo.LoginDomainName = savedLoginDomainName;
                    throw new clsSessionTimeoutReLoginException("Failed to automatic re-login.", ex);
                }
                // The single retry passes the same flag, so its reply is filtered in the same way
                // before being returned, whatever its code.
                objResponseFromAPI = InternalRequest(DomainName, QueryType, UserIdList, IsIncludeOperationalUser);

            }


            return objResponseFromAPI;
        }
    }
}
