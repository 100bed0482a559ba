using System.Windows.Forms;

namespace VPNManagementTool.UserControls
{
    /// <summary>
    /// Base of the program's user controls.
    /// </summary>
    public class BaseUserControl : UserControl
    {
        public BaseUserControl()
        {
        }
    }
}
