using System;
using System.Windows.Forms;
using MimeTra;
using VPNManagementTool.Properties;
using VPNManagementToolLib.DataAccess;
using VPNManagementToolLib.Util;

namespace VPNManagementTool
{
    /// <summary>
    /// Base of the program's forms.
    /// </summary>
    public class BaseForm : Form
    {
        public BaseForm()
        {
        }

        /// <summary>
        /// Runs a server call off the UI thread behind a WaitForm showing ProcMsg_Begin.
        /// </summary>
        /// <param name="call">The work to run; it sets the caller's response variables.</param>
        /// <returns>The exception the call threw, or null.</returns>
        protected Exception runWithWaitForm(MethodInvoker call)
        {
            Exception error = null;
            using (WaitForm waitForm = new WaitForm(WaitForm.Fadein.Slow, WaitForm.Frame.Message))
            {
                waitForm.ShowWaitForm(this, Resources.ProcMsg_Begin, delegate
                {
                    try
                    {
                        call();
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                });
            }
            return error;
        }

        /// <summary>
        /// Shows and logs a refused or failed call: the server's message for the response code,
        /// or defaultMessage when the call threw.
        /// </summary>
        /// <param name="apiUrl">The response's ApiURL (unused when ex is set).</param>
        /// <param name="responseCode">The response code (unused when ex is set).</param>
        /// <param name="ex">The exception the call threw, or null.</param>
        /// <param name="defaultMessage">The ErrorResource message shown when the call threw.</param>
        /// <param name="logTitle">The name of the step written to the log after "[ERROR]".</param>
        protected void showResponseError(string apiUrl, string responseCode, Exception ex, string defaultMessage, string logTitle)
        {
            if (ex == null)
            {
                string message = ResponseMessageDA.GetMessage(apiUrl, responseCode);
                MessageBox.Show(this, message, Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                HandleLog4Net.WriteError(string.Format("[ERROR]{0} message:{1}", logTitle, message.Replace("\r\n", " ")));
            }
            else
            {
                MessageBox.Show(this, defaultMessage, Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                HandleLog4Net.WriteError(string.Format("[ERROR]{0}", logTitle), ex);
            }
        }
    }
}
