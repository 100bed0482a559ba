/*
 * Tears down the shared VPN session in one call, taking its retry count and sleep interval from
 * the access info. The status poll, the account delete and each route delete all run in that order
 * on the calling thread, and any step that runs out of attempts throws. A step that fails stops
 * every later step. Failures are reported as AccountConnectException, with the last underlying
 * error as the inner exception.
 */
using System;
using VPNManagementToolLib.DataModel;
using VPNManagementToolLib.DataModel.VPN;
using VPNManagementToolLib.Util;

namespace VPNManagementToolLib.DataAccess.VPN
{
    /// <summary>
    /// Disconnects, waits until the status no longer shows a connection, deletes the account, then
    /// removes the routes this tool added.
    /// </summary>
    class clsVpnDisconnectDA :DataAccessBase
    {
        public clsVpnDisconnectDA(clsVpnAccessInfo vpnAccessInfo) :
            base(vpnAccessInfo)
        {

        }

        //======================================================================
        /// <summary>
        /// VPN接続を切断する
        /// </summary>
        /// <param name="vpnConnectInfo"></param>
        //======================================================================
        public void Disconnect(
            clsVpnConnectInfo vpnConnectInfo)
        {
            // A retry count of N allows N+1 status checks and N+1 delete attempts per route. For
            // example, 2 and 500 ms gives at most 3 checks with 2 sleeps of 500 ms between them.
            int retryCount = _vpnAccessInfo.CommandRetryCount;
            int retryIntervalMS = _vpnAccessInfo.CommandRetryIntervalMS;

            //----------------------------------------------------------------------------
            //切断処理
            //----------------------------------------------------------------------------
            AccountDisconnectDA disconnectAccountDA = new AccountDisconnectDA(_vpnAccessInfo);
            // Errors from the disconnect command are not caught here, so a failed disconnect ends
            // the method before polling, account deletion or route cleanup.
            disconnectAccountDA.DisconnectAccount();

            AccountStatusGetDA asda = new AccountStatusGetDA(_vpnAccessInfo);
            for (int i = 0; i <= retryCount; i++)
            {
                try
                {
                    // IsConnect is true for any exit code 0, so this waits until the account is
                    // gone or has no server (codes 36 and 37).
                    if (asda.IsConnect())
                    {
                        // This throw sits inside the try, so the catch below receives it and wraps
                        // it in a second AccountConnectException with the same message.
                        if (i >= retryCount)
                        {
                            throw new AccountConnectException(string.Format("[{0}]Could not disconnect.(RetryCount={1},RetryInterval={2})", "Disconnect", retryCount, retryIntervalMS));
                        }
                        HandleLog4Net.WriteWarn(string.Format("{0} Retry.({1}/{2} {3}ms)", "[WARNING]clsVpnDisconnectDA.AccountStatusGet", i + 1, retryCount, retryIntervalMS));
                        try
                        {
                            System.Threading.Thread.Sleep(retryIntervalMS);
                        }
                        catch
                        {

                        }
                        // A still-connected result on an earlier attempt sleeps and then checks
                        // again.
                        continue;
                    }
                    // The first not-connected result ends the wait and moves on to account
                    // deletion.
                    break;
                }
                catch (Exception e)
                {
                    // An exception from IsConnect, such as an unexpected exit code, is retried
                    // like a still-connected result, and only the last attempt's error escapes.
                    if (i >= retryCount)
                    {
                        throw new AccountConnectException(string.Format("[{0}]Could not disconnect.(RetryCount={1},RetryInterval={2})", "Disconnect", retryCount, retryIntervalMS), e);
                    }
                    HandleLog4Net.WriteWarn(string.Format("{0} Retry.({1}/{2} {3}ms)", "[WARNING]clsVpnDisconnectDA.AccountStatusGet", i + 1, retryCount, retryIntervalMS), e);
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


            // The account is deleted only after the disconnect is confirmed; if the wait times out
            // it throws, so neither the account nor the routes are removed.
            AccountDeleteDA deleteAccountDA = new AccountDeleteDA(_vpnAccessInfo);
            // A failed delete is not caught, so it prevents the route cleanup below.
            deleteAccountDA.DeleteAccount();

            //----------------------------------------------------------------------------
            //経路情報の削除
            //----------------------------------------------------------------------------
            if (vpnConnectInfo != null)
            {
                RouteDA rda = new RouteDA(_vpnAccessInfo);
                // A null vpnConnectInfo skips route cleanup; routes with IsAddRoute false are
                // never deleted.
                for (int i = 0; i < vpnConnectInfo.RouteInfoList.Count; i++)
                {
                    // Each route gets its own full set of attempts; one route's failures do not
                    // use up another's.
                    for (int j = 0; j <= retryCount; j++)
                    {
                        try
                        {
                            // When IsAddRoute is false, no exception can occur, so the loop breaks
                            // on the first pass.
                            if (vpnConnectInfo.RouteInfoList[i].IsAddRoute)
                            {
                                rda.DeleteRoute(vpnConnectInfo.RouteInfoList[i]);
                            }
                        }
                        catch(Exception e)
                        {
                            if (j >= retryCount)
                            {
                                // A route that still fails on its last attempt throws here, and
                                // the routes after it in the list are left in place.
                                throw new AccountConnectException(string.Format("[{0}]Routing failed.(RetryCount={1},RetryInterval={2})", "DisConnect", retryCount, retryIntervalMS), e);
                            }
                            HandleLog4Net.WriteWarn(string.Format("{0} Retry.({1}/{2} {3}ms)", "[WARNING]clsVpnDisconnectDA.DeleteRoute", j + 1, retryCount, retryIntervalMS), e);
                            try
                            {
                                System.Threading.Thread.Sleep(retryIntervalMS);
                            }
                            catch
                            {

                            }
                            continue;
                        }
                        break;
                    }
                }
            }
        }
    }
}
