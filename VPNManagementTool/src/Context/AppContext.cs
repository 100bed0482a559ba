/*
 * Keeps one ApplicationContext for the whole process, built by the static constructor and reached
 * through Instance.
 */
using System.Windows.Forms;

namespace VPNManagementTool.Context
{
    public class AppContext : ApplicationContext
    {
        private static AppContext context;
        static AppContext()
        {
            context = new AppContext();
        }

        public static AppContext Instance
        {
            get
            {
                return context;
            }
        }

        public static void ChangeMainForm(Form frm)
        {
            // Assigning MainForm does not display the form, so Show is called after it.
            Instance.MainForm = frm;
            Instance.MainForm.Show();
        }
    }
}
