// Test harness: frmMain's domain tree; finds nodes and clicks them as a person does.
// Usage: `using static VPNManagementTool.Tests.Harness.MainTree;` then Select(main, Find(main, "HeadOffice")).
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace VPNManagementTool.Tests.Harness
{
    public static class MainTree
    {
        public static TreeView Tree(frmMain main)
        {
            return Ui.Get<TreeView>(main, "tvMenu");
        }

        /// <summary>Every node below the given ones, depth first.</summary>
        public static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in All(node.Nodes)) { yield return child; }
            }
        }

        /// <summary>The first node with this text, or null.</summary>
        public static TreeNode Find(frmMain main, string text)
        {
            return All(Tree(main).Nodes).FirstOrDefault(n => n.Text == text);
        }

        /// <summary>Clicks a tree node as a person does (selects it; the menus and the pane follow).</summary>
        public static void Select(frmMain main, TreeNode node, MouseButtons button = MouseButtons.Left)
        {
            Ui.Call(main, "tvMenu_NodeMouseClick", Tree(main), new TreeNodeMouseClickEventArgs(node, button, 1, 0, 0));
        }
    }
}
