/*
 * Polls the VPN connection state on a one-shot System.Threading.Timer. Each tick calls
 * LibraryContext.Library.CheckConnectVPN and raises Connect or DisConnected depending on the
 * result, or Failed with any exception, and then re-arms the timer unless it was stopped or
 * released. The handlers are stored through the properties and attached to the protected events in
 * Start, which also hooks the power-mode handler onto SystemEvents.PowerModeChanged; Release
 * detaches all of them. The sync lock guards timer and stopped, so Stop, Release and the tick's
 * re-arm do not interleave. The expected order is: set the handlers, Start, then optionally Stop
 * and Start again to pause and resume, and finally Release.
 */
using Microsoft.Win32;
using System;
using System.Threading;
using VPNManagementTool.Context;

namespace VPNManagementTool.Threads
{
    /// <summary>
    /// VPN 接続チェック処理クラス
    /// </summary>
    public class CheckConnectVPN
    {
        // 接続チェック間隔
        private int time;

        // 接続チェック間隔判定用タイマー
        private System.Threading.Timer timer;

        // タイマー操作の排他用オブジェクト
        private readonly object sync = new object();

        // 停止中フラグ
        private bool stopped;

        // VPN 接続時イベントハンドラ
        private ConnectHandler _connectHandler;


        /// <summary>
        /// VPN 接続時イベントハンドラ
        /// </summary>
        public ConnectHandler connectHandler
        {
            set
            {
                _connectHandler = value;
            }
            get
            {
                return _connectHandler;
            }
        }

        // VPN 切断時イベントハンドラ
        private DisConnectedHandler _disConnectedHandler;

        /// <summary>
        /// VPN 切断時イベントハンドラ
        /// </summary>
        public DisConnectedHandler disConnectedHandler
        {
            set
            {
                _disConnectedHandler = value;
            }
            get
            {
                return _disConnectedHandler;
            }
        }

        // 失敗時イベントハンドラ
        private FailedHandler _failedHandler;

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

        // 省電力モード変更イベントハンドラ
        private PowerModeChangedEventHandler _powerModeChangeEventHandler;

        /// <summary>
        /// 省電力モード変更イベントハンドラ
        /// </summary>
        public PowerModeChangedEventHandler powerModeChangedEventHandler
        {
            set
            {
                _powerModeChangeEventHandler = value;
            }
            get
            {
                return _powerModeChangeEventHandler;
            }
        }

        /// <summary>
        /// 接続チェック間隔を引数に取るコンストラクタ
        /// </summary>
        /// <param name="time">接続チェック間隔</param>
        public CheckConnectVPN(int time)
        {
            // Milliseconds, used both as the delay before the first check and as the delay before
            // each later one. For example, 5000 means the first check runs 5 s after Start and
            // each next check runs 5 s after the previous one finishes.
            this.time = time;
        }

        /// <summary>
        /// 接続チェック処理開始処理
        /// </summary>
        public void Start()
        {
            // Handlers are wired to the events only here, so they must be assigned before Start;
            // assigning one afterwards has no effect until Start runs again after Release.
            lock (sync)
            {
                stopped = false;
                // A timer that still exists here means Stop ran without Release, so the timer is
                // only re-armed. Returning early skips the subscriptions below, so the handlers
                // are not added to the events a second time.
                if (timer != null)
                {
                    // 停止後の再開
                    timer.Change(time, Timeout.Infinite);
                    return;
                }
            }
            if (_powerModeChangeEventHandler != null)
            {
                SystemEvents.PowerModeChanged += _powerModeChangeEventHandler;
            }
            if (_connectHandler != null)
            {
                Connect += _connectHandler;
            }
            if (_disConnectedHandler != null)
            {
                DisConnected += _disConnectedHandler;
            }
            if (_failedHandler != null)
            {
                Failed += _failedHandler;
            }

            // 接続チェック用タイマー初期処理
            lock (sync)
            {
                // A period of Timeout.Infinite makes the timer fire once. start re-arms it in its
                // finally block, so the next check is scheduled only after the current one ends
                // and checks never overlap.
                timer = new System.Threading.Timer(start, null, time, Timeout.Infinite);
            }
        }

        /// <summary>
        /// 接続チェック処理を停止する
        /// </summary>
        public void Stop()
        {
            // Stop must follow Start, because before Start or after Release the timer field is
            // null.
            lock (sync)
            {
                // Setting stopped under the same lock that start takes before re-arming makes sure
                // a check already running does not restart the timer after Stop returns.
                stopped = true;
                // This suspends the timer without disposing it, so the next Start can resume it
                // through the early-return path.
                timer.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }

        /// <summary>
        /// 接続チェック処理終了処理
        /// </summary>
        public void Release()
        {
            // 各イベントを削除する
            if (_powerModeChangeEventHandler != null)
            {
                SystemEvents.PowerModeChanged -= _powerModeChangeEventHandler;
            }
            if (_connectHandler != null)
            {
                Connect -= _connectHandler;
            }
            if (_disConnectedHandler != null)
            {
                DisConnected -= _disConnectedHandler;
            }
            if (_failedHandler != null)
            {
                Failed -= _failedHandler;
            }
            // Besides the stored handlers, this also drops any other subscribers to the protected
            // events.
            Connect = null;
            DisConnected = null;
            Failed = null;

            lock (sync)
            {
                if (timer != null)
                {
                    timer.Dispose();
                    // Clearing the field under the lock makes a check already in progress skip its
                    // re-arm. It also lets a later Start build a new timer and subscribe the
                    // handlers again.
                    timer = null;
                }
            }
        }

        /// <summary>
        /// VPN 接続時イベント
        /// </summary>
        protected event ConnectHandler Connect;

        /// <summary>
        /// VPN 切断時イベント
        /// </summary>
        protected event DisConnectedHandler DisConnected;

        /// <summary>
        /// 失敗時イベント
        /// </summary>
        protected event FailedHandler Failed;

        /// <summary>
        /// VPN 接続時イベント用デリゲート
        /// </summary>
        public delegate void ConnectHandler();

        /// <summary>
        /// VPN 切断時イベント用デリゲート
        /// </summary>
        public delegate void DisConnectedHandler();

        /// <summary>
        /// 失敗時ハンドラー
        /// </summary>
        /// <param name="ex">エラー情報</param>
        public delegate void FailedHandler(Exception ex);

        /// <summary>
        /// 接続チェック処理開始処理
        /// </summary>
        /// <param name="state"></param>
        private void start(object state)
        {
            // This runs on a thread-pool thread, so every handler is invoked there. An exception
            // from CheckConnectVPN, or from a Connect or DisConnected handler, is routed to
            // Failed.
            try
            {
                // VPN 接続チェック実行
                if (LibraryContext.Library.CheckConnectVPN())
                {
                    // VPN 接続時イベント有
                    if (Connect != null)
                    {
                        // VPN 接続時イベント
                        Connect();
                    }
                }
                else
                {
                    // VPN 切断時イベント有
                    if (DisConnected != null)
                    {
                        // VPN 切断イベント
                        DisConnected();
                    }
                }
            }
            catch (Exception ex)
            {
                // 失敗時イベント有
                if (Failed != null)
                {
                    // 失敗時イベント実行
                    Failed(ex);
                }
            }
            finally
            {
                // The timer is re-armed after success and after failure alike, but only while it
                // has not been released (timer set to null) or stopped.
                lock (sync)
                {
                    // タイマーが設定済みか
                    if (timer != null && !stopped)
                    {
                        // 接続チェック実行間隔再設定
                        timer.Change(time, Timeout.Infinite);
                    }
                }
            }
        }
    }
}
