using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MimeTra
{
	partial class ProgressForm
	{
		/// <summary> 
		/// 必要なデザイナー変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナーで生成されたコード

		/// <summary>
		/// デザイナー サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディターで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.messageLabel = new System.Windows.Forms.Label();
            this.progressBackLabel = new System.Windows.Forms.Label();
            this.progressForeLabel = new System.Windows.Forms.Label();
            this.rateLabel = new System.Windows.Forms.Label();
            this.fadeinTimer = new System.Windows.Forms.Timer(this.components);
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            this.abortLinkLabel = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            this.messageLabel.Location = new System.Drawing.Point(14, 37);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(398, 12);
            this.messageLabel.TabIndex = 0;
            this.messageLabel.Text = "Working...";
            this.messageLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // progressBackLabel
            // 
            this.progressBackLabel.BackColor = System.Drawing.Color.LightSlateGray;
            this.progressBackLabel.Location = new System.Drawing.Point(12, 59);
            this.progressBackLabel.Name = "progressBackLabel";
            this.progressBackLabel.Size = new System.Drawing.Size(400, 3);
            this.progressBackLabel.TabIndex = 1;
            // 
            // progressForeLabel
            // 
            this.progressForeLabel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.progressForeLabel.Location = new System.Drawing.Point(12, 59);
            this.progressForeLabel.Name = "progressForeLabel";
            this.progressForeLabel.Size = new System.Drawing.Size(100, 3);
            this.progressForeLabel.TabIndex = 2;
            // 
            // rateLabel
            // 
            this.rateLabel.AutoSize = true;
            this.rateLabel.Location = new System.Drawing.Point(395, 67);
            this.rateLabel.Name = "rateLabel";
            this.rateLabel.Size = new System.Drawing.Size(17, 12);
            this.rateLabel.TabIndex = 3;
            this.rateLabel.Text = "0%";
            this.rateLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // fadeinTimer
            // 
            this.fadeinTimer.Interval = 20;
            this.fadeinTimer.Tick += new System.EventHandler(this.fadeinTimer_Tick);
            // 
            // refreshTimer
            // 
            this.refreshTimer.Interval = 30;
            this.refreshTimer.Tick += new System.EventHandler(this.refreshTimer_Tick);
            // 
            // abortLinkLabel
            // 
            this.abortLinkLabel.AutoSize = true;
            this.abortLinkLabel.Location = new System.Drawing.Point(14, 67);
            this.abortLinkLabel.Name = "abortLinkLabel";
            this.abortLinkLabel.Size = new System.Drawing.Size(33, 12);
            this.abortLinkLabel.TabIndex = 4;
            this.abortLinkLabel.TabStop = true;
            this.abortLinkLabel.Text = "Abort";
            this.abortLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.abortLinkLabel_LinkClicked);
            // 
            // ProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.SteelBlue;
            this.ClientSize = new System.Drawing.Size(424, 101);
            this.Controls.Add(this.abortLinkLabel);
            this.Controls.Add(this.rateLabel);
            this.Controls.Add(this.progressForeLabel);
            this.Controls.Add(this.progressBackLabel);
            this.Controls.Add(this.messageLabel);
            this.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressForm";
            this.Opacity = 0D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "ProgressForm";
            this.Load += new System.EventHandler(this.ProgressForm_FormLoad);
            this.Shown += new System.EventHandler(this.ProgressForm_FormShown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ProgressForm_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProgressForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		private Label messageLabel;
		private Label progressBackLabel;
		private Label progressForeLabel;
		private Label rateLabel;
		private Timer fadeinTimer;
		private Timer refreshTimer;
		private LinkLabel abortLinkLabel;
    }
}
