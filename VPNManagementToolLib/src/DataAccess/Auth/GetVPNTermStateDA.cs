/*
 * Fetches the state of VPN terms, identified by active id, from the authentication server's
 * vpnterm_get_state entry. InternalRequest turns a domain name, query type and active-id list into
 * one XML request using the current session id, then parses the reply. Request adds a single
 * re-login and retry when the server reports an invalid session. GetVpnTermStateList is the
 * shortcut over these: it pulls the active ids out of existing VPN term records, asks for all
 * items through Request and returns only the list of state records.
 */
using System;
using System.Collections.Generic;

using VPNManagementToolLib.DataModel.Auth;
using VPNManagementToolLib.Util;

namespace VPNManagementToolLib.DataAccess.Auth
{
    class GetVPNTermStateDA : DataAccessBase
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="authServerAccessInfo"></param>
        public GetVPNTermStateDA(clsAuthServerAccessInfo authServerAccessInfo)
            : base(authServerAccessInfo)
        {
        }

        /// <summary>
        /// 共通部分
        /// </summary>
        /// <param name="DomainName"></param>
        /// <param name="QueryType"></param>
        /// <param name="ActiveIdList"></param>
        /// <returns></returns>
        private GetVPNTermStateResponse InternalRequest(string DomainName,
                                                        GetVPNTermStateRequest.enumQueryType QueryType,
                                                        List<string> ActiveIdList)
        {
            GetVPNTermStateResponse GetVPNTermStateResponse = null;
            string RequestString = null;
            string ResponseString = null;
            try
            {
                #region Define Request
                GetVPNTermStateRequest GetVPNTermStateRequest = new GetVPNTermStateRequest();
                GetVPNTermStateRequest.SessionInfo.SessionId = this._authServerAccessInfo.SessionId;
                GetVPNTermStateRequest.DomainInfo.DomainName = DomainName;
                // The enum's underlying integer is sent as text, so a member with value 3 becomes
                // "3".
                GetVPNTermStateRequest.QueryType = ((int)QueryType).ToString() ?? string.Empty;

                // Each active id becomes one clsVpnTermInfo in the request, in the order given. A
                // null list sends no entries at all.
                if (ActiveIdList != null)
                {
                    for (int i = 0; i < ActiveIdList.Count; i++)
                    {
                        clsVpnTermInfo VpnTermInfo = new clsVpnTermInfo();
                        VpnTermInfo.ActiveId = ActiveIdList[i];
                        GetVPNTermStateRequest.VpnTermInfoList.Add(VpnTermInfo);
                    }
                }
                #endregion
                #region Communicate
                // The reply is read as GetVPNTermStateResponse; checking its response code is left
                // to Request and its callers.
                RequestString = XmlSerialize(GetVPNTermStateRequest, typeof(GetVPNTermStateRequest));
                ResponseString = this._authServerAccessInfo.WebClientInstance.UploadXmlString(
                    string.Format(URL_FORMAT, this._authServerAccessInfo.ServerHost, LabeledEnumAttribute.GetLabel(URL_API_ENTRY.vpnterm_get_state)),
                    RequestString);
                GetVPNTermStateResponse = (GetVPNTermStateResponse)XmlDeserialize(ResponseString, typeof(GetVPNTermStateResponse));
                #endregion
            }
            catch (Exception ex)
            {
                // The message embeds the raw request and response text, and the original exception
                // is kept as the inner exception.
                throw new GetVPNTermStateException(
                    string.Format("Request:\r\n{0}\r\nResponse:\r\n{1}", RequestString, ResponseString), ex);
            }
            return GetVPNTermStateResponse;
        }

        /// <summary>
        /// VPN拠点状態情報取得（リクエストの送信を行う）
        /// </summary>
        /// <param name="DomainName"></param>
        /// <param name="QueryType"></param>
        /// <param name="ActiveIdList"></param>
        /// <returns></returns>
        public GetVPNTermStateResponse Request(string DomainName,
                                               GetVPNTermStateRequest.enumQueryType QueryType,
                                               List<string> ActiveIdList)
        {
            GetVPNTermStateResponse GetVPNTermStateResponse = null;

            // The first attempt uses whatever session id the access info holds right now.
            GetVPNTermStateResponse = InternalRequest(DomainName, QueryType, ActiveIdList);

            // Only the session-id error code starts a re-login; every other code passes straight
            // through.
            if(GetVPNTermStateResponse.Response.ResponseCode == clsResponse.RESPONSE_CODE_SESSION_ID_NG)
            {//Session time out
                // The current session and credentials are saved so they can be restored if the
                // re-login throws or returns a non-OK code.
                var savedSessionId = _authServerAccessInfo.SessionId;
                var savedLoginUserId = _authServerAccessInfo.LoginUserId;
                var savedLoginUserPassword = _authServerAccessInfo.LoginUserPassword;
                var savedLoginDomainName = _authServerAccessInfo.LoginDomainName;
                try
                {
                    LoginDA LoginDA = new LoginDA(_authServerAccessInfo);
                    // The stored user id, password and domain are sent, and the out arguments
                    // overwrite those same fields, including the new session id.
                    UserLoginResponse UserLoginResponse = LoginDA.Request(_authServerAccessInfo.LoginUserId,
                                                       _authServerAccessInfo.LoginUserPassword,
                                                       _authServerAccessInfo.LoginDomainName,
                                                       out _authServerAccessInfo.SessionId,
                                                       out _authServerAccessInfo.LoginUserId,
                                                       out _authServerAccessInfo.LoginUserPassword,
                                                       out _authServerAccessInfo.LoginDomainName);
                    
                    // A null or non-OK result is thrown here, so it also goes through the restore
                    // in the catch below.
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
                    // The caller receives this exception, with the cause kept as its inner
                    // exception, and the request is not sent again.
                    throw new clsSessionTimeoutReLoginException("Failed to automatic re-login.", ex);
                }
                //re-execute
                GetVPNTermStateResponse = InternalRequest(DomainName, QueryType, ActiveIdList);
            }
            // The request is retried at most once, so a second session error comes back as a
            // normal response.
            return GetVPNTermStateResponse;
        }

        /// <summary>
        /// VPN拠点接続情報のリストを返却する
        /// </summary>
        /// <param name="DomainName"></param>
        /// <param name="VpnTermInfoList"></param>
        /// <returns></returns>
        public List<clsVpnTermStateInfo> GetVpnTermStateList(string DomainName,
                                                             List<clsVpnTermInfo> VpnTermInfoList)
        {   
            // The active ids are copied in list order, and null ids are copied as they are. A null
            // or empty VpnTermInfoList leaves this list empty, and the request then carries no VPN
            // term entries.
            List<string> ActiveIdList = new List<string>();

            if (VpnTermInfoList != null)
            {
                for (int i = 0; i < VpnTermInfoList.Count; i++)
                {
                    ActiveIdList.Add(VpnTermInfoList[i].ActiveId);
                }
            }

            // AllItem is passed as the query type. The response code is not checked here, so the
            // caller gets whatever state list the reply holds, even after a warning or error code.
            GetVPNTermStateResponse GetVPNTermStateResponse = Request(DomainName,
                                                                      GetVPNTermStateRequest.enumQueryType.AllItem,
                                                                      ActiveIdList);

            if (GetVPNTermStateResponse == null)
                return null;

            // Only the state records are handed back; the response code and the rest of the reply
            // are dropped.
            return GetVPNTermStateResponse.VpnTermInfoList;
        }
    }
}
