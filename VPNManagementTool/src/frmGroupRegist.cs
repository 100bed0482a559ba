/*
 * Runs the dialog for adding a group. On Load it finds the tag of the node selected in the owner's
 * TreeView and takes that node's access point from it. It then fills the parent list from
 * ClsGroupCommon.treeListView and preselects the matching row. On OK it checks the name and the
 * chosen row, builds a clsGroupInfo, and calls RegistGroup through runWithWaitForm, closing with
 * OK on E0000000. getOwnerSelectedTag is internal static so other group dialogs can share it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VPNManagementTool.Context;
using VPNManagementTool.Properties;
using VPNManagementToolLib.DataModel.Auth;
using VPNManagementToolLib.Util;

namespace VPNManagementTool
{
    /// <summary>
    /// グループ追加画面
    /// </summary>
    public partial class frmGroupRegist : BaseForm
    {
        #region field
        /// <summary>
        /// Holds the rows bound to the parent list box. The constructor sets it to an empty list
        /// and Load replaces it.
        /// </summary>
        private List<ClsGroupCommon.GroupItem> listGroupBoxItem;
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmGroupRegist()
        {
            InitializeComponent();

            listGroupBoxItem = new List<ClsGroupCommon.GroupItem>();
        }

        #region 共通処理（グループ修正・削除画面と共用）

        /// <summary>
        /// 親ウィンドウのツリーで選択中のノードのタグ（アクセスポイントまたはグループ）
        /// </summary>
        /// <param name="owner">親ウィンドウ（メイン画面）</param>
        internal static object getOwnerSelectedTag(Control owner)
        {
            // Without an owner there is no tag, so Load lists every access point.
            if (owner == null)
            {
                return null;
            }

            // Searches the owner's controls depth-first, for example Form, then a panel, then a
            // TreeView, with the tag passed back up through each level of recursion.
            foreach (Control control in owner.Controls)
            {
                TreeView treeView = control as TreeView;
                if (treeView != null)
                {
                    // A TreeView found at this level ends the search here, returning null if it
                    // has no selected node.
                    return treeView.SelectedNode == null ? null : treeView.SelectedNode.Tag;
                }

                // A null result from a branch, whether it has no TreeView or one with nothing
                // selected, lets the loop go on to the next sibling.
                object tag = getOwnerSelectedTag(control);
                if (tag != null)
                {
                    return tag;
                }
            }

            return null;
        }

        #endregion

        #region イベントハンドラ

        /// <summary>
        /// Load
        /// </summary>
        private void frmGroupRegist_Load(object sender, EventArgs e)
        {
            try
            {
                // The main menu opens this dialog on an access point node: only that access
                // point is listed. Without one every access point is listed.
                string subDomainId = null;
                // Owner is only set when the dialog is shown with an owner form.
                object selectedTag = getOwnerSelectedTag(this.Owner);
                if (selectedTag is clsSubDomainInfo)
                {
                    subDomainId = (selectedTag as clsSubDomainInfo).SubDomainId;
                }
                else if (selectedTag is clsGroupInfo)
                {
                    // For a group, its own access point is used, so the list shows that access
                    // point's rows.
                    subDomainId = (selectedTag as clsGroupInfo).SubDomainId;
                }

                // The access point heading row stands for the top level; group rows for a parent.
                listGroupBoxItem = ClsGroupCommon.treeListView(UserContext.DomainName, subDomainId, null);

                // The data source is bound first; DisplayMember then makes each row show its Name
                // property.
                this.lstParentGroup.DataSource = listGroupBoxItem;
                this.lstParentGroup.DisplayMember = "Name";

                // 選択中のアクセスポイント（またはグループ）を初期選択
                int index = -1;
                // For a group tag, this matches the group row with the same number; otherwise it
                // takes the first non-group row with the same SubDomainId. For example, a tag for
                // group "5" selects the row whose IsGroup is true and TargetGroupNo is "5".
                for (int i = 0; i < listGroupBoxItem.Count; i++)
                {
                    ClsGroupCommon.GroupItem item = listGroupBoxItem[i];
                    if (selectedTag is clsGroupInfo)
                    {
                        if (item.IsGroup && item.TargetGroupNo == (selectedTag as clsGroupInfo).GroupNo)
                        {
                            index = i;
                            break;
                        }
                    }
                    else if (!item.IsGroup && item.SubDomainId != null && item.SubDomainId == subDomainId)
                    {
                        index = i;
                        break;
                    }
                }
                // An index of -1 leaves no row selected when nothing matched, so OK will ask the
                // user to choose one.
                this.lstParentGroup.SelectedIndex = index;
            }
            catch (Exception ex)
            {
                // Load errors are only logged, and the dialog stays open with whatever list it
                // has.
                HandleLog4Net.WriteError("[ERROR]GroupRegist_Load", ex);
            }
        }

        /// <summary>
        /// OKボタンクリック
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The designer's MaxLength of 30 applies to the text before trimming.
            string groupName = this.txtGroupName.Text.Trim();

            if (String.IsNullOrEmpty(groupName))
            {
                MessageBox.Show(this, ErrorResource.Message_NewGroup_NameError, Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // SelectedItem is null when no row is chosen.
            ClsGroupCommon.GroupItem target = this.lstParentGroup.SelectedItem as ClsGroupCommon.GroupItem;
            if (target == null)
            {
                MessageBox.Show(this, ErrorResource.Message_NewGroup_RegistItemSelectError, Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // The blank row between access points is no place for a group.
            if (target.SubDomainId == null)
            {
                MessageBox.Show(this, ErrorResource.Message_NewGroup_RegistTargetError, Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            clsGroupInfo newGroupInfo = new clsGroupInfo();
            newGroupInfo.GroupName = groupName;
            // The new group belongs to the access point of the chosen row, whether that row is a
            // heading or a group.
            newGroupInfo.SubDomainId = target.SubDomainId;
            // 最上位は空文字
            newGroupInfo.ParentGroupNo = target.IsGroup ? target.TargetGroupNo : String.Empty;

            RegistGroupResponse response = null;
            Exception exception = runWithWaitForm(delegate
            {
                response = LibraryContext.Library.RegistGroup(UserContext.DomainName, newGroupInfo);
            });

            // A missing response is treated the same as an error code.
            if (exception != null || response.Response.ResponseCode != EnumDatas.Types.ResponseCommon.E0000000.ToString())
            {
                showResponseError(response == null ? null : response.ApiURL,
                                  response == null ? null : response.Response.ResponseCode,
                                  exception, ErrorResource.Message_NewGroup_RegistError, "RegistGroup");
                return;
            }

            // OK is returned only after the server has accepted the new group.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// キャンセルボタンクリック
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The Cancel result is set here as well as in the designer, so closing from this
            // handler always reports Cancel.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion
    }
}
