/*
 * Renames a group and moves it under another parent within the same access point, sending both
 * changes in one SetGroup call. Load fills the parent list and preselects the current parent. The
 * OK handler checks the name and the chosen row, then calls validateMoveTarget. That method walks
 * up the parent numbers of the same rows Load put in listGroupBoxItem, so it depends on Load
 * having run first. The dialog closes with OK only when the call returns no exception and response
 * code E0000000.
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
    /// グループ修正画面（名称変更・移動）
    /// </summary>
    public partial class frmGroupUpdate : BaseForm
    {
        #region field
        /// <summary>
        /// The group being edited. Its GroupNo, SubDomainId and ParentGroupNo are read, but it is
        /// never written to.
        /// </summary>
        private clsGroupInfo m_groupInfo;
        /// <summary>
        /// Rows of the parent list, which mix heading rows and group rows. Load replaces this list,
        /// and validateMoveTarget builds its parent map from it.
        /// </summary>
        private List<ClsGroupCommon.GroupItem> listGroupBoxItem;
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="groupInfo">修正対象のグループ</param>
        public frmGroupUpdate(clsGroupInfo groupInfo)
        {
            InitializeComponent();

            m_groupInfo = groupInfo;
            listGroupBoxItem = new List<ClsGroupCommon.GroupItem>();
        }

        #region メソッド

        /// <summary>
        /// 移動先チェック（自分自身または配下のグループの下には移動できない）
        /// </summary>
        /// <param name="targetGroupNo">移動先の親グループ番号（最上位:null）</param>
        private bool validateMoveTarget(string targetGroupNo, out string errorMessage)
        {
            // Stays empty on success, so callers read it only when the method returns false.
            errorMessage = String.Empty;

            // GroupNo → ParentGroupNo of every listed group
            Dictionary<string, string> parentDic = new Dictionary<string, string>();
            foreach (ClsGroupCommon.GroupItem item in listGroupBoxItem)
            {
                // Only group rows with a number go into the map, and the first row wins for a
                // duplicate number.
                if (item.IsGroup && item.TargetGroupNo != null && !parentDic.ContainsKey(item.TargetGroupNo))
                {
                    parentDic[item.TargetGroupNo] = item.ParentGroupNo;
                }
            }

            // Walks up from the target to the top; meeting this group on the way means the
            // target is the group itself or lies under it.
            List<string> visited = new List<string>();
            // A null or empty target means the top level, so the loop never runs and the move is
            // accepted.
            string groupNo = targetGroupNo;
            while (!String.IsNullOrEmpty(groupNo))
            {
                // Trace with the edited group "5": target "8", whose parent is "7", whose parent
                // is "5", visits 8, then 7, then reaches 5 and is rejected.
                if (groupNo == m_groupInfo.GroupNo)
                {
                    errorMessage = ErrorResource.Message_UpdateGroup_ChildTarget;
                    return false;
                }
                // Stops a parent cycle such as A→B→A from looping forever. The cycle is reported
                // as its own error.
                if (visited.Contains(groupNo))
                {
                    errorMessage = ErrorResource.Message_Group_TreeLooped;
                    return false;
                }
                visited.Add(groupNo);

                string parentGroupNo;
                // A parent number that is not a listed group ends the walk, and the target is
                // accepted.
                if (!parentDic.TryGetValue(groupNo, out parentGroupNo))
                {
                    break;
                }
                groupNo = parentGroupNo;
            }

            return true;
        }

        #endregion

        #region イベントハンドラ

        /// <summary>
        /// Load
        /// </summary>
        private void frmGroupUpdate_Load(object sender, EventArgs e)
        {
            try
            {
                this.txtGroupName.Text = m_groupInfo.GroupName;

                // A group moves only within its own access point; the heading row is the top level.
                listGroupBoxItem = ClsGroupCommon.treeListView(UserContext.DomainName, m_groupInfo.SubDomainId, null);

                this.lstParentGroup.DataSource = listGroupBoxItem;
                this.lstParentGroup.DisplayMember = "Name";

                // 現在の親（最上位ならアクセスポイント）を初期選択
                int index = -1;
                // A top-level group preselects the first non-group row that has a SubDomainId. Any
                // other group preselects the group row whose number equals its parent.
                for (int i = 0; i < listGroupBoxItem.Count; i++)
                {
                    ClsGroupCommon.GroupItem item = listGroupBoxItem[i];
                    if (String.IsNullOrEmpty(m_groupInfo.ParentGroupNo))
                    {
                        if (!item.IsGroup && item.SubDomainId != null)
                        {
                            index = i;
                            break;
                        }
                    }
                    else if (item.IsGroup && item.TargetGroupNo == m_groupInfo.ParentGroupNo)
                    {
                        index = i;
                        break;
                    }
                }
                // If nothing matched, -1 leaves no selection, and OK then shows the selection
                // error.
                this.lstParentGroup.SelectedIndex = index;
            }
            catch (Exception ex)
            {
                // Errors are only logged, and the form stays open with whatever was filled before
                // the failure.
                HandleLog4Net.WriteError("[ERROR]GroupUpdate_Load", ex);
            }
        }

        /// <summary>
        /// OKボタンクリック
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string groupName = this.txtGroupName.Text.Trim();
            string message;

            // Only whitespace counts as empty because of the Trim above.
            if (String.IsNullOrEmpty(groupName))
            {
                MessageBox.Show(this, ErrorResource.Message_NewGroup_NameError, Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            ClsGroupCommon.GroupItem target = this.lstParentGroup.SelectedItem as ClsGroupCommon.GroupItem;
            if (target == null)
            {
                MessageBox.Show(this, ErrorResource.Message_NewGroup_UpdateItemSelectError, Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Rows without a SubDomainId cannot be chosen as a parent.
            if (target.SubDomainId == null)
            {
                MessageBox.Show(this, ErrorResource.Message_NewGroup_UpdateTargetError, Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // A heading row means the top level, so it maps to null for validateMoveTarget.
            string parentGroupNo = target.IsGroup ? target.TargetGroupNo : null;
            if (!validateMoveTarget(parentGroupNo, out message))
            {
                MessageBox.Show(this, message, Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // A new object carries only the four sent fields, so m_groupInfo stays unchanged even
            // when the call fails.
            clsGroupInfo modifyGroupInfo = new clsGroupInfo();
            modifyGroupInfo.GroupNo = m_groupInfo.GroupNo;
            modifyGroupInfo.GroupName = groupName;
            modifyGroupInfo.SubDomainId = m_groupInfo.SubDomainId;
            // 最上位は空文字
            modifyGroupInfo.ParentGroupNo = parentGroupNo ?? String.Empty;

            SetGroupResponse response = null;
            // runWithWaitForm returns the exception raised by the delegate, if any. The response
            // is read only when that result is null.
            Exception exception = runWithWaitForm(delegate
            {
                response = LibraryContext.Library.SetGroup(UserContext.DomainName, modifyGroupInfo);
            });

            if (exception != null || response.Response.ResponseCode != EnumDatas.Types.ResponseCommon.E0000000.ToString())
            {
                showResponseError(response == null ? null : response.ApiURL,
                                  response == null ? null : response.Response.ResponseCode,
                                  exception, ErrorResource.Message_NewGroup_UpdateError, "UpdateGroup");
                return;
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// キャンセルボタンクリック
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion
    }
}
