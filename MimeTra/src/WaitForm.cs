/*
 * Shows a borderless, semi-transparent waiting form and runs a delegate through MethodAgencyForm
 * once the fade-in has finished. The form is sized to the icon, to the icon plus a message, or to
 * the owner form. On Load the form is sized first and centered second, because centering uses the
 * new size; then the fade-in timer starts. Each tick raises Opacity until it passes 0.7; at that
 * point the timer stops and DoMethod starts the worker thread. A second timer repaints the icon
 * while the form is shown, and the base class closes the form when the delegate returns.
 */
using System;
using System.Windows.Forms;

namespace MimeTra
{
	/// <summary>
	/// WaitForm クラスは、ロード中を意味するフォームを提供するクラスです。
	/// </summary>
	public partial class WaitForm : MethodAgencyForm
	{
		#region Classied Member

		/// <summary>
		/// Each value is used as the fade-in timer interval in milliseconds; RightNow's 0 becomes 1
		/// ms because setupDisplayOperation clamps it with Math.Max.
		/// </summary>
		public enum Fadein
		{
			RightNow = 0,
			Fast = 15,
			Middle = 60,
			Slow = 120
		}

		/// <summary>
		/// Order matters: Message and Window, which sit at or above Message, are the only values
		/// that can show the message label. None never fades in and leaves the form at opacity 0
		/// while the method runs.
		/// </summary>
		public enum Frame
		{
			None,
			Icon,
			Message,
			Window
		}

		#endregion

		#region Filed Member

		// 定数
		private const double CNST_OPACITY_STEP = 0.1f;  // フェードインステップ間隔
		private const double CNST_OPACITY = 0.7f;       // 30％の透過率
		private const int CNST_FRAME_MESSAGE_HEIGHT = 75;
		private const int CNST_FRAME_MESSAGE_MARGIN = 8;
		private const int CNST_FRAME_ICON_WIDTH = 41;
		private const int CNST_FRAME_ICON_HEIGHT = 41;
		private const int CNST_FRAME_ICON_MARGIN = 15;

		// メンバー変数
		private Fadein _fadein;
		private Frame _frame;
		private string _message;

		#endregion

		#region Standerd Constructor

		/// <summary>
		/// WaitFormクラスのインスタンス化
		/// </summary>
		public WaitForm() :
			this(WaitForm.Fadein.Fast, WaitForm.Frame.Window)
		{
		}

		/// <summary>
		/// WaitFormクラスのインスタンス化
		/// </summary>
		/// <param name="fadein">フォーム表示方法</param>
		public WaitForm(WaitForm.Fadein fadein, WaitForm.Frame frame)
		{
			InitializeComponent();

			this._fadein = fadein;
			this._frame = frame;
		}
		/// <param name="frame">フォーム外枠表示方法</param>
		public WaitForm(WaitForm.Frame frame) :
			this(WaitForm.Fadein.Fast, frame)
		{
		}

		#endregion

		#region Show Form And Do Method

		/// <summary>
		/// 処理中を表すフォームを表示する
		/// </summary>
		/// <param name="owner">フォームの親ウィンドウ</param>
		/// <param name="message">表示するメッセージ</param>
		/// <param name="func">表示中に処理を行うメソッド</param>
		/// <returns></returns>
		public DialogResult ShowWaitForm(IWin32Window owner, string message, MethodInvoker func)
		{
			this._message = message;
			this.messageLabel.Text = message;
			// For example, Frame.Icon with a non-empty message hides the label, and Frame.Window
			// with an empty message also hides it.
			this.messageLabel.Visible = Frame.Message <= this._frame
													&& !string.IsNullOrEmpty(message) ? true : false;

			// This is a non-virtual call to the base method, so it does not loop back into the
			// two-argument override below.
			return base.ShowWaitForm(owner, func);
		}

		/// <summary>
		/// 処理中を表すフォームを表示する
		/// </summary>
		/// <param name="owner">フォームの親ウィンドウ</param>
		/// <param name="func">表示中に処理を行うメソッド</param>
		/// <returns></returns>
		public override DialogResult ShowWaitForm(IWin32Window owner, MethodInvoker func)
		{
			// An empty message keeps the label hidden whatever the frame setting.
			return this.ShowWaitForm(owner, string.Empty, func);
		}

		#endregion

		#region Events

		/// <summary>
		/// FormLoadイベントを処理します。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void WaitForm_Load(object sender, EventArgs e)
		{
			// フォーム外枠の設定
			this.setupFrame(this.Owner);

			// フォーム位置の指定
			this.ToCenter();

			// フォーム表示方法の指定
			this.setupDisplayOperation();
		}

		/// <summary>
		/// FormShownイベントを処理します。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void WaitForm_Shown(object sender, EventArgs e)
		{
			this.refreshTimer.Enabled = true;
			this.refreshTimer.Start();
		}

		/// <summary>
		/// FormClosedイベントを処理します。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void WaitForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			this.formClosedProc();
		}

		/// <summary>
		/// フェードインタイマーでTickイベントを処理します。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void fadeinTimer_Tick(object sender, EventArgs e)
		{
			// The form starts at the designer's opacity of 0 and rises by about 0.1 per tick, so
			// it passes 0.7 after roughly eight ticks, about 120 ms at Fast. Frame.None skips
			// straight to the else branch on the first tick.
			if (Frame.None != this._frame
				&& this.Opacity <= CNST_OPACITY)
			{
				this.Opacity += CNST_OPACITY_STEP;
			}
			else
			{
				// フェードイン終了
				// ウィンドウ透過率の設定
				this.Opacity = (Frame.None != this._frame) ? CNST_OPACITY : 0;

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
			// Only the icon is repainted, every 30 ms, from the Shown event onward.
			this.waitIconPictureBox.Refresh();
		}

		#endregion

		#region Utility Member

		/// <summary>
		/// フレーム表示設定値に応じてフレーム外枠をセットアップします。
		/// </summary>
		/// <param name="owner"></param>
		private void setupFrame(IWin32Window owner)
		{
			switch (this._frame)
			{
				case Frame.None:
				case Frame.Icon:
					// フォームの大きさをWaitIconに合わせて設定
					this.Size = new System.Drawing.Size(CNST_FRAME_ICON_WIDTH, CNST_FRAME_ICON_HEIGHT);
					break;
				case Frame.Message:
					// Width is the measured text plus 8, but at least 41. Height stacks a 15
					// margin, the icon height, a 5 gap, the text height and a 15 margin: a
					// 24-pixel icon with 12-pixel text gives 15+24+5+12+15 = 71.
					using (System.Drawing.Graphics g = this.messageLabel.CreateGraphics())
					{
						// このページの単位をピクセルに設定
						g.PageUnit = System.Drawing.GraphicsUnit.Pixel;

						// 文字列の描画に必要なサイズを取得
						System.Drawing.SizeF sz = g.MeasureString(_message, this.messageLabel.Font);

						// 文末に少し余白を入れて、描画に必要な大きさを取得
						sz.Width += CNST_FRAME_MESSAGE_MARGIN;

						// フォーム幅計算
						int width = (CNST_FRAME_ICON_WIDTH > (int)sz.Width) ? CNST_FRAME_ICON_WIDTH : (int)sz.Width;

						// フォーム高計算
						int heigth = CNST_FRAME_ICON_MARGIN
								   + this.waitIconPictureBox.Height + 5
								   + (int)sz.Height
								   + CNST_FRAME_ICON_MARGIN;

						// フォームの大きさをWaitIconとメッセージに合わせて設定
						this.Size = new System.Drawing.Size(width, heigth);
					}
					break;
				case Frame.Window:
					// If the owner is null or not a Form, the size set in the designer is kept.
					Form parent = owner as Form;

					if (null != parent)
					{
						// 親フォームのサイズをセット
						this.Size = new System.Drawing.Size(parent.Width, parent.Height);
					}
					break;
			}

			// アイコン位置設定
			waitIconPictureBox.Location = new System.Drawing.Point((this.Size.Width - this.waitIconPictureBox.Size.Width) / 2,
																	CNST_FRAME_ICON_MARGIN);

			// メッセージ位置設定
			this.messageLabel.Location = new System.Drawing.Point(4, this.waitIconPictureBox.Top +
																   this.waitIconPictureBox.Size.Height + 5);
			this.messageLabel.Width = this.Size.Width;                                                    // メッセージ領域の大きさを設定            
		}

		/// <summary>
		/// フェードイン設定値に応じて表示方式をセットアップします。
		/// </summary>
		private void setupDisplayOperation()
		{
			// ウィンドウ表示
			if (WaitForm.Fadein.RightNow == this._fadein)
			{
				// 0.8 is already above 0.7, so the first 1 ms tick goes to the final branch, sets
				// 0.7 and starts the method at once.
				this.Opacity = CNST_OPACITY + CNST_OPACITY_STEP;
			}

			// フェードインエフェクト
			this.fadeinTimer.Interval = Math.Max(1, (int)this._fadein);
			this.fadeinTimer.Enabled = true;
			this.fadeinTimer.Start();
		}

		#endregion
	}
}
