/*
 * Assembles a clsDomainTreeInfo for one domain by running the domain, subdomain, VPN term and user
 * queries in that order. Each step's response code is checked: OK carries on; a code in
 * WARN_RESPONSE_CODE_LIST is logged and that step's data is skipped; anything else, including a
 * missing response, throws that step's exception type. A warned or empty domain lookup returns at
 * once with only the domain name set. Warned subdomain, VPN term or user steps leave the matching
 * list empty and let the rest run. VPN terms are grouped under their subdomains by matching
 * subdomain ids.
 */
using System;
using System.Linq;

using VPNManagementToolLib.DataModel.Auth;
using VPNManagementToolLib.Util;

namespace VPNManagementToolLib.DataAccess.Auth
{
    class clsDomainTreeDA : DataAccessBase
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="authServerAccessInfo"></param>
        public clsDomainTreeDA(clsAuthServerAccessInfo authServerAccessInfo)
            : base(authServerAccessInfo)
        {
        }

        /// <summary>
        /// gets domain tree details
        /// </summary>
        /// <param name="DomainName">domain name</param>
        /// <param name="IsIncludeOperationalUser">whether operational users are included in the user list</param>
        /// <returns>instance of clsDomainTreeInfo</returns>
        public clsDomainTreeInfo BulkRequest(string DomainName, bool IsIncludeOperationalUser = false)
        {
            // Result starts with just the requested domain name, and that is all the caller gets
            // back if the domain lookup is warned or finds no records.
            clsDomainTreeInfo Result = new clsDomainTreeInfo();
            Result.DomainInfo.DomainName = DomainName;
            try
            {
                #region Define

                // The flags start true and are cleared by a non-OK response. IsDoGetDomain is the
                // only one that ends the method early.
                bool IsDoGetDomain = true;
                bool IsDoGetSubDomain = true;
                bool IsDoGetVPNTerm = true;
                bool IsDoGetUser = true;

                #endregion

                #region Business Logic

                // ドメイン情報
                GetDomainDA GetDomainDA = new GetDomainDA(_authServerAccessInfo);
                GetDomainResponse GetDomainResponse = GetDomainDA.Request(DomainName);

                // A null Response counts as an error, not a warning, so it throws.
                if ((GetDomainResponse.Response == null) || (GetDomainResponse.Response.ResponseCode != clsResponse.RESPONSE_CODE_OK))
                {
                    IsDoGetDomain = false;
                    if ((GetDomainResponse.Response != null) && (clsResponse.WARN_RESPONSE_CODE_LIST.Contains(GetDomainResponse.Response.ResponseCode)))
                    {
                        HandleLog4Net.WriteWarn(string.Format("[WARNING]GetDomain Response code is Warning.({0})", GetDomainResponse.Response.ResponseCode));
                    }
                    else
                    {
                        throw new GetDomainException(string.Format("Response code is Error.({0})", (GetDomainResponse.Response == null) ? "null" : GetDomainResponse.Response.ResponseCode));
                    }
                }

                // Only the first domain record is kept. A warned response, or a null or empty
                // list, returns Result before any subdomain or user query is sent.
                if (IsDoGetDomain && GetDomainResponse.DomainInfoList != null && GetDomainResponse.DomainInfoList.Count > 0)
                {
                    Result.DomainInfo = GetDomainResponse.DomainInfoList[0];
                }
                else
                {
                    return Result;
                }

                // サブドメイン一覧　拠点接続情報
                GetSubDomainDA GetSubDomainDA = new GetSubDomainDA(_authServerAccessInfo);
                // A null id list asks for every subdomain, and the three-argument overload adds
                // all contents.
                GetSubDomainResponse GetSubDomainResponse = GetSubDomainDA.Request(DomainName,
                                                                                   GetSubDomainRequest.enumQueryType.AllSubDomain,
                                                                                   null);

                if ((GetSubDomainResponse.Response == null) || (GetSubDomainResponse.Response.ResponseCode != clsResponse.RESPONSE_CODE_OK))
                {
                    IsDoGetSubDomain = false;
                    if ((GetSubDomainResponse.Response != null) && (clsResponse.WARN_RESPONSE_CODE_LIST.Contains(GetSubDomainResponse.Response.ResponseCode)))
                    {
                        HandleLog4Net.WriteWarn(string.Format("[WARNING]GetSubDomain Response code is Warning.({0})", GetSubDomainResponse.Response.ResponseCode));
                    }
                    else
                    {
                        throw new GetSubDomainException(string.Format("Response code is Error.({0})", (GetSubDomainResponse.Response == null) ? "null" : GetSubDomainResponse.Response.ResponseCode));
                    }
                }


                // A warned subdomain lookup skips the VPN term query completely. It still goes on
                // to the user list, leaving SubDomainIncludeVpnTermInfoList empty.
                if (IsDoGetSubDomain)
                {
                    GetVPNTermDA GetVPNTermDA = new GetVPNTermDA(_authServerAccessInfo);
                    // A null subdomain id and a null active-id list with AllVpnTerm fetch every
                    // VPN term in the domain in one call; the terms are split by subdomain below.
                    GetVPNTermResponse GetVPNTermResponse = GetVPNTermDA.Request(DomainName,
                                                                GetVPNTermRequest.enumQueryType.AllVpnTerm
                                                                , null
                                                                , null);

                    if ((GetVPNTermResponse.Response == null) || (GetVPNTermResponse.Response.ResponseCode != clsResponse.RESPONSE_CODE_OK))
                    {
                        IsDoGetVPNTerm = false;
                        if ((GetVPNTermResponse.Response != null) && (clsResponse.WARN_RESPONSE_CODE_LIST.Contains(GetVPNTermResponse.Response.ResponseCode)))
                        {
                            HandleLog4Net.WriteWarn(string.Format("[WARNING]GetVPNTerm Response code is Warning.({0})", GetVPNTermResponse.Response.ResponseCode));

                            // RESPONSE_CODE_NO_VPNTERM is treated as success, so the subdomains
                            // are still listed, each with an empty VPN term list. This check sits
                            // inside the warning branch, so it only works while that code is in
                            // WARN_RESPONSE_CODE_LIST.
                            if (GetVPNTermResponse.Response.ResponseCode == clsResponse.RESPONSE_CODE_NO_VPNTERM)
                            {
                                IsDoGetVPNTerm = true;
                            }
                        }
                        else
                        {
                            throw new GetVPNTermException(string.Format("Response code is Error.({0})", (GetVPNTermResponse.Response == null) ? "null" : GetVPNTermResponse.Response.ResponseCode));
                        }
                    }
                    if ((IsDoGetVPNTerm) && (GetSubDomainResponse.SubDomainInfoList != null) && (GetSubDomainResponse.SubDomainInfoList.Count > 0))
                    {
                        // For each subdomain, every VPN term is scanned. With subdomains A and B
                        // and terms t1 (A), t2 (no subdomain) and t3 (A), A gets t1 then t3, B
                        // gets an empty list, and t2 is attached nowhere.
                        for (int i = 0; i < GetSubDomainResponse.SubDomainInfoList.Count; i++)
                        {
                            clsSubDomainIncludeVpnTermInfo SubDomainIncludeVpnTermInfo = new clsSubDomainIncludeVpnTermInfo();
                            SubDomainIncludeVpnTermInfo.SubDomainInfo = GetSubDomainResponse.SubDomainInfoList[i];

                            if (GetVPNTermResponse.VpnTermInfoList != null && GetVPNTermResponse.VpnTermInfoList.Count > 0)
                            {
                                for (int j = 0; j < GetVPNTermResponse.VpnTermInfoList.Count; j++)
                                {
                                    // Terms without subdomain info are skipped rather than
                                    // compared.
                                    if (GetVPNTermResponse.VpnTermInfoList[j].SubDomainInfo == null)
                                    {
                                        continue;
                                    }

                                    // SubDomainId values are strings compared by value, so a term
                                    // is added to every subdomain whose id matches exactly, case
                                    // included.
                                    if (SubDomainIncludeVpnTermInfo.SubDomainInfo.SubDomainId == GetVPNTermResponse.VpnTermInfoList[j].SubDomainInfo.SubDomainId)
                                    {
                                        SubDomainIncludeVpnTermInfo.VpnTermInfoList.Add(GetVPNTermResponse.VpnTermInfoList[j]);
                                    }
                                }
                            }
                            Result.SubDomainIncludeVpnTermInfoList.Add(SubDomainIncludeVpnTermInfo);
                        }
                    }
                }

                // ユーザ情報一覧
                GetUserDA GetUserDA = new GetUserDA(_authServerAccessInfo);
                // IsIncludeOperationalUser is passed through unchanged; callers that leave it out
                // get false.
                GetUserResponse GetUserResponse = GetUserDA.Request(DomainName,
                                                                    GetUserRequest.enumQueryType.AllUser
                                                                    , null
                                                                    , IsIncludeOperationalUser);

                if ((GetUserResponse.Response == null) || (GetUserResponse.Response.ResponseCode != clsResponse.RESPONSE_CODE_OK))
                {
                    IsDoGetUser = false;
                    if ((GetUserResponse.Response != null) && (clsResponse.WARN_RESPONSE_CODE_LIST.Contains(GetUserResponse.Response.ResponseCode)))
                    {
                        HandleLog4Net.WriteWarn(string.Format("[WARNING]GetUser Response code is Warning.({0})", GetUserResponse.Response.ResponseCode));
                    }
                    else
                    {
                        throw new GetUserException(string.Format("Response code is Error.({0})", (GetUserResponse.Response == null) ? "null" : GetUserResponse.Response.ResponseCode));
                    }
                }

                // Users are copied into Result.UserInfoList in the order the server sent them. A
                // warned response or a null list leaves the list empty.
                if ((IsDoGetUser) && (GetUserResponse.UserInfoList != null))
                {
                    for (int i = 0; i < GetUserResponse.UserInfoList.Count; i++)
                    {
                        Result.UserInfoList.Add(GetUserResponse.UserInfoList[i]);
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Any exception from the steps, including the response-code exceptions thrown
                // above and a failed automatic re-login, reaches the caller, and no partly filled
                // Result is returned.
                throw ex;
            }
            return Result;
        }
    }
}
