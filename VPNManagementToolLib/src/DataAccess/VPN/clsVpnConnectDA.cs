/*
 * Sets up and keeps the site-to-site VPN session for the tool's single account, along with the
 * routes that send each site's LAN through it. Connect builds the connection record and route
 * list, ConnectVPNClient runs the vpncmd account commands, checkVPNClientConnection polls until
 * the session reports Connection Completed, and RouteDA adds each route with retries. ResumeRoute
 * reconnects if needed and re-adds routes, and ResetRoute replaces the route set. When Connect or
 * ResumeRoute throw, they disconnect and delete the account and remove the routes already added
 * before rethrowing. Retry counts and intervals come from the shared access settings.
 */
using System;
using System.Collections.Generic;
using VPNManagementToolLib.DataModel;
using VPNManagementToolLib.DataModel.Auth;
using VPNManagementToolLib.DataModel.VPN;
using VPNManagementToolLib.Util;

namespace VPNManagementToolLib.DataAccess.VPN
{
    class clsVpnConnectDA :DataAccessBase
    {
        public clsVpnConnectDA(clsVpnAccessInfo vpnAccessInfo) :
            base(vpnAccessInfo)
        {

        }

        //======================================================================
        /// <summary>
        /// Vpn接続を行う
        /// </summary>
        /// <param name="VpnServerInfo"></param>
        /// <param name="SubDomainID"></param>
        /// <param name="UserID"></param>
        /// <param name="VpnTermInfoList"></param>
        /// <param name="VpnTermStateInfoList"></param>
        /// <param name="VpnUserName"></param>
        /// <param name="VpnPassword"></param>
        /// <param name="NicName"></param>
        /// <param name="NicIFNumber"></param>
        /// <returns></returns>
        //======================================================================
        public clsVpnConnectInfo Connect(
            clsVpnServerInfo VpnServerInfo,
            string SubDomainID, string UserID,
            List<clsVpnTermInfo> VpnTermInfoList,
            List<clsVpnTermStateInfo> VpnTermStateInfoList,
            string VpnUserName, string VpnPassword,
            string NicName, int NicIFNumber,
            clsProxyInfo ProxyInfo)
        {
            // ResetRoute and ResumeRoute both take a record of this type; its RouteInfoList and
            // IsAddRoute flags drive their route handling.
            clsVpnConnectInfo vpnConnectInfo=new clsVpnConnectInfo();

            // retryCount counts retries, so each retried step gets retryCount + 1 attempts in
            // total.
            int retryCount=_vpnAccessInfo.CommandRetryCount;
            int retryIntervalMS = _vpnAccessInfo.CommandRetryIntervalMS;

            //----------------------------------------------------------------------------
            // 接続情報を生成
            //----------------------------------------------------------------------------
            vpnConnectInfo.SubDomainId = SubDomainID;
            vpnConnectInfo.UserId = UserID;
            vpnConnectInfo.AccountName = ACCOUNT_NAME;
            vpnConnectInfo.VpnServerHost = VpnServerInfo.HostName;
            vpnConnectInfo.ProxyInfo = ProxyInfo;
            vpnConnectInfo.HubName = VpnServerInfo.HubName;
            vpnConnectInfo.NicName = NicName;
            // The MAC address comes from the access settings, not from a parameter, whereas the
            // NIC name is the argument passed in.
            vpnConnectInfo.MACAddress = _vpnAccessInfo.NicMACAddress;

            //----------------------------------------------------------------------------
            // 経路情報を生成
            //----------------------------------------------------------------------------
            if (VpnTermInfoList != null)
            {
                // Routes are computed before anything connects, so the cleanup in the catch below
                // always has the list it needs. A null terminal list just means no routes.
                vpnConnectInfo.RouteInfoList.AddRange(GetRouteInfo(VpnTermInfoList, VpnTermStateInfoList, NicIFNumber));
            }

            //----------------------------------------------------------------------------
            //VPNクライアントコネクション
            //----------------------------------------------------------------------------
            try
            {
                // Any exception from the account commands, the status check or the route additions
                // goes to the catch below.
                ConnectVPNClient(VpnServerInfo, VpnUserName, VpnPassword, NicName, ProxyInfo);

                //----------------------------------------------------------------------------
                //VPNクライアントコネクションのチェック
                //----------------------------------------------------------------------------
                if (!checkVPNClientConnection())
                {
                        // This is reached when every poll finished without Connection Completed. A
                        // poll that throws on its last attempt raises its own
                        // AccountConnectException instead.
                        throw new AccountConnectException(string.Format("[{0}]Could not connect.(RetryCount={1},RetryInterval={2})", "Connect", retryCount, retryIntervalMS));
                }

                //----------------------------------------------------------------------------
                //経路情報を登録
                //----------------------------------------------------------------------------
                RouteDA rda=new RouteDA(_vpnAccessInfo);
                for (int i = 0; i < vpnConnectInfo.RouteInfoList.Count; i++)
                {
                    // With retryCount 2, a route gets three tries: failures one and two log "1/2"
                    // and "2/2" and sleep, and the third failure throws.
                    for (int j = 0; j <= retryCount; j++)
                    {
                        try
                        {
                            // The AddRoute result is recorded per route, so the cleanup deletes
                            // only the routes marked as added.
                            vpnConnectInfo.RouteInfoList[i].IsAddRoute = rda.AddRoute(vpnConnectInfo.RouteInfoList[i]);
                            break;
                        }
                        catch (Exception e)
                        {
                            if (j >= retryCount)
                            {
                                throw new AccountConnectException(string.Format("[{0}]Routing failed.(RetryCount={1},RetryInterval={2})", "Connect", retryCount, retryIntervalMS), e);
                            }
                            HandleLog4Net.WriteWarn(string.Format("{0} Retry.({1}/{2} {3}ms)", "[WARNING]clsVpnConnectDA.AddRoute", j + 1, retryCount, retryIntervalMS), e);
                            try
                            {
                                // A failed sleep is ignored, and the next attempt simply runs at
                                // once.
                                System.Threading.Thread.Sleep(retryIntervalMS);
                            }
                            catch
                            {

                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                //----------------------------------------------------------------------------
                //切断処理
                //----------------------------------------------------------------------------
                try
                {
                    // Each cleanup step has its own try, so a failure in one does not skip the
                    // next or replace the original exception.
                    AccountDisconnectDA disconnectAccountDA = new AccountDisconnectDA(_vpnAccessInfo);
                    disconnectAccountDA.DisconnectAccount();
                }
                catch
                {

                }

                try
                {
                    AccountDeleteDA deleteAccountDA = new AccountDeleteDA(_vpnAccessInfo);
                    deleteAccountDA.DeleteAccount();
                }
                catch
                {

                }
                //----------------------------------------------------------------------------
                //経路情報の削除
                //----------------------------------------------------------------------------
                RouteDA rda = new RouteDA(_vpnAccessInfo);
                for (int i = 0; i < vpnConnectInfo.RouteInfoList.Count; i++)
                {
                    try
                    {
                        // Only routes whose IsAddRoute flag was set from AddRoute's result are
                        // deleted.
                        if (vpnConnectInfo.RouteInfoList[i].IsAddRoute)
                        {
                            rda.DeleteRoute(vpnConnectInfo.RouteInfoList[i]);
                        }
                    }
                    catch
                    {

                    }
                }

                // The original exception reaches the caller after cleanup, and no connection
                // record is returned.
                throw e;
            }

            return vpnConnectInfo;
        }

        //======================================================================
        /// <summary>
        /// 経路情報の再作成を行う
        /// </summary>
        /// <param name="VpnConnectInfo">VpnConnect情報</param>
        /// <param name="VpnTermInfoList">端末情報</param>
        /// <param name="VpnTermStateInfoList">端末状態情報</param>
        /// <param name="DeleteRouteInfoList">削除する経路情報</param>
        //======================================================================
        public void ResetRoute(clsVpnConnectInfo VpnConnectInfo,
            List<clsVpnTermInfo> VpnTermInfoList,
            List<clsVpnTermStateInfo> VpnTermStateInfoList,
            List<clsVpnConnectInfo.clsRouteInfo> DeleteRouteInfoList)
        {
            RouteDA rda=new RouteDA(_vpnAccessInfo);
            // Old routes are deleted first and failures are ignored, so a route that is already
            // gone does not stop the reset.
            foreach(clsVpnConnectInfo.clsRouteInfo di in DeleteRouteInfoList)
            {
                try
                {
                    rda.DeleteRoute(di);
                }
                catch
                {

                }
            }

            // The list is emptied even when some deletes failed, so routes that could not be
            // removed are no longer tracked in the record.
            VpnConnectInfo.RouteInfoList.Clear();

            clsVpnConnectDA vcda = new clsVpnConnectDA(_vpnAccessInfo);
            // A second instance built from the same settings computes the new list. The interface
            // number comes from the access settings, not from VpnConnectInfo.
            VpnConnectInfo.RouteInfoList.AddRange(vcda.GetRouteInfo(VpnTermInfoList, VpnTermStateInfoList, _vpnAccessInfo.NicIFNumber));
            foreach (clsVpnConnectInfo.clsRouteInfo ri in VpnConnectInfo.RouteInfoList)
            {
                // Each AddRouteRetry result is stored per route, so later cleanup or ResumeRoute
                // knows which routes were added.
                ri.IsAddRoute = rda.AddRouteRetry(ri);
            }
        }

        //======================================================================
        /// <summary>
        /// 経路情報の再作成を行う
        /// </summary>
        /// <param name="VpnServerInfo"></param>
        /// <param name="VpnConnectInfo"></param>
        /// <param name="RouteInfo"></param>
        /// <param name="VpnUserName"></param>
        /// <param name="VpnPassword"></param>
        /// <param name="NicName"></param>
        /// <param name="NicIFNumber"></param>
        /// <returns></returns>
        //======================================================================
        public bool ResumeRoute(
            clsVpnServerInfo VpnServerInfo,
            clsVpnConnectInfo VpnConnectInfo, 
            List<clsVpnConnectInfo.clsRouteInfo> RouteInfo,
            string VpnUserName, string VpnPassword, 
            string NicName, int NicIFNumber,
            clsProxyInfo ProxyInfo)
        {
            //----------------------------------------------------------------------------
            //VPNクライアントコネクションのチェック
            //----------------------------------------------------------------------------
            try
            {
                // An existing completed session is reused. Only when the check fails is the
                // account set up again and checked once more, and each check itself polls with
                // retries.
                if (!checkVPNClientConnection())
                {
                    ConnectVPNClient(VpnServerInfo, VpnUserName, VpnPassword, NicName, ProxyInfo);
                    //----------------------------------------------------------------------------
                    //VPNクライアントコネクションのチェック
                    //----------------------------------------------------------------------------
                    if (!checkVPNClientConnection())
                    {
                        // A session that is still incomplete returns false without cleanup; only
                        // an exception triggers the disconnect below.
                        return false;
                    }
                }

                //----------------------------------------------------------------------------
                //経路情報
                //----------------------------------------------------------------------------
                RouteDA routeda = new RouteDA(_vpnAccessInfo);
                for (int i = 0; i < RouteInfo.Count; i++)
                {
                    // Only routes marked as added are re-added. Their flags are not updated here,
                    // and the cleanup below walks VpnConnectInfo.RouteInfoList rather than this
                    // RouteInfo list.
                    if (RouteInfo[i].IsAddRoute)
                    {
                        routeda.AddRouteRetry(RouteInfo[i]);
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                //----------------------------------------------------------------------------
                //切断処理
                //----------------------------------------------------------------------------
                try
                {
                    AccountDisconnectDA disconnectAccountDA = new AccountDisconnectDA(_vpnAccessInfo);
                    disconnectAccountDA.DisconnectAccount();
                }
                catch
                {

                }

                try
                {
                    AccountDeleteDA deleteAccountDA = new AccountDeleteDA(_vpnAccessInfo);
                    deleteAccountDA.DeleteAccount();
                }
                catch
                {

                }

                //----------------------------------------------------------------------------
                //経路情報の削除
                //----------------------------------------------------------------------------
                RouteDA rda = new RouteDA(_vpnAccessInfo);
                for (int i = 0; i < VpnConnectInfo.RouteInfoList.Count; i++)
                {
                    try
                    {
                        if (VpnConnectInfo.RouteInfoList[i].IsAddRoute)
                        {
                            rda.DeleteRoute(VpnConnectInfo.RouteInfoList[i]);
                        }
                    }
                    catch
                    {

                    }
                }
                //----------------------------------------------------------------------------
                //例外再送出
                //----------------------------------------------------------------------------
                throw e;
            }
        }

        //======================================================================
        /// <summary>
        /// 経路情報を作成する
        /// </summary>
        /// <returns></returns>
        //======================================================================
        private List<clsVpnConnectInfo.clsRouteInfo> GetRouteInfo(
            List<clsVpnTermInfo> VpnTermInfoList, 
            List<clsVpnTermStateInfo> VpnTermStateInfoList,
            int NicIFNumber)
        {
            // Builds up to two routes per terminal, one for LanAddress and one for LanAddress2.
            // Both go through the same gateway on the given interface.
            List<clsVpnConnectInfo.clsRouteInfo> retList= new List<clsVpnConnectInfo.clsRouteInfo>();

            //----------------------------------------------------------------------------
            // 拠点IDをキーとした拠点情報Map生成
            //----------------------------------------------------------------------------
            Dictionary<string, clsVpnTermStateInfo> vpnTermStateInfoMap =new Dictionary<string, clsVpnTermStateInfo>();
            if (VpnTermStateInfoList != null)
            {
                for (int i = 0; i < VpnTermStateInfoList.Count; i++)
                {
                    // When ActiveId values repeat, the first state entry is the one kept.
                    if (!vpnTermStateInfoMap.ContainsKey(VpnTermStateInfoList[i].ActiveId))
                    {
                        vpnTermStateInfoMap.Add(VpnTermStateInfoList[i].ActiveId, VpnTermStateInfoList[i]);
                    }
                }
            }

            VPNManagementToolLibrary VPNMTL = new VPNManagementToolLibrary(false);

            // The flag store is reset before the loop. Each terminal's ActiveId is then checked
            // and set, and a terminal yields routes only when ChkRouteEnableInfo returns true for
            // its id.
            VPNMTL.DelRouteEnableInfo(0); // ルーティングフラグの初期化

            // VpnTermInfoList must not be null here; Connect checks for that before calling.
            for (int i = 0; i < VpnTermInfoList.Count; i++)
            {

                clsVpnConnectInfo.clsRouteInfo ri = new clsVpnConnectInfo.clsRouteInfo();
                ri.Destination = VpnTermInfoList[i].LanAddress;
                ri.Netmask = VpnTermInfoList[i].LanSubnetMask;
                ri.NicIFNumber = NicIFNumber;
                
                string active_id;

                active_id = VpnTermInfoList[i].ActiveId;
                if (VPNMTL.ChkRouteEnableInfo(active_id, 0))
                {
                    // ルーティングフラグが'1'であれば、行いたくない経路なので除外する。

                    // ルーティングフラグを立てる。(このままだと、'1'となる。)
                    VPNMTL.SetRouteEnableInfo(active_id, 0);

                    // 通常の拠点LAN宛の処理
                    bool hit=false;
                    // 状態情報から拠点のローカルIP取得
                    if (vpnTermStateInfoMap.ContainsKey(active_id))
                    {
                        clsVpnTermStateInfo state = vpnTermStateInfoMap[active_id];
                        // The gateway is taken from a non-empty IpAddress in the state map, and
                        // otherwise from the terminal's own IpAddress. For example, state address
                        // A and terminal address B give gateway A, while a missing or empty state
                        // address gives B.
                        if (state.IpAddress != null && state.IpAddress.Length > 0)
                        {
                            ri.Gateway=state.IpAddress;
                            hit = true;
                        }
                    }

                    // 状態情報から取得できなかったら端末情報から拠点のローカルIP取得
                    if (!hit)
                    {
                        ri.Gateway = VpnTermInfoList[i].IpAddress;
                    }

                    // A route is kept only when the destination, mask and gateway are all
                    // non-empty. A terminal without a first LAN address adds no first route, but
                    // its second route may still be added.
                    if ((ri.Destination != null && ri.Destination.Length > 0)
                        && (ri.Netmask != null && ri.Netmask.Length > 0)
                        && (ri.Gateway != null && ri.Gateway.Length > 0))
                    {
                        retList.Add(ri);
                    }

                    // 拠点LAN2宛追加
                    clsVpnConnectInfo.clsRouteInfo ri2 = new clsVpnConnectInfo.clsRouteInfo();
                    ri2.Destination = VpnTermInfoList[i].LanAddress2;
                    ri2.Netmask = VpnTermInfoList[i].LanSubnetMask2;
                    ri2.NicIFNumber = NicIFNumber;
                    // The second route is dropped in the same way as the first when its LAN2
                    // address or mask is empty.
                    ri2.Gateway = ri.Gateway; // ゲートウェイはri.Gatewayを流用

                    if ((ri2.Destination != null && ri2.Destination.Length > 0)
                        && (ri2.Netmask != null && ri2.Netmask.Length > 0)
                        && (ri2.Gateway != null && ri2.Gateway.Length > 0))
                    {
                        retList.Add(ri2); 
                    }
                }
            }

            return retList;
        }

        //======================================================================
        /// <summary>
        /// VPNクライアントに接続を行う
        /// </summary>
        /// <param name="VpnServerInfo"></param>
        /// <param name="VpnUserName"></param>
        /// <param name="VpnPassword"></param>
        /// <param name="NicName"></param>
        //======================================================================
        private void ConnectVPNClient(
            clsVpnServerInfo VpnServerInfo,
            string VpnUserName,
            string VpnPassword,
            string NicName,
            clsProxyInfo ProxyInfo)
        {
            //----------------------------------------------------------------------------
            //アカウント作成
            //----------------------------------------------------------------------------
            AccountCreateDA acda = new AccountCreateDA(_vpnAccessInfo);
            // The server is given as "host:port"; for example, HostName "h" and PortNo 443 give
            // "h:443". The account is created first because every later command refers to it by
            // ACCOUNT_NAME.
            acda.CreateAccount(VpnServerInfo.HostName + ":" + VpnServerInfo.PortNo, VpnServerInfo.HubName, VpnUserName, NicName);

            //----------------------------------------------------------------------------
            // アカウント設定
            //----------------------------------------------------------------------------
            AccountPasswordSetDA apda = new AccountPasswordSetDA(_vpnAccessInfo);
            apda.SetPassword(VpnPassword);

            //----------------------------------------------------------------------------
            // プロキシ設定
            //----------------------------------------------------------------------------
            AccountProxyHttpDA apsda = new AccountProxyHttpDA(_vpnAccessInfo);
            // A null ProxyInfo skips this step without error.
            apsda.SetHttpProxy(ProxyInfo);

            //----------------------------------------------------------------------------
            // サーバー証明書検証有効
            //----------------------------------------------------------------------------
            AccountServerCertEnableDA ascda = new AccountServerCertEnableDA(_vpnAccessInfo);
            // Verification is switched on before ConnectAccount, so the first connection attempt
            // already checks the server certificate.
            ascda.EnableServerCert();

            //----------------------------------------------------------------------------
            // 回線接続
            //----------------------------------------------------------------------------
            AccountConnectDA acoda = new AccountConnectDA(_vpnAccessInfo);
            // This starts the connection. Both callers confirm completion separately through
            // checkVPNClientConnection.
            acoda.ConnectAccount();
        }

        //======================================================================
        /// <summary>
        /// VPN接続状況のチェック
        /// </summary>
        /// <returns></returns>
        //======================================================================
        private bool checkVPNClientConnection()
        {
            bool isSuccess = true;

            // These are the same retry settings Connect uses, so the exception thrown below
            // reports the same count and interval.
            int retryCount = _vpnAccessInfo.CommandRetryCount;
            int retryIntervalMS = _vpnAccessInfo.CommandRetryIntervalMS;

            HandleLog4Net.WriteInfo("[START]clsVpnConnectDA.checkVPNClientConn");
            AccountStatusGetDA asda = new AccountStatusGetDA(_vpnAccessInfo);
            // Polls up to retryCount + 1 times. A poll that reports an incomplete session sleeps
            // and retries, and on the last attempt the method returns false. A poll that throws,
            // such as AccountStatusGetException for an unexpected exit code, is retried the same
            // way, but on the last attempt it becomes an AccountConnectException. With retryCount
            // 0, there is exactly one poll and no sleep.
            for (int i = 0; i <= retryCount; i++)
            {
                try
                {
                    if (!asda.IsConnectCompleted())
                    {
                        if (i >= retryCount)
                        {
                            isSuccess = false;
                            break;
                        }
                        HandleLog4Net.WriteWarn(string.Format("{0} Retry.({1}/{2} {3}ms)", "[WARNING]clsVpnConnectDA.checkVPNClientConn", i + 1, retryCount, retryIntervalMS));
                        try
                        {
                            System.Threading.Thread.Sleep(retryIntervalMS);
                        }
                        catch
                        {

                        }
                        continue;
                    }
                    // Connection Completed ends the loop with isSuccess still true.
                    break;
                }
                catch (Exception e)
                {
                    if (i >= retryCount)
                    {
                        throw new AccountConnectException(string.Format("[{0}]Could not connect.(RetryCount={1},RetryInterval={2})", "Connect", retryCount, retryIntervalMS), e);
                    }
                    HandleLog4Net.WriteWarn(string.Format("{0} Retry.({1}/{2} {3}ms)", "[WARNING]clsVpnConnectDA.checkVPNClientConn", i + 1, retryCount, retryIntervalMS), e);
                    try
                    {
                        System.Threading.Thread.Sleep(retryIntervalMS);
                    }
                    catch
                    {

                    }
                    continue;
                }
            }
            HandleLog4Net.WriteInfo("[END]clsVpnConnectDA.checkVPNClientConn result:" + (isSuccess ? "OK" : "NG"));
            return isSuccess;
        }
    }
}
