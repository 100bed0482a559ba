/*
 * Wraps a borderless TextBox in a user control and draws a two-pixel frame around it. The inner
 * line is white and the outer line grey, and the outer line turns blue while the box is enabled
 * and either focused or under the mouse. Focus and hover events update two flags and call Refresh,
 * and OnPaint reads those flags.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace VPNManagementTool.UserControls
{
    public class uctlBorderTextBox : BaseUserControl
    {
        /// <summary>
        /// Set and cleared by the TextBox Enter and Leave events.
        /// </summary>
        bool focus;
        bool mouseEnter;

        public uctlBorderTextBox()
        {
            InitializeComponent();

            this.txtBox.MouseEnter += new EventHandler(txtBox_MouseEnter);
            this.txtBox.MouseLeave += new EventHandler(txtBox_MouseLeave);
            this.txtBox.Enter += new EventHandler(txtBox_Enter);
            this.txtBox.Leave += new EventHandler(txtBox_Leave);           
        }

        void txtBox_Leave(object sender, EventArgs e)
        {
            focus = false;
            this.Refresh();
        }

        void txtBox_Enter(object sender, EventArgs e)
        {
            focus = true;
            this.Refresh();
        }

        /// <summary>
        /// Repaints only when the hover state actually changes and the box is enabled, since a
        /// disabled box never shows the blue frame.
        /// </summary>
        void txtBox_MouseLeave(object sender, EventArgs e)
        {
            if (mouseEnter)
            {
                mouseEnter = false;
                if (txtBox.Enabled)
                {
                    this.Refresh();
                }
            }
        }

        void txtBox_MouseEnter(object sender, EventArgs e)
        {
            if (!mouseEnter)
            {
                mouseEnter = true;
                if (txtBox.Enabled)
                {
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// Gives callers direct access to the inner TextBox, for its text and events.
        /// </summary>
        public TextBox textBox
        {
            get { return txtBox; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            int innerMagnification = 1;
            int outerMagnification = 2;
            Pen innerPen = new Pen(Brushes.White);
            SolidBrush sb = new SolidBrush(Color.FromArgb(171, 173, 179));
            Pen outerPen = new Pen(sb);

            // Starts from the TextBox bounds, e.g. location (3,3) and size 100x20 give (3,3) and
            // (103,23).
            PointF[] innerPoint = new PointF[2] { new PointF(txtBox.Location.X, txtBox.Location.Y), new PointF(txtBox.Location.X + txtBox.Size.Width, txtBox.Location.Y + txtBox.Size.Height) };
            PointF[] outerPoint = new PointF[2] { new PointF(innerPoint[0].X, innerPoint[0].Y), new PointF(innerPoint[1].X, innerPoint[1].Y) };

            // With offset 1 the inner frame runs (2,2)-(103,23): one pixel outside the TextBox,
            // which spans x 3 to 102.
            innerPoint[0].X -= innerMagnification;
            innerPoint[0].Y -= innerMagnification;
            innerPoint[1].X += innerMagnification - 1;
            innerPoint[1].Y += innerMagnification - 1;

            // With offset 2 the outer frame runs (1,1)-(104,24), directly outside the inner one.
            outerPoint[0].X -= outerMagnification;
            outerPoint[0].Y -= outerMagnification;
            outerPoint[1].X += outerMagnification - 1;
            outerPoint[1].Y += outerMagnification - 1;

            e.Graphics.PageUnit = GraphicsUnit.Pixel;
            e.Graphics.TransformPoints(CoordinateSpace.World, CoordinateSpace.Page, innerPoint);
            e.Graphics.TransformPoints(CoordinateSpace.World, CoordinateSpace.Page, outerPoint);

            if (txtBox.Enabled)
            {
                if (focus || mouseEnter)
                {
                    // The grey brush and pen are disposed before being replaced, because the final
                    // Dispose calls only release the current objects.
                    sb.Dispose();
                    outerPen.Dispose();
                    sb = new SolidBrush(Color.FromArgb(86, 157, 229));
                    outerPen = new Pen(sb);
                }
            }

            e.Graphics.DrawRectangle(innerPen, innerPoint[0].X, innerPoint[0].Y,
                innerPoint[1].X - innerPoint[0].X, innerPoint[1].Y - innerPoint[0].Y);
            e.Graphics.DrawRectangle(outerPen, outerPoint[0].X, outerPoint[0].Y,
                outerPoint[1].X - outerPoint[0].X, outerPoint[1].Y - outerPoint[0].Y);

            sb.Dispose();
            outerPen.Dispose();
            innerPen.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The TextBox has no border of its own, so only the frame drawn in OnPaint is visible; its
        /// position and size come from the resource file.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctlBorderTextBox));
            this.txtBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtBox
            // 
            this.txtBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.txtBox, "txtBox");
            this.txtBox.Name = "txtBox";
            // 
            // uctlBorderTextBox
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Controls.Add(this.txtBox);
            this.Name = "uctlBorderTextBox";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private IContainer components;
        private TextBox txtBox;
    }
}
