/*
 * Fetches VPN term records for a domain from the authentication server's vpnterm_get entry,
 * optionally narrowed to one subdomain id and a list of active ids. InternalRequest builds and
 * sends one XML request using the session id currently stored in the access info, and wraps any
 * failure in GetVPNTermException with the raw request and reply text. Request calls it and, on a
 * session-id error, logs in again through LoginDA, restoring the saved session and credential
 * values if that fails, then sends the request once more.
 */
using System;
using System.Collections.Generic;

using VPNManagementToolLib.DataModel.Auth;
using VPNManagementToolLib.Util;

namespace VPNManagementToolLib.DataAccess.Auth
{
    class GetVPNTermDA : DataAccessBase
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="authServerAccessInfo"></param>
        public GetVPNTermDA(clsAuthServerAccessInfo authServerAccessInfo)
            : base(authServerAccessInfo)
        {
        }

        /// <summary>
        /// 共通部分
        /// </summary>
        /// <param name="DomainName"></param>
        /// <param name="QueryType"></param>
        /// <param name="SubDomainId"></param>
        /// <param name="ActiveIdList"></param>
        /// <returns></returns>
        private GetVPNTermResponse InternalRequest(string DomainName,
                                                   GetVPNTermRequest.enumQueryType QueryType,
                                                   string SubDomainId,
                                                   List<string> ActiveIdList)
        {
            GetVPNTermResponse GetVPNTermResponse = null;
            string RequestString = null;
            string ResponseString = null;
            try
            {
                #region Define Request
                GetVPNTermRequest GetVPNTermRequest = new GetVPNTermRequest();
                GetVPNTermRequest.SessionInfo.SessionId = this._authServerAccessInfo.SessionId;
                GetVPNTermRequest.DomainInfo.DomainName = DomainName;
                // The query type is sent as the text of its underlying integer, so a member with
                // value 1 goes out as "1".
                GetVPNTermRequest.QueryType = ((int)QueryType).ToString() ?? string.Empty;
                // SubDomainId is copied as given. BulkRequest passes null here, along with a null
                // active-id list, when it wants every VPN term in the domain.
                GetVPNTermRequest.SubDomainInfo.SubDomainId = SubDomainId;


                // Each active id becomes its own clsVpnTermInfo that carries only that id, kept in
                // list order. A null or empty list adds no entries.
                if (ActiveIdList != null)
                {
                    for (int i = 0; i < ActiveIdList.Count; i++)
                    {
                        clsVpnTermInfo VpnTermInfo = new clsVpnTermInfo();
                        VpnTermInfo.ActiveId = ActiveIdList[i];
                        GetVPNTermRequest.VpnTermInfoList.Add(VpnTermInfo);
                    }
                }
                #endregion
                #region Communicate
                // The request is posted to the endpoint formed from the server host and the label
                // of URL_API_ENTRY.vpnterm_get. The reply is parsed without looking at its
                // response code.
                RequestString = XmlSerialize(GetVPNTermRequest, typeof(GetVPNTermRequest));
                ResponseString = this._authServerAccessInfo.WebClientInstance.UploadXmlString(
                    string.Format(URL_FORMAT, this._authServerAccessInfo.ServerHost, LabeledEnumAttribute.GetLabel(URL_API_ENTRY.vpnterm_get)),
                    RequestString);
                GetVPNTermResponse = (GetVPNTermResponse)XmlDeserialize(ResponseString, typeof(GetVPNTermResponse));
                #endregion
            }
            catch (Exception ex)
            {
                // A null RequestString or ResponseString shows as an empty section in this
                // message, which tells whether the failure came before or after the upload.
                throw new GetVPNTermException(
                    string.Format("Request:\r\n{0}\r\nResponse:\r\n{1}", RequestString, ResponseString), ex);
            }
            return GetVPNTermResponse;
        }

        /// <summary>
        /// VPN拠点接続情報取得（リクエストの送信を行う）
        /// </summary>
        /// <param name="DomainName"></param>
        /// <param name="QueryType"></param>
        /// <param name="SubDomainId"></param>
        /// <param name="ActiveIdList"></param>
        /// <returns></returns>
        public GetVPNTermResponse Request(string DomainName,
                                          GetVPNTermRequest.enumQueryType QueryType,
                                          string SubDomainId,
                                          List<string> ActiveIdList)
        {
            GetVPNTermResponse GetVPNTermResponse = null;

            GetVPNTermResponse = InternalRequest(DomainName, QueryType, SubDomainId, ActiveIdList);

            // Only the session-id error starts recovery. Other codes, including warnings such as
            // RESPONSE_CODE_NO_VPNTERM that BulkRequest inspects, are returned untouched.
            if(GetVPNTermResponse.Response.ResponseCode == clsResponse.RESPONSE_CODE_SESSION_ID_NG)
            {//Session time out
                // These values are saved because the out arguments below write straight into the
                // shared fields, and the catch puts them back.
                var savedSessionId = _authServerAccessInfo.SessionId;
                var savedLoginUserId = _authServerAccessInfo.LoginUserId;
                var savedLoginUserPassword = _authServerAccessInfo.LoginUserPassword;
                var savedLoginDomainName = _authServerAccessInfo.LoginDomainName;
                try
                {
                    LoginDA LoginDA = new LoginDA(_authServerAccessInfo);
                    UserLoginResponse UserLoginResponse = LoginDA.Request(_authServerAccessInfo.LoginUserId,
                                                       _authServerAccessInfo.LoginUserPassword,
                                                       _authServerAccessInfo.LoginDomainName,
                                                       out _authServerAccessInfo.SessionId,
                                                       out _authServerAccessInfo.LoginUserId,
                                                       out _authServerAccessInfo.LoginUserPassword,
                                                       out _authServerAccessInfo.LoginDomainName);
                    
                    // A null or non-OK login result is thrown and then caught just below, so it
                    // reaches the caller wrapped inside the outer re-login exception.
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
                    // Once the values are restored, the access info holds the same session and
                    // credentials it had before the attempt.
                    throw new clsSessionTimeoutReLoginException("Failed to automatic re-login.", ex);
                }
                //re-execute
                GetVPNTermResponse = InternalRequest(DomainName, QueryType, SubDomainId, ActiveIdList);
            }
            // This is the first reply, or else the reply to the single retry, whatever code that
            // retry returned.
            return GetVPNTermResponse;
        }
    }
}
