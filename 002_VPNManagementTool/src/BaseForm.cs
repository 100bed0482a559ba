using System.Windows.Forms;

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
    }
}
