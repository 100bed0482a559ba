/*
 * Periodically fetches VPN terminal state and user state for one domain on a one-shot timer. Each
 * tick calls GetVPNTermState with VpnStateOnly and ClsGroupCommon.getUserStateNodeDic, then raises
 * Complited with both results; on an exception it logs the error and raises Failed. After either
 * outcome the tick re-arms the timer while running is true. Start stores the domain and terminal
 * list that each tick reads, subscribes the handlers and creates the timer; Stop pauses polling,
 * and Release unsubscribes the handlers and disposes the timer. The static GetStateLock and
 * ReleaseStateLock expose one Monitor lock shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using VPNManagementTool.Context;
using VPNManagementTool.Properties;
using VPNManagementToolLib.DataModel.Auth;
using VPNManagementToolLib.Util;

namespace VPNManagementTool.Threads
{
    /// <summary>
    /// VPN状態更新処理クラス
    /// </summary>
    public class VpnTermStateUpdate
    {
        /// <summary>
        /// 操作中判定用オブジェクト
        /// </summary>
        static private object vpnStateLockObject = new object();

        // 状態取得間隔
        private int time;

        // 状態取得間隔判定用タイマー
        private System.Threading.Timer timer;

        // タイマー操作用ロック（timer と running を保護）
        private readonly object timerLock = new object();

        // ポーリング継続中か
        private bool running;

        // ドメイン名
        string domainName;

        // サブドメインに紐づくVPN端末情報リスト
        List<clsSubDomainIncludeVpnTermInfo> subDomainIncludeVpnTermInfoList;

        /// <summary>
        /// Holds the latest fetched state. Each tick overwrites it and passes the same reference to
        /// Complited.
        /// </summary>
        private Dictionary<string, clsVpnTermStateInfo> vpnTermStateInfo;

        private ComplitedHandler _complitedHandler;

        private FailedHandler _failedHandler;

        /// <summary>
        /// 成功時イベントハンドラ
        /// </summary>
        public ComplitedHandler complitedHandler
        {
            set
            {
                _complitedHandler = value;
            }
            get
            {
                return _complitedHandler;
            }
        }

        /// <summary>
        /// 失敗時イベントハンドラ
        /// </summary>
        public FailedHandler failedHandler
        {
            set
            {
                _failedHandler = value;
            }
            get
            {
                return _failedHandler;
            }
        }

        /// <summary>
        /// 成功時イベント
        /// </summary>
        protected event ComplitedHandler Complited;

        /// <summary>
        /// 失敗時イベント
        /// </summary>
        protected event FailedHandler Failed;

        /// <summary>
        /// 成功時イベント用デリゲート
        /// </summary>
        /// <param name="vpnTermStateInfo">VPN状態情報</param>
        /// <param name="userStateDic">接続ユーザー状態情報</param>
        public delegate void ComplitedHandler(Dictionary<string, clsVpnTermStateInfo> vpnTermStateInfo, Dictionary<string, string> userStateDic);

        /// <summary>
        /// 失敗時ハンドラー
        /// </summary>
        public delegate void FailedHandler();


        /// <summary>
        /// 状態取得間隔を引数に取るコンストラクタ
        /// </summary>
        /// <param name="time">状態取得間隔</param>
        public VpnTermStateUpdate(int time)
        {
            this.time = time;
        }

        /// <summary>
        /// VPN状態更新開始処理
        /// </summary>
        /// <param name="DomainName">ドメイン名</param>
        /// <param name="SubDomainIncludeVpnTermInfoList">サブドメインに紐づくVPN端末情報リスト</param>
        public void Start(string DomainName, List<clsSubDomainIncludeVpnTermInfo> SubDomainIncludeVpnTermInfoList)
        {
            // These values are read by start on the timer thread on every tick, so they must be
            // set before the timer is created below.
            domainName = DomainName;
            subDomainIncludeVpnTermInfoList = SubDomainIncludeVpnTermInfoList;
            // Handlers are attached only here, so they must be assigned before Start; Release
            // detaches them again.
            if (_complitedHandler != null)
            {
                Complited += _complitedHandler;
            }
            if (_failedHandler != null)
            {
                Failed += _failedHandler;
            }

            // 接続チェック用タイマー初期処理
            lock (timerLock)
            {
                running = true;
                // A one-shot timer (period Infinite) that start re-arms after each poll finishes,
                // so polls never run concurrently.
                timer = new System.Threading.Timer(start, null, time, Timeout.Infinite);
            }
        }

        /// <summary>
        /// VPN状態更新停止処理
        /// </summary>
        public void Stop()
        {
            lock (timerLock)
            {
                running = false;
                // Stop must follow Start, because the timer is null before Start and after
                // Release. Clearing running inside the lock stops a tick already in progress from
                // re-arming.
                timer.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }

        /// <summary>
        /// VPN進捗状態更新停止処理
        /// </summary>
        public void Release()
        {
            if (_complitedHandler != null)
            {
                Complited -= _complitedHandler;
            }
            if (_failedHandler != null)
            {
                Failed -= _failedHandler;
            }
            Complited = null;
            Failed = null;

            lock (timerLock)
            {
                // With running false and timer null, a tick that finishes after Release skips its
                // re-arm.
                running = false;
                if (timer != null)
                {
                    timer.Dispose();
                    timer = null;
                }
            }
        }

        /// <summary>
        /// 更新ロック取得処理
        /// </summary>
        static public void GetStateLock()
        {
            // Monitor.Enter is re-entrant and tied to the calling thread. Each call must be paired
            // with ReleaseStateLock on the same thread, otherwise Monitor.Exit throws
            // SynchronizationLockException.
            Monitor.Enter(vpnStateLockObject);
        }

        /// <summary>
        /// 更新ロック解除処理
        /// </summary>
        static public void ReleaseStateLock()
        {
            Monitor.Exit(vpnStateLockObject);
        }

        /// <summary>
        /// VPN状態更新開始処理
        /// </summary>
        /// <param name="state"></param>
        private void start(object state)
        {

            // An exception from either fetch, or from the Complited handler itself, reaches the
            // catch block, which logs it and raises Failed.
            try
            {
                // VPN端末状態（アプリ表示用）を取得する
                vpnTermStateInfo = LibraryContext.Library.GetVPNTermState(domainName, subDomainIncludeVpnTermInfoList, GetVPNTermStateRequest.enumQueryType.VpnStateOnly);

                // ユーザー状態情報を取得する
                var userStateDic = ClsGroupCommon.getUserStateNodeDic(domainName);

                // 成功時イベント有
                var complited = Complited;
                // The event is read into a local first, so a Release that sets Complited to null
                // between the check and the call cannot cause a null invocation.
                if (complited != null)
                {
                    complited(vpnTermStateInfo, userStateDic);
                }
            }
            catch (Exception ex)
            {
                // ログ出力
                HandleLog4Net.WriteError(ErrorResource.Message_GetVPNTermStateException, ex);

                // 失敗時イベント有
                var failed = Failed;
                if (failed != null)
                {
                    failed();
                }
            }
            finally
            {
                // The re-arm runs after both success and failure, but only while running is true
                // and the timer has not been disposed.
                lock (timerLock)
                {
                    // タイマーが設定済みか
                    if (running && timer != null)
                    {
                        // ポーリング間隔を再設定
                        timer.Change(time, Timeout.Infinite);
                    }
                }
            }

        }
    }
}
