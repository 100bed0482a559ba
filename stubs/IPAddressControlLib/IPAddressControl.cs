// Stand-in for the third-party IPAddressControlLib.IPAddressControl (no package registry serves it):
// an IPv4 entry box of four octet fields, with the members that frmLocalNetworkSetting uses.
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace IPAddressControlLib
{
    public class IPAddressControl : UserControl
    {
        private readonly TextBox[] fields = new TextBox[4];
        private readonly Label[] dots = new Label[3];
        private bool autoHeight = true;

        public IPAddressControl()
        {
            for (int i = 0; i < 4; i++)
            {
                TextBox field = new TextBox();
                field.BorderStyle = System.Windows.Forms.BorderStyle.None;
                field.MaxLength = 3;
                field.TextAlign = HorizontalAlignment.Center;
                field.KeyPress += Field_KeyPress;
                field.TextChanged += Field_TextChanged;
                fields[i] = field;
                Controls.Add(field);
                if (i < 3)
                {
                    dots[i] = new Label();
                    dots[i].Text = ".";
                    dots[i].TextAlign = ContentAlignment.MiddleCenter;
                    Controls.Add(dots[i]);
                }
            }
            AllowInternalTab = false;
            LayoutFields();
        }

        /// <summary>The address entered, or null while any octet is empty.</summary>
        public IPAddress IPAddress
        {
            get
            {
                byte[] bytes = new byte[4];
                for (int i = 0; i < 4; i++)
                {
                    int value;
                    if (!int.TryParse(fields[i].Text, out value) || value > 255) { return null; }
                    bytes[i] = (byte)value;
                }
                return new IPAddress(bytes);
            }
        }

        /// <summary>True when all four octets are empty.</summary>
        public bool Blank
        {
            get
            {
                foreach (TextBox field in fields)
                {
                    if (field.Text.Length > 0) { return false; }
                }
                return true;
            }
        }

        /// <summary>Tab moves between the octets when true.</summary>
        public bool AllowInternalTab
        {
            get { return fields[0].TabStop; }
            set { foreach (TextBox field in fields) { field.TabStop = value; } fields[0].TabStop = true; }
        }

        /// <summary>The height follows the font when true.</summary>
        public bool AutoHeight
        {
            get { return autoHeight; }
            set { autoHeight = value; LayoutFields(); }
        }

        public bool ReadOnly
        {
            get { return fields[0].ReadOnly; }
            set { foreach (TextBox field in fields) { field.ReadOnly = value; } }
        }

        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
                foreach (TextBox field in fields) { field.BackColor = value; }
                foreach (Label dot in dots) { dot.BackColor = value; }
            }
        }

        public void SetAddressBytes(byte[] bytes)
        {
            for (int i = 0; i < 4; i++)
            {
                fields[i].Text = (bytes != null && i < bytes.Length) ? bytes[i].ToString() : "";
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutFields();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            LayoutFields();
        }

        private void LayoutFields()
        {
            if (autoHeight)
            {
                int height = Font.Height + 6;
                if (Height != height) { Height = height; }
            }
            int dotWidth = 8;
            int fieldWidth = Math.Max(10, (ClientSize.Width - dotWidth * 3) / 4);
            int x = 0;
            for (int i = 0; i < 4; i++)
            {
                fields[i].SetBounds(x, 2, fieldWidth, Math.Max(1, ClientSize.Height - 4));
                x += fieldWidth;
                if (i < 3)
                {
                    dots[i].SetBounds(x, 0, dotWidth, ClientSize.Height);
                    x += dotWidth;
                }
            }
        }

        private void Field_KeyPress(object sender, KeyPressEventArgs e)
        {
            int index = Array.IndexOf(fields, sender);
            if (e.KeyChar == '.' && index < 3)
            {
                fields[index + 1].Focus();
                e.Handled = true;
            }
            else if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void Field_TextChanged(object sender, EventArgs e)
        {
            int index = Array.IndexOf(fields, sender);
            if (fields[index].Text.Length == 3 && index < 3 && fields[index].Focused)
            {
                fields[index + 1].Focus();
            }
        }
    }
}
