using System;

namespace MimeTra
	{
	/// <summary>
	/// ProgressFormへ渡す進捗のお知らせ（値と処理内容）
	/// </summary>
	public class ProgressNotification
		{
		/// <summary>
		/// 進捗値（0～1）。NaNなら通知は破棄される
		/// </summary>
		public double Value { get; private set; }

		/// <summary>
		/// 処理内容。null／空なら表示中のメッセージを残す
		/// </summary>
		public string Message { get; private set; }

		/// <summary>
		/// 値のみのお知らせ
		/// </summary>
		/// <param name="value">進捗値</param>
		public ProgressNotification(double value)
			: this(value, null)
			{
			}

		/// <summary>
		/// 値と処理内容のお知らせ
		/// </summary>
		/// <param name="value">進捗値</param>
		/// <param name="message">処理内容</param>
		public ProgressNotification(double value, string message)
			{
			this.Value = value;
			this.Message = message;
			}
		}
	}
