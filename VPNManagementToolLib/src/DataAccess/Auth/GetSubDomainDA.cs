/*
 * Fetches subdomain records for a domain from the authentication server by posting an XML request
 * and parsing the XML reply. Both public Request overloads go through InternalRequest, which
 * builds the request from the session id currently held in the access info, sends it to the
 * subdomain_get entry and wraps any failure together with the raw request and response text. When
 * the reply reports an invalid session, Request logs in again through LoginDA, which writes the
 * new session and credentials back into the access info, and then sends the same request one more
 * time.
 */
using System;
using System.Collections.Generic;

using VPNManagementToolLib.DataModel.Auth;
using VPNManagementToolLib.Util;

namespace VPNManagementToolLib.DataAccess.Auth
{
    class GetSubDomainDA : DataAccessBase
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="authServerAccessInfo"></param>
        public GetSubDomainDA(clsAuthServerAccessInfo authServerAccessInfo)
            : base(authServerAccessInfo)
        {
        }

        /// <summary>
        /// This function returns lists of GetSubDomainResponse
        /// </summary>
        /// <param name="DomainName"></param>
        /// <param name="QueryType"></param>
        /// <param name="ResponseContentsType"></param>
        /// <param name="SubDomainIdList"></param>
        /// <returns></returns>
        private GetSubDomainResponse InternalRequest(string DomainName,
                                              GetSubDomainRequest.enumQueryType QueryType,
                                              GetSubDomainRequest.enumResponseContentsType ResponseContentsType,
                                              List<string> SubDomainIdList)
        {
            GetSubDomainResponse GetSubDomainResponse = null;
            // Both strings are declared outside the try so the catch can report how far the
            // exchange got. string.Format renders a null argument as an empty string, so a failure
            // during serialization leaves both sections of the message empty.
            string RequestString = null;
            string ResponseString = null;
            try
            {
                #region Define Request
                GetSubDomainRequest GetSubDomainRequest = new GetSubDomainRequest();
                // The session id is read on each call, which is how the retry in Request picks up
                // the id written by the re-login.
                GetSubDomainRequest.SessionInfo.SessionId = this._authServerAccessInfo.SessionId;
                GetSubDomainRequest.DomainInfo.DomainName = DomainName;
                // Enum values are sent as the text of their underlying integer, so a member whose
                // value is 2 goes out as "2".
                GetSubDomainRequest.QueryType = ((int)QueryType).ToString();
                GetSubDomainRequest.ResponseContentsType = ((int)ResponseContentsType).ToString();

                // A null list adds no subdomain entries, and BulkRequest relies on this to ask for
                // every subdomain. Otherwise each id becomes one clsSubDomainInfo that carries
                // only that id, kept in list order.
                if (SubDomainIdList != null)
                {
                    for (int i = 0; i < SubDomainIdList.Count; i++)
                    {
                        clsSubDomainInfo SubDomainInfo = new clsSubDomainInfo();
                        SubDomainInfo.SubDomainId = SubDomainIdList[i];
                        GetSubDomainRequest.SubDomainInfoList.Add(SubDomainInfo);
                    }
                }
                #endregion
                #region Communicate
                // The endpoint is built from URL_FORMAT with the server host and the label
                // attached to URL_API_ENTRY.subdomain_get. The serialized XML is then posted there
                // through the web client held in the access info.
                RequestString = XmlSerialize(GetSubDomainRequest, typeof(GetSubDomainRequest));
                ResponseString = this._authServerAccessInfo.WebClientInstance.UploadXmlString(
                    string.Format(URL_FORMAT, this._authServerAccessInfo.ServerHost, LabeledEnumAttribute.GetLabel(URL_API_ENTRY.subdomain_get)),
                    RequestString);
                // The response code inside the parsed reply is not checked here; Request and its
                // callers decide what it means.
                GetSubDomainResponse = (GetSubDomainResponse)XmlDeserialize(ResponseString, typeof(GetSubDomainResponse));
                #endregion
            }
            catch (Exception ex)
            {
                // Any failure while building, sending or parsing is rethrown as
                // GetSubDomainException. Its message holds the raw request and response text, and
                // the original exception is kept as the inner exception.
                throw new GetSubDomainException(
                    string.Format("Request:\r\n{0}\r\nResponse:\r\n{1}", RequestString, ResponseString), ex);
            }
            return GetSubDomainResponse;
        }

        /// <summary>
        /// Send request for a rest API.
        /// </summary>
        /// <param name="DomainName"></param>
        /// <param name="QueryType"></param>
        /// <param name="ResponseContentsType"></param>
        /// <param name="SubDomainIdList"></param>
        /// <returns></returns>
        public GetSubDomainResponse Request(string DomainName,
                                    GetSubDomainRequest.enumQueryType QueryType,
                                    GetSubDomainRequest.enumResponseContentsType ResponseContentsType,
                                    List<string> SubDomainIdList)
        {
            GetSubDomainResponse GetSubDomainResponse = null;

            GetSubDomainResponse = InternalRequest(DomainName, QueryType, ResponseContentsType, SubDomainIdList);

            // Only RESPONSE_CODE_SESSION_ID_NG starts recovery. Every other code, including errors
            // and warnings, is returned to the caller unchanged.
            if (GetSubDomainResponse.Response.ResponseCode == clsResponse.RESPONSE_CODE_SESSION_ID_NG)
            {//Session time out
                // The four values are saved first because LoginDA.Request writes its out arguments
                // straight into these fields of the access info, so a failure partway through
                // could leave them changed.
                var savedSessionId = _authServerAccessInfo.SessionId;
                var savedLoginUserId = _authServerAccessInfo.LoginUserId;
                var savedLoginUserPassword = _authServerAccessInfo.LoginUserPassword;
                var savedLoginDomainName = _authServerAccessInfo.LoginDomainName;
                try
                {
                    LoginDA LoginDA = new LoginDA(_authServerAccessInfo);
                    // Passing these members as out arguments only compiles because SessionId,
                    // LoginUserId, LoginUserPassword and LoginDomainName are fields; turning any
                    // of them into a property would break this call.
                    UserLoginResponse UserLoginResponse = LoginDA.Request(_authServerAccessInfo.LoginUserId,
                                                       _authServerAccessInfo.LoginUserPassword,
                                                       _authServerAccessInfo.LoginDomainName,
                                                       out _authServerAccessInfo.SessionId,
                                                       out _authServerAccessInfo.LoginUserId,
                                                       out _authServerAccessInfo.LoginUserPassword,
                                                       out _authServerAccessInfo.LoginDomainName);

                    // A missing or non-OK login result is thrown here and caught by the catch
                    // below. There it is wrapped in a second clsSessionTimeoutReLoginException,
                    // whose inner exception carries the response code.
                    if ((UserLoginResponse.Response == null) || (UserLoginResponse.Response.ResponseCode != clsResponse.RESPONSE_CODE_OK))
                    {
                       
                        throw new clsSessionTimeoutReLoginException(string.Format("Failed to automatic re-login.({0})", (UserLoginResponse.Response == null) ? "null" : UserLoginResponse.Response.ResponseCode));
                    }
                }
                catch (Exception ex)
                {
                    // The stored session and credential values are kept as they were before the attempt.
                    _authServerAccessInfo.SessionId = savedSessionId;
                    _authServerAccessInfo.LoginUserId = savedLoginUserId;
                    _authServerAccessInfo.LoginUserPassword = savedLoginUserPassword;
                    _authServerAccessInfo.LoginDomainName = savedLoginDomainName;
                    // After a failed re-login the original request is not repeated, and the caller
                    // gets this exception instead of the session-error response.
                    throw new clsSessionTimeoutReLoginException("Failed to automatic re-login.", ex);
                }
                //re-execute
                GetSubDomainResponse = InternalRequest(DomainName, QueryType, ResponseContentsType, SubDomainIdList);
            }
            // The retry happens at most once. Its result is returned whatever its response code,
            // so a second session error reaches the caller as an ordinary response.
            return GetSubDomainResponse;
        }

        /// <summary>
        /// Send request for a rest API.
        /// </summary>
        /// <param name="DomainName"></param>
        /// <param name="QueryType"></param>
        /// <param name="SubDomainIdList"></param>
        /// <returns></returns>
        public GetSubDomainResponse Request(string DomainName,
                                            GetSubDomainRequest.enumQueryType QueryType,
                                            List<string> SubDomainIdList)
        {
            // Fills in AllContents as the response contents type. BulkRequest uses this overload
            // with a null id list to fetch every subdomain.
            return Request(DomainName,
                           QueryType,
                           GetSubDomainRequest.enumResponseContentsType.AllContents, //response of all reference items item
                           SubDomainIdList);
        }
    }
}
