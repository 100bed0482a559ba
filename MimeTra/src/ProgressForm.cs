using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MimeTra
{
	/// <summary>
	/// ProcessForm クラスは、プログレスバーフォームを提供するクラスです。
	/// </summary>
	public partial class ProgressForm : MethodAgencyForm
	{
		#region Classied Member

		/// <summary>
		/// Values are the fade-in timer interval in milliseconds. RightNow is raised to 1 ms
		/// because a timer interval must be at least 1.
		/// </summary>
		public enum Fadein
		{
			RightNow = 0,
			Fast = 15,
			Middle = 60,
			Slow = 120
		}

		#endregion

		#region Filed Member

		protected Fadein _fadein;

		// 定数
		private const double CNST_OPACITY_STEP = 0.1f;   // フェードインステップ間隔
		/// <summary>
		/// Fade-in target. Each tick adds the step while opacity is at or below this value, and the
		/// first tick above it settles the opacity back here.
		/// </summary>
		private const double CNST_OPACITY = 0.9f;        // 10％の透過率
		/// <summary>
		/// Notifications carry a fraction from 0 to 1. It is clamped to this range, multiplied by
		/// the factor and rounded up, so 0.123 shows as 13% and 1.5 shows as 100%.
		/// </summary>
		private const double CNST_PROGRESS_MAX = 1;
		private const double CNST_PROGRESS_MIN = 0;
		private const double CNST_PROGRESS_FACTOR = 100;
		private const string CNST_RATE_FORMAT = "{0}%";

		// メンバー変数
		private string _message;
		/// <summary>
		/// Filled by the worker thread through ChangeProgress and drained on the UI thread by the
		/// timers. Every access locks the queue itself.
		/// </summary>
		private Queue<ProgressNotification> _queue;
		/// <summary>
		/// Set on the UI thread by the abort link and read by the worker through the ChangeProgress
		/// return value or the Abort property.
		/// </summary>
		private bool _abort;

		#endregion

		#region Standerd Constructor

		/// <summary>
		/// ProgessForm クラスのインスタンス化
		/// </summary>
		public ProgressForm() :
			this(ProgressForm.Fadein.Fast)
		{
		}

		/// <summary>
		/// ProgessForm クラスのインスタンス化
		/// </summary>
		/// <param name="fadein">フォーム表示方法</param>
		public ProgressForm(ProgressForm.Fadein fadein)
		{
			InitializeComponent();

			this._queue = new Queue<ProgressNotification>();
			this._fadein = fadein;
			this._abort = false;
		}

		#endregion

		/// <summary>
		/// 処理中断判定値を取得します。
		/// </summary>
		public bool Abort
		{
			// The flag is never reset, so one click stays visible to the caller after the dialog
			// returns.
			get { return this._abort; }
		}

		#region Show Form And Do Method

		/// <summary>
		/// メソッドの実行を待っている間に処理中であることを報告するフォームを表示します。
		/// </summary>
		/// <param name="owner">フォームの親ウィンドウ</param>
		/// <param name="message">表示するメッセージ</param>
		/// <param name="func">実行するメソッド</param>
		/// <returns></returns>
		public DialogResult ShowWaitForm(IWin32Window owner, string message, MethodInvoker func)
		{
			return this.ShowWaitForm(owner, message, null, func);
		}

		/// <summary>
		/// メソッドの実行を待っている間に処理中であることを報告するフォームを表示します。
		/// </summary>
		/// <param name="owner">フォームの親ウィンドウ</param>
		/// <param name="message">表示するメッセージ</param>
		/// <param name="func">実行するメソッド</param>
		/// <returns></returns>
		public DialogResult ShowWaitForm(IWin32Window owner, string message, string abort, MethodInvoker func)
		{
			// A null abort text hides the link. An empty text keeps the designer text, and any
			// other text replaces it.
			this._message = message;
			this.messageLabel.Text = message;

			// 中止リンクテキストの有無による表示/非表示
			if (null != abort)
			{
				if (!string.IsNullOrEmpty(abort))
				{
					this.abortLinkLabel.Text = abort;
				}
			}
			else
			{
				this.abortLinkLabel.Visible = false;
			}

			return base.ShowWaitForm(owner, func);
		}

		#endregion

		/// <summary>
		/// プログレスバーの進捗を表示するために通知通知を送ります。
		/// </summary>
		/// <param name="value"></param>
		/// <param name="message"></param>
		public bool ChangeProgress(double value, string message)
		{
			// The worker calls this, and it never touches controls. The refresh timer applies
			// queued values on the UI thread. The return value lets the worker stop once the link
			// is clicked.
			lock (this._queue)
			{
				this._queue.Enqueue(new ProgressNotification(value, message));
			}
			return this._abort;
		}

		/// <summary>
		/// プログレスバーの進捗を表示するために通知通知を送ります。
		/// </summary>
		/// <param name="value"></param>
		public bool ChangeProgress(double value)
		{
			lock (this._queue)
			{
				this._queue.Enqueue(new ProgressNotification(value));
			}
			return this._abort;
		}

		#region Events

		/// <summary>
		/// FormLoadイベントを処理します。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ProgressForm_FormLoad(object sender, EventArgs e)
		{
			// フォーム位置の指定
			this.ToCenter();

			// フォーム表示方法の指定
			this.setupDisplayOperation();

			// デフォルトのプログレスバー
			this.stepProgress(0);
		}

		/// <summary>
		/// FormShownイベントを処理します。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ProgressForm_FormShown(object sender, EventArgs e)
		{
			// Draining starts only after the form is shown. Until then notifications just
			// accumulate.
			this.refreshTimer.Enabled = true;
			this.refreshTimer.Start();
		}

		/// <summary>
		/// FormClosedイベントを処理します。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ProgressForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// イベントの解除
			this.ThreadStart -= new EventHandler(this.waitForm_ThreadStart);
			this.ThreadFinished -= new EventHandler(this.waitForm_ThreadFinished);

			// 実行メソッド情報の初期化
			this._func = null;
		}

		/// <summary>
		/// FormCloseイベントを処理します。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ProgressForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// プログレスキューがある場合にプログレスの最終値を反映させる
			lock (this._queue)
			{
				// Notifications queued after the last timer tick are applied here, so the final
				// value is drawn before the form goes away.
				while (0 < this._queue.Count)
				{
					this.updateProgress(this._queue.Dequeue());
				}
			}
		}

		/// <summary>
		/// フェードインタイマーでTickイベントを処理します。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void fadeinTimer_Tick(object sender, EventArgs e)
		{
			// With the designer opacity of 0, this takes about ten ticks. The caller's method
			// starts only when the fade ends.
			if (this.Opacity <= CNST_OPACITY)
			{
				this.Opacity += CNST_OPACITY_STEP;
			}
			else
			{
				// フェードイン終了
				// ウィンドウ透過率の設定
				this.Opacity = CNST_OPACITY;

				// フェードインタイマーの無効化
				this.fadeinTimer.Stop();

				// メソッドの実行
				this.DoMethod();
			}

			// 再描画
			this.Refresh();
		}

		/// <summary>
		/// 描画タイマーでTickイベントを処理します。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void refreshTimer_Tick(object sender, EventArgs e)
		{
			// プログレスキューがある場合にプログレスを反映させる
			lock (this._queue)
			{
				while (0 < this._queue.Count)
				{
					this.updateProgress(this._queue.Dequeue());
				}
			}
		}

		#endregion

		#region Utility Member

		/// <summary>
		/// フェードイン設定値に応じて表示方式をセットアップします。
		/// </summary>
		private void setupDisplayOperation()
		{
			// ウィンドウ表示
			if (ProgressForm.Fadein.RightNow == this._fadein)
			{
				// Starting above the target makes the first timer tick end the fade and start the
				// method at once.
				this.Opacity = CNST_OPACITY + CNST_OPACITY_STEP;
			}

			// フェードインエフェクト
			this.fadeinTimer.Interval = Math.Max(1, (int)this._fadein);
			this.fadeinTimer.Enabled = true;
			this.fadeinTimer.Start();
		}

		/// <summary>
		/// プログレスバーを最新のお知らせ通知に更新します。
		/// </summary>
		/// <param name="notification"></param>
		private void updateProgress(ProgressNotification notification)
		{
			// 値の有不可
			if (double.IsNaN(notification.Value))
			{
				// A NaN value is dropped whole, including its message.
				return;
			}

			// 進捗を計算
			int value = (int)Math.Ceiling(Math.Max(Math.Min(notification.Value, CNST_PROGRESS_MAX), CNST_PROGRESS_MIN)
											* CNST_PROGRESS_FACTOR);

			// プログレスバー更新
			this.stepProgress(value);

			// 進捗表示
			this.rateLabel.Text = string.Format(CNST_RATE_FORMAT, value);

			// 処理内容
			if (!string.IsNullOrEmpty(notification.Message))
			{
				// An empty message keeps the text already shown.
				this.messageLabel.Text = notification.Message;
				this.messageLabel.Refresh();
			}

			this.rateLabel.Refresh();
		}

		/// <summary>
		/// プログレスバーを引数の数値に応じて更新します。
		/// </summary>
		/// <param name="value"></param>
		private void stepProgress(int value)
		{
			// The width is divided by 100 first in integer arithmetic. With a 400 px back bar, 37%
			// gives 4 * 37 = 148 px.
			this.progressForeLabel.Size = new Size(this.progressBackLabel.Size.Width / (int)CNST_PROGRESS_FACTOR * value,
												   this.progressBackLabel.Size.Height);
			this.progressForeLabel.Refresh();
		}

		#endregion

		/// <summary>
		/// 中止リンクがクリックされた時に発生します。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void abortLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// 中止ステータスへ変更
			this._abort = true;
		}
	}
}
