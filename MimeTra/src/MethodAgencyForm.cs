/*
 * Shows a modal form while a delegate runs on a background thread, and closes the form when the
 * delegate returns. ShowWaitForm subscribes the two internal events, stores the delegate and
 * blocks in ShowDialog. A derived form calls DoMethod once it is ready, which raises ThreadStart
 * and starts RunThread on a new thread. RunThread runs the delegate and then raises
 * ThreadFinished, whose handler sends Close back to the UI thread. The FormClosed handler then
 * unsubscribes both events and clears the delegate, so each ShowWaitForm call is paired with one
 * close.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace MimeTra
{
	/// <summary>
	/// フォームにメソッドの代理実行させるクラスを定義します。
	/// </summary>
	public class MethodAgencyForm : Form
	{
		#region Filed Member
        
		protected MethodInvoker _func;             // フォーム表示中に実行するメソッド

		#endregion

		#region Event Member

		/// <summary>
		/// Subscribed in ShowWaitForm and raised by DoMethod; ThreadFinished is raised from the
		/// worker thread, not the UI thread.
		/// </summary>
		protected event EventHandler ThreadStart;  // フォーム表示完了後のイベント
		protected event EventHandler ThreadFinished;

		#endregion

		#region Standerd Constructor & Register Handler

		/// <summary>
		/// MethodAgencyFormクラスのインスタンス化
		/// </summary>
		public MethodAgencyForm()
		{
			// FormClosedイベントのデリゲートを登録
			this.FormClosed += new FormClosedEventHandler(this.MethodAgencyForm_FormClosed);
		}

		private void MethodAgencyForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			this.formClosedProc();
		}

		#endregion

		protected override CreateParams CreateParams
		{
			get
			{
				// The bitwise OR keeps every class style the base class already set and only adds
				// this flag.
				CreateParams cp = base.CreateParams;

				// ウィンドウの閉じるボタンをDisableにする処理です。
				cp.ClassStyle = cp.ClassStyle | 0x200;

				return cp;
			}
		}
        
		#region Show Form And Do Method

		/// <summary>
		/// 処理中を表すフォームを表示する
		/// </summary>
		/// <param name="owner">フォームの親ウィンドウ</param>
		/// <param name="func">表示中に処理を行うメソッド</param>
		/// <returns></returns>
		public virtual DialogResult ShowWaitForm(IWin32Window owner, MethodInvoker func)
		{
			// イベントの登録
			this.ThreadStart += new EventHandler(this.waitForm_ThreadStart);
			this.ThreadFinished += new EventHandler(this.waitForm_ThreadFinished);

			// 実行メソッド情報の設定
			this._func = func;

			// ダイアログ表示
			return this.ShowDialog(owner);
		}

		/// <summary>
		/// フォームが閉じられる時の処理です。        
		/// </summary>
		protected void formClosedProc()
		{
			// イベントの解除
			this.ThreadStart -= new EventHandler(this.waitForm_ThreadStart);
			this.ThreadFinished -= new EventHandler(this.waitForm_ThreadFinished);

			// 実行メソッド情報の初期化
			this._func = null;
		}

		/// <summary>
		/// 実行メソッドを非同期で開始します。
		/// </summary>
		protected void DoMethod()
		{
			if (null != this.ThreadStart)
			{
				this.ThreadStart(this, EventArgs.Empty);
			}
		}

		#endregion

		/// <summary>
		/// ThreadStartイベントを処理します。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void waitForm_ThreadStart(object sender, EventArgs e)
		{
			Thread thread = new Thread(new ThreadStart(this.RunThread));
			// A background thread does not keep the process alive if the application exits while
			// the delegate is still running.
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>
		/// ThreadFinishedイベントを処理します。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void waitForm_ThreadFinished(object sender, EventArgs e)
		{
			// This runs on the worker thread, so Close is marshalled to the UI thread; Invoke
			// blocks the worker until the close has run.
			this.Invoke((MethodInvoker)this.Close);
		}

		#region Utility Member

        /// <summary>
		/// 親フォームの状態に応じて、フォーム表示位置の設定を行います。
		/// </summary>
		protected void ToCenter()
		{
			// A minimized owner is centered on the screen instead; with no owner, CenterToParent
			// is used.
			if (null != this.Owner
				&& FormWindowState.Minimized == this.Owner.WindowState)
			{
				this.CenterToScreen();
			}
			else
			{
				this.CenterToParent();
			}
		}

		/// <summary>
		/// 実行メソッありの場合に実行し後始末を行います。
		/// </summary>
		protected void RunThread()
		{
			// A null delegate still reaches ThreadFinished below, so the form closes anyway.
			if (null != this._func)
			{
				this._func();
			}

			if (null != this.ThreadFinished)
			{
				this.ThreadFinished(this, EventArgs.Empty);
			}
		}

		#endregion
	}
}
