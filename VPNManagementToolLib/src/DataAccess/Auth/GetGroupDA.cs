/*
 * Queries groups of a domain through the auth server's group_get entry, optionally limited to one
 * sub domain, and returns them sorted. InternalRequest builds and posts the XML request with the
 * shared session ID, the domain name, a numeric query type and the sub domain ID, then
 * deserializes the reply. Request handles a rejected session by logging in again through LoginDA,
 * which updates the shared clsAuthServerAccessInfo, and repeats the query once. It then calls
 * sortGroupInfo on whichever response it returns.
 */
using System;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementToolLib.DataAccess.Auth
{
    /// <summary>
    ///  [API Access] GetGroupDA
    /// </summary>
    internal class GetGroupDA : DataAccessBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="authServerAccessInfo">The access info for the auth server.</param>
        public GetGroupDA(clsAuthServerAccessInfo authServerAccessInfo) 
            : base(authServerAccessInfo)
        {
        }

        /// <summary>
        /// Internal Request procedure
        /// </summary>
        /// <param name="DomainName">The domain name.</param>
        /// <param name="QueryType">The quary type.</param>
        /// <param name="SubDomainInfo">The sub domain information.</param>
        /// <returns>The response data.</returns>
        private GetGroupResponse InternalRequest(string DomainName, GetGroupRequest.enumQueryType QueryType, clsSubDomainInfo SubDomainInfo)
        {
            GetGroupResponse objResponseFromAPI = null;
            // Held outside the try so both texts can be quoted when wrapping a failure. Unreached
            // steps leave them null, shown as empty.
            string strRequestXMLText = null;
            string strResponseXMLText = null;
            try
            {
                //Request
                GetGroupRequest objRequestData = new GetGroupRequest();
                // Taken from the shared access info on each call, so the retry after re-login
                // carries the refreshed session ID.
                objRequestData.SessionInfo.SessionId = _authServerAccessInfo.SessionId;
                objRequestData.DomainInfo.DomainName = DomainName;
                // The enum is sent as its underlying integer in text form. For example, a member
                // whose value is 2 is sent as "2".
                objRequestData.QueryType = ((int)QueryType).ToString();
                // Only the sub domain ID is copied into the request, and only when a sub domain is
                // given. With null, the request's sub domain element keeps its default.
                if (SubDomainInfo != null)
                {
                    objRequestData.SubDomainInfo.SubDomainId = SubDomainInfo.SubDomainId;
                }

                //Data Serialize
                strRequestXMLText = XmlSerialize(objRequestData, typeof(GetGroupRequest));

                //Web Client Access
                strResponseXMLText = _authServerAccessInfo.WebClientInstance.UploadXmlString(
                                         string.Format(URL_FORMAT,
                                             _authServerAccessInfo.ServerHost,
                                             LabeledEnumAttribute.GetLabel(URL_API_ENTRY.group_get)
                                             ),
                                         strRequestXMLText);

                //Data Deserialize
                objResponseFromAPI = (GetGroupResponse)XmlDeserialize(strResponseXMLText, typeof(GetGroupResponse));

            }
            catch (Exception ex)
            {
                // Every failure in the round trip is rethrown as a GetGroupException whose message
                // contains the request and response XML, with the cause as inner exception.
                throw new GetGroupException(string.Format("Request:\r\n{0}\r\nResponse:\r\n{1}", strRequestXMLText, strResponseXMLText), ex);
            }

            return objResponseFromAPI;
        }

        /// <summary>
        /// Request procedure
        /// </summary>
        /// <param name="DomainName">The domain name.</param>
        /// <param name="QueryType">The query type.</param>
        /// <param name="SubDomainInfo">The condition for sub domain.</param>
        /// <returns>The response data.</returns>
        public GetGroupResponse Request(string DomainName, GetGroupRequest.enumQueryType QueryType, clsSubDomainInfo SubDomainInfo)
        {
            GetGroupResponse objResponseFromAPI = null;

            //Request
            objResponseFromAPI = InternalRequest(DomainName, QueryType, SubDomainInfo);
            // Only a session-rejected code causes re-login. Other codes fall through to sorting
            // and are returned.
            if (objResponseFromAPI.Response.ResponseCode == clsResponse.RESPONSE_CODE_SESSION_ID_NG)
            {
                //AutoReLogin
                var savedSessionId = _authServerAccessInfo.SessionId;
                // These fields are saved because LoginDA takes them as out arguments and writes
                // into the shared object while it logs in.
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
                    // A missing Response or non-OK code aborts the re-login. The exception is
                    // caught below and wrapped after the saved values are put back.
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
                    // Putting the saved values back matters because LoginDA may already have
                    // assigned its out arguments before the failure showed up.
                    _authServerAccessInfo.LoginUserId = savedLoginUserId;
                    _authServerAccessInfo.LoginUserPassword = savedLoginUserPassword;
                    _authServerAccessInfo.LoginDomainName = savedLoginDomainName;
                    throw new clsSessionTimeoutReLoginException("Failed to automatic re-login.", ex);
                }
                // The query is repeated once with the same arguments and the refreshed session.
                // Its reply replaces the first one, whatever its code.
                objResponseFromAPI = InternalRequest(DomainName, QueryType, SubDomainInfo);
            }
            
            if(objResponseFromAPI != null)
            {
                // Sorting happens here, after any retry, so the caller gets sorted group info from
                // whichever of the two responses is returned.
                objResponseFromAPI.sortGroupInfo();
            }

            return objResponseFromAPI;
        }
    }
}
