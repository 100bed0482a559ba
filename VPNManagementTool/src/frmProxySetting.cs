/*
 * Lets the user choose between a direct connection and a proxy, and edit the proxy host, port,
 * user and password, loading them from and saving them to the application's user settings. On
 * load, the saved connect type checks one of two radio buttons. Their CheckedChanged handlers
 * enable or disable the proxy fields through ctrlEnabled, and the saved values then fill the text
 * boxes. OK runs validateInputValue and, only if it passes, writes the connect type and all four
 * values back and saves them; Cancel closes without writing. Each text field is reached through
 * the textBox member of a bordered user control.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace VPNManagementTool
{
    /// <summary>
    /// “à•”ƒvƒƒLƒV‚ÌÝ’è‰æ–Ê
    /// </summary>
    public partial class frmProxySetting : BaseForm
    {
        /// <summary>
        /// ƒRƒ“ƒXƒgƒ‰ƒNƒ^
        /// </summary>
        public frmProxySetting()
        {
            // InitializeComponent must run first, because the limits below are set on controls it
            // creates.
            InitializeComponent();

            // “ü—Í§ŒÀ
            this.uctlTxtBoxHostName.textBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
            // Input method editing is switched off on every field, and the host name accepts up to
            // 255 characters.
            this.uctlTxtBoxHostName.textBox.MaxLength = 255;

            this.uctlTxtBoxPortNo.textBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
            // Five characters is enough for the highest port, 65535, and keeps any all-digit typed
            // entry within int range for the int.Parse calls in the validators.
            this.uctlTxtBoxPortNo.textBox.MaxLength = 5;

            this.uctlTxtBoxUser.textBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.uctlTxtBoxUser.textBox.MaxLength = 20;

            this.uctlTxtBoxPassword.textBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.uctlTxtBoxPassword.textBox.MaxLength = 20;
            // Masks the password with asterisks as it is typed.
            this.uctlTxtBoxPassword.textBox.PasswordChar = '*';
        }

        #region ƒƒ\ƒbƒhEƒCƒxƒ“ƒgƒnƒ“ƒhƒ‰

        /// <summary>
        /// ƒRƒ“ƒgƒ[ƒ‹’l‚Ì—LøƒŒƒxƒ‹ƒZƒbƒg
        /// </summary>
        /// <param name="enabled"></param>
        private void ctrlEnabled(Boolean enabled)
        {
            // Only the four input boxes and their labels are toggled; the radio buttons and the OK
            // and Cancel buttons stay usable in either mode.
            this.uctlTxtBoxHostName.textBox.Enabled = enabled;
            this.uctlTxtBoxPortNo.textBox.Enabled = enabled;
            this.uctlTxtBoxUser.textBox.Enabled = enabled;
            this.uctlTxtBoxPassword.textBox.Enabled = enabled;
            this.lblHostName.Enabled = enabled;
            this.lblPortNo.Enabled = enabled;
            this.lblUser.Enabled = enabled;
            this.lblPassword.Enabled = enabled;
            this.lblPasswordOption.Enabled = enabled;
            this.lblUserOption.Enabled = enabled;
        }

        /// <summary>
        /// “ü—Í—v‘f‚ÌŒ`®Œ^ƒ`ƒFƒbƒN
        /// </summary>
        private bool validateInputValue(out string errorMessage)
        {
            // The out value must be assigned on every path, and the success paths leave it empty.
            errorMessage = String.Empty;

            // In direct mode nothing is checked, so whatever the proxy boxes hold is accepted and
            // later saved as is.
            if (this.rdoConnectDirect.Checked)
            {
                return true;
            }

            //“ü—Í‚ª‚È‚¢ê‡
            if (String.IsNullOrEmpty(this.uctlTxtBoxHostName.textBox.Text))
            {
                // Checks run in a fixed order and the first failure wins: empty host, empty port,
                // host characters, port digits, port range, then the optional user and password.
                errorMessage = Properties.ErrorResource.Message_Empty_HostName;
                return false;
            }
            if (String.IsNullOrEmpty(this.uctlTxtBoxPortNo.textBox.Text))
            {
                errorMessage = Properties.ErrorResource.Message_Empty_PortNo;
                return false;
            }

            //—p”“ú•¶š‚Ì Z‚É”¼Šp”Žš“_(ƒ|ƒCƒ“ƒg)Žš@ƒnƒCƒtƒ“
            if (!Regex.IsMatch(this.uctlTxtBoxHostName.textBox.Text, @"^[0-9a-zA-Z\-.]+$"))
            {
                // The host pattern allows only ASCII letters, digits, hyphens and dots, so an
                // entry like 'proxy-01.local' passes while one with a space or underscore fails.
                errorMessage = Properties.ErrorResource.Message_Value_HostName;
                return false;
            }
            //”¼Šp”Žš
            if (!Regex.IsMatch(this.uctlTxtBoxPortNo.textBox.Text, @"^[0-9]+$"))
            {
                errorMessage = Properties.ErrorResource.Message_Value_PortNo;
                return false;
            }
            //1`65535
            if (int.Parse(this.uctlTxtBoxPortNo.textBox.Text) < 1 || int.Parse(this.uctlTxtBoxPortNo.textBox.Text) > 65535)
            {
                // With the digit check above and the five-character limit, typed input always
                // parses; '0' fails the lower bound, '65536' fails the upper bound, and '8080'
                // passes.
                errorMessage = Properties.ErrorResource.Message_Value_PortNo;
                return false;
            }

            //ˆÈ‰º“ü—Í‚ª‚ ‚éê‡‚Ì‚Ý”»’è
            if (!String.IsNullOrEmpty(this.uctlTxtBoxUser.textBox.Text))
            {
                //S‚Ä”¼Šp‰pŽš
                if (!Regex.IsMatch(this.uctlTxtBoxUser.textBox.Text, @"^[0-9a-zA-Z!#$%&\-^@._]+$"))
                {
                    // User name and password are optional: an empty box skips its check, while a
                    // filled one may hold only ASCII letters, digits and the symbols listed in the
                    // pattern.
                    errorMessage = Properties.ErrorResource.Message_Value_UserID;
                    return false;
                }
            }
            if (!String.IsNullOrEmpty(this.uctlTxtBoxPassword.textBox.Text))
            {
                if (!Regex.IsMatch(this.uctlTxtBoxPassword.textBox.Text, @"^[0-9a-zA-Z!#$%&\-^@._]+$"))
                {
                    errorMessage = Properties.ErrorResource.Message_Value_Password;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// ƒ|[ƒgˆÊ’u‚É“ü—Í‚Ì l‚ª³‚µ‚¢‚©”»’è—p
        /// </summary>
        /// <returns></returns>
        private bool validateProxyPortNo()
        {
            //—Ìˆæ“à‚É”¼Šp”Žš‚ÌŽž
            if (String.IsNullOrEmpty(this.uctlTxtBoxPortNo.textBox.Text))
            {
                // Applies the same empty, digit and 1 to 65535 port checks as validateInputValue,
                // without a message and regardless of the connect type.
                return false;
            }
            //”…Œó”Žš
            if (!Regex.IsMatch(this.uctlTxtBoxPortNo.textBox.Text, @"^[0-9]+$"))
            {
                return false;
            }
            //1`65535‚É‚È‚Á‚Ä‚¢‚éŽž
            if (int.Parse(this.uctlTxtBoxPortNo.textBox.Text) < 1 || int.Parse(this.uctlTxtBoxPortNo.textBox.Text) > 65535)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region ƒCƒxƒ“ƒgƒnƒ“ƒhƒ‰

        /// <summary>
        /// Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmProxySetting_Load(object sender, EventArgs e)
        {
            //ƒvƒƒOƒ‰ƒ€‘w”½Þ
            if (Properties.Settings.Default.ProxyConnectType == 0)
            {
                // À°¼Þ¯Ä‚Ìƒ‰ƒWƒIƒ{ƒ^ƒ“‚ðƒ`ƒFƒbƒN‚ðON
                this.rdoConnectDirect.Checked = true;
            }
            else
            {
                // Any nonzero saved connect type is treated as proxy.
                this.rdoConnectProxy.Checked = true;
            }
            // The radio button is set before the boxes are filled, so the CheckedChanged handler
            // it triggers works on the boxes' earlier contents, and these assignments then
            // overwrite any port it changed.
            this.uctlTxtBoxHostName.textBox.Text = Properties.Settings.Default.ProxyHostName;
            this.uctlTxtBoxPortNo.textBox.Text = Properties.Settings.Default.ProxyPortNo.ToString();
            this.uctlTxtBoxUser.textBox.Text = Properties.Settings.Default.ProxyUser;
            this.uctlTxtBoxPassword.textBox.Text = Properties.Settings.Default.ProxyPassword;
        }

        /// <summary>
        /// ”pŠñsŽè‚Ö•û‚Ìƒ‰ƒWƒIƒ{ƒ^ƒ“‘I‘ðŽž
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdoInterNet_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires when the button is unchecked as well as checked, so this
            // handler also runs when the user switches to the proxy option.
            this.ctrlEnabled(false);
            // “à•”ƒvƒƒLƒV
            if (!this.validateProxyPortNo())
            {
                // An invalid port is handled here: with a non-blank host name the saved port is
                // restored, so port 'abc' beside host 'proxy.local' becomes the stored value; with
                // a blank host the port box is cleared. A valid port is left untouched.
                if (this.uctlTxtBoxHostName.textBox.Text.Trim().Length > 0)
                {
                    this.uctlTxtBoxPortNo.textBox.Text = Properties.Settings.Default.ProxyPortNo.ToString();
                    return;
                }
                this.uctlTxtBoxPortNo.textBox.Text = "";
            }
        }

        /// <summary>
        /// ”pŠñsŽè–³•û‚Ìƒ‰ƒWƒIƒ{ƒ^ƒ“‘I‘ðŽž
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdoProxy_CheckedChanged(object sender, EventArgs e)
        {
            // Re-enables the proxy fields and keeps whatever the boxes held while direct mode was
            // selected.
            this.ctrlEnabled(true);
        }

        /// <summary>
        /// OKƒ{ƒ^ƒ“—¦ƒNƒŠƒbƒNŽž
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string message;
            if (!this.validateInputValue(out message))
            {
                // “ü—Íƒ`ƒFƒbƒNƒGƒ‰[
                MessageBox.Show(message, Properties.Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // On a failed check the form stays open with the user's entries so they can be
                // corrected.
                return;
            }
            //•Û‘¶‚µ‚œ’l‚ð’Ž
            if (this.rdoConnectDirect.Checked)
            {
                // The connect type is stored as 0 for direct and 1 for proxy, matching the test in
                // frmProxySetting_Load.
                Properties.Settings.Default.ProxyConnectType = 0;
            }
            else
            {
                Properties.Settings.Default.ProxyConnectType = 1;
            }
            Properties.Settings.Default.ProxyHostName = this.uctlTxtBoxHostName.textBox.Text;
            Properties.Settings.Default.ProxyPortNo = this.uctlTxtBoxPortNo.textBox.Text;
            Properties.Settings.Default.ProxyUser = this.uctlTxtBoxUser.textBox.Text;
            Properties.Settings.Default.ProxyPassword = this.uctlTxtBoxPassword.textBox.Text;
            // Save persists the assigned values; without it they would last only for this run of
            // the application.
            Properties.Settings.Default.Save();

            // Setting DialogResult lets a caller using ShowDialog see that the settings were
            // saved.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// ƒLƒƒƒ“ƒZƒ‹ƒ{ƒ^ƒ“–¦ƒNƒŠƒbƒNŽž
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without touching the settings, so the stored values stay as they were when
            // the form loaded.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion
    }
}
