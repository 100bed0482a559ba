/*
 * Lets an operator choose which groups and VPN terminals of each sub-domain a user may access,
 * shown as one tree-like grid with a master check box that enables or disables the whole
 * selection. Load builds per-sub-domain lookup dictionaries and fills the grid from
 * ClsGroupCommon.treeListGrid. It then either reads the user's current settings through
 * GetAccessCfg or keeps the master check box state given to the registration constructor. Each
 * committed tick goes from dGdUserAccessCfg_CellValueChanged through dataGridItemUpdate into
 * groupAccessCtrl, which locks or unlocks rows and keeps the OnOff flags in gridDataItemList in
 * step. btnOK_Click turns those OnOff flags into per-sub-domain lists and either hands them back
 * to the caller or saves them with SetAccessCfg, while m_OKClicked and m_FormClose decide whether
 * the dialog may close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using static VPNManagementTool.ClsGroupCommon;

namespace VPNManagementTool
{
    public partial class frmUserAccessCfg : BaseForm
    {
        #region define
        /// <summary>
        /// These values serve both m_UserRegistMode and m_mode. In m_UserRegistMode, INIT_MODE
        /// means the form edits an existing user's access and saves it itself, and FIRST_MODE means
        /// it was opened from user registration. In m_mode, INIT_MODE lasts until Load has finished
        /// setting up the grid, and FIRST_MODE applies afterwards.
        /// </summary>
        public const int INIT_MODE = 0;
        public const int FIRST_MODE = 1;
        public const int SECOND_MODE = 2;
        public const int THIRD_MODE = 3;
        public const int NORMAL_EXEMODE = 0;
        public const int CHANGE_EXEMODE = 1;

        /// <summary>
        /// Filled by Load in INIT_MODE and read by setGridItemCheckBox, which therefore runs only
        /// after a successful GetAccessCfg call.
        /// </summary>
        private VPNManagementToolLib.DataModel.Auth.GetAccessCfgResponse m_getAccessCfgResponseAPI;
        /// <summary>
        /// Assigned inside the delegate run by the wait form in btnOK_Click and read after it
        /// returns; it keeps its previous value when the call throws.
        /// </summary>
        private VPNManagementToolLib.DataModel.Auth.SetAccessCfgResponse m_setAccessCfgResponseAPI;
        #endregion

        #region field
        //共通
        private VPNManagementToolLib.DataModel.Auth.clsUserInfo m_userInfo;
        /// <summary>
        /// True once the dialog may really close: set on success and by Cancel, and reset to false
        /// on every path where btnOK_Click keeps the dialog open.
        /// </summary>
        private bool m_FormClose;
        /// <summary>
        /// Set by btnOK_Click; together with m_FormClose it lets frmUserAccessCfg_FormClosing
        /// cancel the close that the OK button starts when saving was declined or failed.
        /// </summary>
        private bool m_OKClicked;
        /// <summary>
        /// Fixed by the constructor used; Load and btnOK_Click use it to decide whether settings go
        /// through the API or are only handed back through AccessSubDomainInfoList.
        /// </summary>
        private int m_UserRegistMode;
        /// <summary>
        /// While this is INIT_MODE the check box and grid value handlers return at once, so values
        /// written during construction and Load do not start the group cascade.
        /// </summary>
        private int m_mode;
        private List<clsGroupSubDomainInfo> subDomainInfoList;
        private List<clsGroupVpnTermInfo> vtermInfoList;
        /// <summary>
        /// One item per grid row in the same order, so a row index doubles as a list index; OnOff
        /// is the effective selection that btnOK_Click sends, which can differ from the visible
        /// tick of a locked row.
        /// </summary>
        private List<GridDataItem> gridDataItemList;
        /// <summary>
        /// Keyed by sub-domain id; each item holds the dictionaries that map group numbers and
        /// terminal ids to grid rows, built in Load and passed to treeListGrid.
        /// </summary>
        private Dictionary<string, SubDomDataItem> subDomItemDic;
        /// <summary>
        /// "1" or "0" from the master check box, set only when OK is clicked; callers read it
        /// through VpnAccessCfg.
        /// </summary>
        private string m_vpnAccessCfg;
        /// <summary>
        /// In registration mode it starts as a copy of the entries passed to the constructor and is
        /// replaced by btnOK_Click; in INIT_MODE it stays empty.
        /// </summary>
        private List<VPNManagementToolLib.DataModel.Auth.clsAccessSubDomainInfo> m_accessSubDomainInfoList;

        #endregion

        #region property

        /// <summary>
        /// FullName is shown in txtUserName, and UserId is the only field copied into the requests
        /// to GetAccessCfg and SetAccessCfg.
        /// </summary>
        public VPNManagementToolLib.DataModel.Auth.clsUserInfo UserInfo
        {
            get { return m_userInfo; }
            set { m_userInfo = value; }
        }

        /// <summary>
        /// Callers in registration mode read the selection here after the dialog returns OK;
        /// setting it replaces the list object that btnOK_Click later clears and refills.
        /// </summary>
        public List<VPNManagementToolLib.DataModel.Auth.clsAccessSubDomainInfo> AccessSubDomainInfoList
        {
            get { return m_accessSubDomainInfoList; }
            set { m_accessSubDomainInfoList = value; }
        }

        /// <summary>
        /// Null until btnOK_Click runs, then "1" or "0", even if saving afterwards failed.
        /// </summary>
        public string VpnAccessCfg
        {
            get { return m_vpnAccessCfg; }
        }
        #endregion


        #region constructor

        /// <summary>
        /// 利用者アクセス媒体画面コンストラクタ
        /// </summary>
        public frmUserAccessCfg(VPNManagementToolLib.DataModel.Auth.clsUserInfo info)
        {
            // Runs first because the rest of the constructor touches designer controls such as
            // chbAccessCfg.
            InitializeComponent();

            // Editing an existing user's access: Load fetches the current settings and btnOK_Click
            // saves them itself after a confirmation.
            m_UserRegistMode = INIT_MODE;
            m_userInfo = info;

            m_FormClose = false;
            m_OKClicked = false;
            m_mode = INIT_MODE;

            subDomainInfoList = new List<clsGroupSubDomainInfo>();
            vtermInfoList = new List<clsGroupVpnTermInfo>();
            gridDataItemList = new List<GridDataItem>();
            subDomItemDic = new Dictionary<string, SubDomDataItem>();
            m_accessSubDomainInfoList = new List<VPNManagementToolLib.DataModel.Auth.clsAccessSubDomainInfo>();
        }

        /// <summary>
        /// 利用者登録アクセス媒体画面コンストラクタ
        /// </summary>
        public frmUserAccessCfg(VPNManagementToolLib.DataModel.Auth.clsUserInfo info, string settingCheck, List<VPNManagementToolLib.DataModel.Auth.clsAccessSubDomainInfo> accessSubDomainInfos)
        {
            InitializeComponent();

            // 利用者登録画面からの利用を想定
            m_UserRegistMode = FIRST_MODE;
            m_userInfo = info;

            m_FormClose = false;
            m_OKClicked = false;
            // Set before chbAccessCfg.Checked is assigned below, so chbAccessCfg_CheckedChanged
            // returns early; the grid has no rows yet at this point.
            m_mode = INIT_MODE;

            subDomainInfoList = new List<clsGroupSubDomainInfo>();
            vtermInfoList = new List<clsGroupVpnTermInfo>();
            gridDataItemList = new List<GridDataItem>();
            subDomItemDic = new Dictionary<string, SubDomDataItem>();
            m_accessSubDomainInfoList = new List<VPNManagementToolLib.DataModel.Auth.clsAccessSubDomainInfo>();

            // The entries are copied into the form's own list, so the caller's list object is not
            // changed; AccessSubDomainInfoList returns them as they are unless btnOK_Click
            // replaces them.
            m_accessSubDomainInfoList.AddRange(accessSubDomainInfos);

            // Only the exact text "1" ticks the master check box; any other value, null included,
            // leaves it clear.
            if (settingCheck ==  "1")
            {
                this.chbAccessCfg.Checked = true;
            }
            else
            {
                this.chbAccessCfg.Checked = false;
            }
        }

        #endregion constructor

        #region private method

        /// <summary>
        /// すべてのデータグリッドのビューでの入力有効状態をコピー
        /// </summary>
        private void backupAllReadOnlyState()
        {
            // Copies each item row's check cell ReadOnly flag into its GridDataItem; rows whose
            // Tag is not a GridDataItem are skipped.
            for (int i = 0; i < this.dGdUserAccessCfg.Rows.Count; i++)
            {
                if (this.dGdUserAccessCfg.Rows[i].Tag != null &&
                    this.dGdUserAccessCfg.Rows[i].Tag.GetType().Name == "GridDataItem")
                {
                    GridDataItem data = (GridDataItem)this.dGdUserAccessCfg.Rows[i].Tag;

                    data.ReadOnly = this.dGdUserAccessCfg.Rows[i].Cells[0].ReadOnly;
                }
            }
        }

        /// <summary>
        /// すべてのデータグリッドのビューでの入力有効状態をリストアおよび チェックボックスの状態反映 
        /// </summary>
        private void restoreAllReadOnlyState()
        {
            // Writes the ReadOnly flags saved by backupAllReadOnlyState back into the check cells,
            // then repaints so RowPostPaint redraws each check box in the matching style.
            for (int i = 0; i < this.dGdUserAccessCfg.Rows.Count; i++)
            {
                if (this.dGdUserAccessCfg.Rows[i].Tag != null &&
                    this.dGdUserAccessCfg.Rows[i].Tag.GetType().Name == "GridDataItem")
                {
                    GridDataItem data = (GridDataItem)this.dGdUserAccessCfg.Rows[i].Tag;

                    this.dGdUserAccessCfg.Rows[i].Cells[0].ReadOnly = data.ReadOnly;
                }
            }

            this.dGdUserAccessCfg.Invalidate();
        }

        /// <summary>
        /// すべてのデータグリッドのビューでの入力有効状態を更新 ( state 有効=true / 無効=false  isClearCheck クリア=ture )
        /// </summary>
        /// <param name="state"></param>
        private void setAllReadOnlyState(bool state, bool isClearCheck)
        {
            // state true locks the check cells and grays the rows, and false unlocks them and
            // restores the column colors; isClearCheck also writes 0, which getCheckBoxValue reads
            // as unchecked.
            for (int i = 0; i < this.dGdUserAccessCfg.Rows.Count; i++)
            {
                if (this.dGdUserAccessCfg.Rows[i].Tag == null ||
                    this.dGdUserAccessCfg.Rows[i].Tag.GetType().Name != "GridDataItem")
                {
                    continue;
                }

                GridDataItem data = (GridDataItem)this.dGdUserAccessCfg.Rows[i].Tag;

                // Sub-domain rows stay read-only and keep their value as set in Load; only their
                // colors follow state.
                if (data.Kind != SUBDOMAIN_KIND)
                {
                    if (isClearCheck)
                    {
                        // The value is cleared before ReadOnly is set because clearing raises
                        // CellValueChanged once m_mode is FIRST_MODE, and groupAccessCtrl may then
                        // unlock this row and rows of its terminals and descendant groups; the
                        // assignment below locks this row again, and later iterations do the same
                        // for rows after it.
                        this.dGdUserAccessCfg.Rows[i].Cells[0].Value = 0;
                    }
                    this.dGdUserAccessCfg.Rows[i].Cells[0].ReadOnly = state;
                }

                // 左右のビュー状態をそろえます.
                for (int c = 0; c < 2; c++)
                {
                    DataGridViewCell cell = this.dGdUserAccessCfg.Rows[i].Cells[c];

                    if (state)
                    {
                        cell.Style.BackColor = SystemColors.Control;
                        cell.Style.ForeColor = SystemColors.GrayText;
                        cell.Style.SelectionBackColor = SystemColors.Control;
                        cell.Style.SelectionForeColor = SystemColors.GrayText;
                    }
                    else
                    {
                        // Unlocking returns to the column default colors rather than to fixed
                        // ones.
                        cell.Style.BackColor = cell.OwningColumn.DefaultCellStyle.BackColor;
                        cell.Style.ForeColor = cell.OwningColumn.DefaultCellStyle.ForeColor;
                        cell.Style.SelectionBackColor = cell.OwningColumn.DefaultCellStyle.SelectionBackColor;
                        cell.Style.SelectionForeColor = cell.OwningColumn.DefaultCellStyle.SelectionForeColor;
                    }
                }
            }

            this.dGdUserAccessCfg.Invalidate();
        }

        /// <summary>
        /// アクセス媒体設定の取得データからチェックボックスの状態を設定する
        /// </summary>
        private void setGridItemCheckBox()
        {
            // Runs in Load before m_mode leaves INIT_MODE, so the values written here do not
            // trigger cascades through dGdUserAccessCfg_CellValueChanged. For each sub-domain in
            // the response it first clears and locks its top rows, then applies its groups, and
            // then applies its individually chosen terminals.
            if (this.m_getAccessCfgResponseAPI.SubDomainInfoList != null)
            {
                foreach (VPNManagementToolLib.DataModel.Auth.clsAccessSubDomainInfo subDomInfo in this.m_getAccessCfgResponseAPI.SubDomainInfoList)
                {
                    string subDomainId = subDomInfo.SubDomainId;

                    // A sub-domain id that the grid does not know is skipped; later sub-domains in
                    // the response are still applied.
                    if (!this.subDomItemDic.ContainsKey(subDomainId))
                    {
                        continue;
                    }

                    // サブドメインの情報
                    SubDomDataItem subDomItem = this.subDomItemDic[subDomainId];

                    // アクセス媒体のすべてのチェックボックス活性化してクリア
                    int topIndex = subDomItem.TopIndex;
                    // With TopIndex 5, rows 5 and 6 are cleared and locked; with TopIndex 0, only
                    // row 0 is.
                    if (topIndex != 0)
                    {
                        this.dGdUserAccessCfg.Rows[topIndex].Cells[0].Value = 0;
                        this.dGdUserAccessCfg.Rows[topIndex].Cells[0].ReadOnly = true;
                        topIndex++;
                    }

                    this.dGdUserAccessCfg.Rows[topIndex].Cells[0].Value = 0;
                    this.dGdUserAccessCfg.Rows[topIndex].Cells[0].ReadOnly = true;

                    // 部署情報を設定
                    if (subDomItem.GroupGidexDic != null && subDomItem.VpnTermDic != null)
                    {
                        // Groups marked with IsChildGroup "1" are locked with OnOff false; the
                        // others are ticked with OnOff true and lock their own terminals, as
                        // groupAccessCtrl does for an edited group.
                        foreach (VPNManagementToolLib.DataModel.Auth.clsGroupInfo groupInfo in subDomInfo.GroupInfoList)
                        {
                            if (groupInfo.IsChildGroup != null && groupInfo.IsChildGroup == "1")
                            {
                                // 下位階層の部署        
                                this.groupAccessCtrl(subDomItem, groupInfo.GroupNo, true, true);
                            }
                            else
                            {
                                // 自分の部署
                                this.groupAccessCtrl(subDomItem, groupInfo.GroupNo, true, false);
                            }
                        }
                    }

                    // ユーザー情報のみを設定
                    if (subDomItem.VpnTermGindexDic != null)
                    {
                        // Runs after the groups, so a terminal listed here is ticked and unlocked
                        // with OnOff true even if a group applied above had locked it; ActiveIds
                        // with no row in VpnTermGindexDic are ignored.
                        foreach (VPNManagementToolLib.DataModel.Auth.clsVpnTermInfo vpnInfo in subDomInfo.VpnTermInfoList)
                        {
                            if (subDomItem.VpnTermGindexDic.ContainsKey(vpnInfo.ActiveId))
                            {
                                int index = subDomItem.VpnTermGindexDic[vpnInfo.ActiveId];

                                this.dGdUserAccessCfg.Rows[index].Cells[0].Value = true;
                                this.dGdUserAccessCfg.Rows[index].Cells[0].ReadOnly = false;
                                // OnOff must follow the tick because btnOK_Click reads only OnOff,
                                // never the cell value.
                                gridDataItemList[index].OnOff = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 設定のチェック状態をRTのbool型で返す
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool getCheckBoxValue(object obj)
        {
            // Normalises the different values a check cell can hold. 1, true and "1" give true; 0,
            // false, "True", null and any other type give false.
            if (obj == null)
            {
                return false;
            }

            if (obj is int)
            {
                return ((int?)obj == 1);
            }
            else if (obj is bool)
            {
                return ((bool?)obj == true);
            }
            else if (obj is string)
            {
                // The column's TrueValue, which a ticked check box cell commits under .NET.
                return ((string)obj == "1");
            }

            return false;
        }


        /// <summary>
        /// Updates one group row and the rows of its own terminals, keeping each OnOff flag in
        /// gridDataItemList in step with the lock state. onOff is the requested state, and
        /// isGroupTarget true means the group is a descendant reached from an ancestor's change
        /// rather than the row that was edited. A group number missing from GroupGidexDic changes
        /// nothing.
        /// </summary>
        private void groupAccessCtrl(SubDomDataItem subDomItem, string groupNo, bool onOff, bool isGroupTarget)
        {
            bool trueFalse = onOff;

            if (subDomItem.GroupGidexDic.ContainsKey(groupNo))
            {
                int index = subDomItem.GroupGidexDic[groupNo].Index;

                // A descendant under a ticked ancestor is locked with OnOff false, since the
                // ancestor covers it. When the ancestor is cleared, the descendant unlocks and its
                // own tick decides: trueFalse takes that value and its terminals follow it. For
                // example, if the descendant is still ticked, clearing the ancestor leaves its
                // OnOff true and its terminals locked.
                if (isGroupTarget)
                {
                    if (trueFalse)
                    {
                        this.dGdUserAccessCfg.Rows[index].Cells[0].ReadOnly = true;
                        gridDataItemList[index].OnOff = false;
                    }
                    else
                    {
                        this.dGdUserAccessCfg.Rows[index].Cells[0].ReadOnly = false;
                        trueFalse = getCheckBoxValue(dGdUserAccessCfg.Rows[index].Cells[0].Value);
                        gridDataItemList[index].OnOff = trueFalse;
                    }
                }
                else
                {
                    // Mono raises CellValueChanged even when an equal value is set again (.NET only on
                    // a change), which would call back here without end; so only a change is written.
                    if (trueFalse)
                    {
                        if (!Equals(this.dGdUserAccessCfg.Rows[index].Cells[0].Value, true))
                        {
                            this.dGdUserAccessCfg.Rows[index].Cells[0].Value = true;
                        }
                        this.dGdUserAccessCfg.Rows[index].Cells[0].ReadOnly = false;
                    }
                    else
                    {
                        if (!Equals(this.dGdUserAccessCfg.Rows[index].Cells[0].Value, 0))
                        {
                            this.dGdUserAccessCfg.Rows[index].Cells[0].Value = 0;
                        }
                        this.dGdUserAccessCfg.Rows[index].Cells[0].ReadOnly = false;
                    }

                    // For the edited group, OnOff simply follows the requested state.
                    gridDataItemList[index].OnOff = trueFalse;
                }

                // Restyles at once instead of waiting for the next RowPostPaint.
                changeViewCheckBoxCell(index);

                // VpnTermDic is keyed by group number, with terminals lacking one filed under the
                // empty string, so a group without terminals has no key and is skipped.
                if (subDomItem.VpnTermDic.ContainsKey(groupNo))
                {
                    foreach (VpnTermData vpnInfo in subDomItem.VpnTermDic[groupNo])
                    {
                        index = vpnInfo.ItemIndex;

                        // A group that is on covers its terminals, so they are locked and cleared.
                        // Unlocking takes their OnOff from their check box again, so an earlier
                        // individual choice comes back.
                        if (trueFalse)
                        {
                            this.dGdUserAccessCfg.Rows[index].Cells[0].ReadOnly = true;
                            gridDataItemList[index].OnOff = false;
                        }
                        else
                        {
                            this.dGdUserAccessCfg.Rows[index].Cells[0].ReadOnly = false;
                            gridDataItemList[index].OnOff = getCheckBoxValue(dGdUserAccessCfg.Rows[index].Cells[0].Value);
                        }

                        changeViewCheckBoxCell(index);
                    }
                }
            }
        }

        /// <summary>
        /// 編集内容を dataGridItem に作用させます
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="onOffObject"></param>
        private void dataGridItemUpdate(int rowIndex, object onOffObject)
        {
            bool trueFalse;
            // onOffObject must not be null, because ToString is called before any check. The text "1"
            // counts as checked, matching the column's TrueValue, so an int 1 also works; so does a
            // bool true, which Mono's check box cell commits (it has no TrueValue).
            string onOff = onOffObject.ToString();

            // A row index beyond the item list is ignored, leaving the grid value as edited.
            if (rowIndex >= gridDataItemList.Count)
            {
                return;
            }

            // Example: "1" or "True" gives true, and "0" or "False" gives false.
            if (onOff == "1" || onOff == bool.TrueString)
            {
                trueFalse = true;
            }
            else
            {
                trueFalse = false;
            }

            // Group rows cascade to descendants and terminals, and terminal rows only update their
            // own flag; any other kind, such as a sub-domain row, is ignored.
            switch (this.gridDataItemList[rowIndex].Kind)
            {
                case GROUP_KIND:
                    this.dataGridGroupItemUpdate(rowIndex, trueFalse);
                    break;

                case VPNTERM_KIND:
                    this.gridDataItemList[rowIndex].OnOff = trueFalse;
                    break;
            }
        }

        /// <summary>
        /// 部署情報を編集内容に更新します
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="trueFalse"></param>
        private void dataGridGroupItemUpdate(int rowIndex, bool trueFalse)
        {
            // Changes the edited group and every group row below it in the same sub-domain, up to
            // the next row at the same or a lower Level, treating those rows as its descendants.
            // Example: editing a Level 1 group in row 10, with group rows 11 (Level 2), 12 (Level
            // 3) and 13 (Level 1), updates rows 10, 11 and 12 and stops at 13. Terminal rows and
            // other sub-domains' rows in between are skipped, not treated as an end.
            GridDataItem gridData = this.gridDataItemList[rowIndex];
            SubDomDataItem subDomItem = this.subDomItemDic[gridData.SubDomainId];

            string idNo = gridData.IdNoData;

            // A group number without an entry in GroupGidexDic leaves everything unchanged.
            if (!subDomItem.GroupGidexDic.ContainsKey(idNo))
            {
                return;
            }

            int index = subDomItem.GroupGidexDic[idNo].Index;
            int level = subDomItem.GroupGidexDic[idNo].Level;

            int count = 0;
            // Starting at the edited row makes that row the first same-level match; count records
            // it so that only a second match ends the walk.
            for (int i = rowIndex; i < gridDataItemList.Count; i++)
            {
                GridDataItem gridDataA = this.gridDataItemList[i];

                if (gridDataA.Kind != GROUP_KIND ||
                        gridDataA.SubDomainId != gridData.SubDomainId)
                {
                    continue;
                }

                string idNoA = gridDataA.IdNoData;

                if (!subDomItem.GroupGidexDic.ContainsKey(idNoA))
                {
                    continue;
                }

                int indexA = subDomItem.GroupGidexDic[idNoA].Index;
                int levelA = subDomItem.GroupGidexDic[idNoA].Level;

                if (levelA == level)
                {
                    if (count != 0)
                    {
                        break;
                    }

                    count++;
                }
                else if (levelA < level)
                {
                    break;
                }

                // The edited group takes the requested state directly; descendants go through the
                // locking path of groupAccessCtrl.
                if (idNo == idNoA)
                {
                    this.groupAccessCtrl(subDomItem, idNoA, trueFalse, false);
                }
                else
                {
                    this.groupAccessCtrl(subDomItem, idNoA, trueFalse, true);
                }
            }
        }

        /// <summary>
        /// 見た目でセルに check-box が入っているのかどうかを解るようにします
        /// </summary>
        /// <param name="gridIndex"></param>
        private void changeViewCheckBoxCell(int gridIndex)
        {
            // Out-of-range indexes are ignored.
            if (gridIndex < 0 || gridIndex >= this.dGdUserAccessCfg.Rows.Count)
            {
                return;
            }

            DataGridViewCell cell = this.dGdUserAccessCfg.Rows[gridIndex].Cells[0];
            DataGridViewCheckBoxCell checkBoxCell = cell as DataGridViewCheckBoxCell;

            if (checkBoxCell != null)
            {
                // Editable boxes are drawn standard, and locked ones flat and gray, so a locked
                // row that still holds a tick looks different from an editable one.
                if (!cell.ReadOnly)
                {
                    checkBoxCell.FlatStyle = FlatStyle.Standard;
                    checkBoxCell.Style.ForeColor = Color.White;
                    checkBoxCell.Style.SelectionForeColor = Color.White;
                }
                else
                {
                    checkBoxCell.FlatStyle = FlatStyle.Flat;
                    checkBoxCell.Style.ForeColor = Color.DarkGray;
                    checkBoxCell.Style.SelectionForeColor = Color.Gray;
                }
            }
        }
        #endregion

        #region event
        /// <summary>
        /// 利用者アクセス媒体画面のロードイベント
        /// </summary>
        private void frmUserAccessCfg_Load(object sender, EventArgs e)
        {
            try
            {
                //
                // データグリッド要求
                //
                this.subDomainInfoList = ClsGroupCommon.getSubDomainInfoList(Context.UserContext.DomainName);
                                
                // 部署情報とユーザー情報
                foreach (clsGroupSubDomainInfo subDomInfo in subDomainInfoList)
                {
                    // サブドメインごと
                    string subDomainId = subDomInfo.SubDomainId;

                    Dictionary<string, List<VpnTermData>> vpnTermDic = new Dictionary<string, List<VpnTermData>>();
                    Dictionary<string, GroupIndexAndLevel> groupGindexDic = new Dictionary<string, GroupIndexAndLevel>();
                    Dictionary<string, int> vpnTermGindexDic = new Dictionary<string, int>();

                    // The item starts with both indexes at 0 and with GroupGidexDic and
                    // VpnTermGindexDic empty; only VpnTermDic is filled in this loop.
                    SubDomDataItem subDomDataItem = new SubDomDataItem(0, 0, vpnTermDic, groupGindexDic, vpnTermGindexDic);

                    // Read again for each sub-domain, so after the loop the field holds the last
                    // sub-domain's terminals.
                    this.vtermInfoList = ClsGroupCommon.getVtermInfoList(Context.UserContext.DomainName, subDomainId);

                    foreach (clsGroupVpnTermInfo vpnTermInfo in vtermInfoList)
                    {
                        VpnTermData vpnData = new VpnTermData(vpnTermInfo.ActiveId, vpnTermInfo.GroupNo, vpnTermInfo.TermName, 0);

                        // A terminal without a group number is filed under the empty-string key,
                        // so every terminal gets a dictionary key.
                        if (vpnTermInfo.GroupNo == null) { vpnTermInfo.GroupNo = ""; }

                        if (vpnTermDic.ContainsKey(vpnTermInfo.GroupNo))
                        {
                            vpnTermDic[vpnTermInfo.GroupNo].Add(vpnData);
                        }
                        else
                        {
                            List<VpnTermData> vpnTermDataList = new List<VpnTermData>();
                            vpnTermDataList.Add(vpnData);
                            vpnTermDic[vpnTermInfo.GroupNo] = vpnTermDataList;
                        }
                    }

                    // A repeated sub-domain id replaces the earlier item.
                    this.subDomItemDic[subDomainId] = subDomDataItem;
                }

                // DataGrid
                this.gridDataItemList = ClsGroupCommon.treeListGrid(Context.UserContext.DomainName,null, this.subDomItemDic);

                // Keeps the two designer columns, tick and name, to match the two values passed to
                // Rows.Add.
                this.dGdUserAccessCfg.ColumnCount = 2;

                foreach (ClsGroupCommon.GridDataItem gridData in gridDataItemList)
                {
                    // Rows are added in list order to an empty grid that cannot add rows by
                    // itself, so i equals the item's position in gridDataItemList, which every
                    // index lookup elsewhere depends on.
                    int i = dGdUserAccessCfg.Rows.Add(gridData.OnOff, gridData.Name);

                    this.dGdUserAccessCfg.Rows[i].Cells[1].ToolTipText = gridData.ToolTipName;

                    // Sub-domain rows act as headers: their tick is cleared and locked, and the
                    // item's ReadOnly copy matches.
                    if(gridData.Kind == SUBDOMAIN_KIND)
                    {
                        this.dGdUserAccessCfg.Rows[i].Cells[0].Value = 0;
                        this.dGdUserAccessCfg.Rows[i].Cells[0].ReadOnly = true;
                        gridData.ReadOnly = true;
                    }

                    // The Tag lets the ReadOnly helpers tell item rows apart from any others.
                    this.dGdUserAccessCfg.Rows[i].Tag = gridData;
                }
                
                //
                // 利用者アクセス媒体画面の表示設定
                //
                txtUserName.Text = this.UserInfo.FullName;

                // INIT_MODE reads the user's saved settings; the registration path keeps the
                // master check box value set by the constructor.
                if (m_UserRegistMode == INIT_MODE)
                {
                    //
                    // アクセス媒体画面からの利用を想定
                    //

                    VPNManagementToolLib.DataModel.Auth.clsUserInfo clsUserInfo = new VPNManagementToolLib.DataModel.Auth.clsUserInfo();
                    // Only UserId is filled in the request object sent to GetAccessCfg.
                    clsUserInfo.UserId = this.UserInfo.UserId;

                    m_getAccessCfgResponseAPI = Context.LibraryContext.Library.GetAccessCfg(Context.UserContext.DomainName, clsUserInfo);

                    // Success only when the response code equals the name of E0000000; any other
                    // code is shown, logged, and leaves the grid with its initial values.
                    if (m_getAccessCfgResponseAPI.Response.ResponseCode == EnumDatas.Types.ResponseCommon.E0000000.ToString())
                    {
                        // チェックボックス設定
                        if (m_getAccessCfgResponseAPI.VpnTermAccessCfg == "1")
                        {
                            this.chbAccessCfg.Checked = true;
                        }
                        else
                        {
                            this.chbAccessCfg.Checked = false;
                        }

                        setGridItemCheckBox();

                        // m_mode changes only after setGridItemCheckBox, so its value writes and
                        // the check box assignment above do not cascade.
                        m_mode = FIRST_MODE;

                        if (!chbAccessCfg.Checked)
                        {
                            // With the master box off, everything is locked and grayed, but ticks
                            // are kept so the loaded selection stays visible.
                            setAllReadOnlyState(!chbAccessCfg.Checked, false);
                        }
                    }
                    else
                    {
                        // On an error code m_mode stays INIT_MODE, so later ticks and master check
                        // box changes are not tracked in gridDataItemList.
                        string message = VPNManagementToolLib.DataAccess.ResponseMessageDA.GetMessage(m_getAccessCfgResponseAPI.ApiURL, m_getAccessCfgResponseAPI.Response.ResponseCode);

                        MessageBox.Show(message, Properties.Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        VPNManagementToolLib.Util.HandleLog4Net.WriteError(string.Format("[ERROR]Get Access Cfg message:{0}", message.Replace("\r\n", " ")));
                    }
                }
                else
                {
                    //
                    // 利用者登録からの利用を想定
                    //

                    m_mode = FIRST_MODE;

                    if (!chbAccessCfg.Checked)
                    {
                        setAllReadOnlyState(!chbAccessCfg.Checked, false);
                    }                    
                }
            }
            catch (Exception ex)
            {
                VPNManagementToolLib.Util.HandleLog4Net.WriteError("[ERROR]UserAccessCfg_Load", ex);
                // A grid that did not load fully is not offered for saving.
                MessageBox.Show(Properties.ErrorResource.Message_Error_Application, Properties.Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
        }

        /// <summary>
        /// フォームクローズイベント
        /// </summary>
        private void frmUserAccessCfg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Clicking btnOK already starts closing the modal dialog through the button's
            // DialogResult. When btnOK_Click kept the dialog open, m_OKClicked is set and
            // m_FormClose is not, so this close is cancelled once, and m_OKClicked is reset so
            // that a later close goes through.
            if (m_OKClicked && !m_FormClose)
            {
                m_OKClicked = false;

                e.Cancel = true;
            }
        }

        /// <summary>
        /// アクセス媒体制御チェックボックスの状態変更イベント
        /// </summary>
        private void chbAccessCfg_CheckedChanged(object sender, EventArgs e)
        {
            // Ignored until Load finishes, so the assignments made by the constructor and Load
            // have no effect here.
            if (m_mode < FIRST_MODE)
            {
                return;
            }
                
            if (chbAccessCfg.Checked)
            {
                // Ticking the master box unlocks every item row and keeps its ticks. Clearing it
                // locks the rows and clears every tick, which through CellValueChanged also sets
                // their OnOff flags false.
                setAllReadOnlyState(false, false);
            }
            else
            {
                setAllReadOnlyState(true, true);
            }
        }
        
        /// <summary>
        /// dataGridView 現在のセルが編集モードの場合にコンボボックスセルの値が変更される時に発生するイベント
        /// </summary>
        private void dGdUserAccessCfg_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A check box click normally stays uncommitted until the cell loses focus; committing
            // at once makes CellValueChanged fire on each click in column 0.
            if (this.dGdUserAccessCfg.CurrentCellAddress.X == 0 && this.dGdUserAccessCfg.IsCurrentCellDirty)
            {
                this.dGdUserAccessCfg.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void dGdUserAccessCfg_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // This also filters out the values written by Load and setGridItemCheckBox.
            if (m_mode < FIRST_MODE)
            {
                return;
            }

            try
            {
                if (e.ColumnIndex == 0)
                {
                    // Only the check column drives the selection; the name column is read-only.
                    dataGridItemUpdate(e.RowIndex, dGdUserAccessCfg[e.ColumnIndex, e.RowIndex].Value);
                }
            }
            catch(Exception ex)
            {
                // The exception is logged and swallowed, so the tick shown may then differ from
                // the row's OnOff flag.
                VPNManagementToolLib.Util.HandleLog4Net.WriteError("[ERROR]UserAccessCfg_CellValueChanged", ex);
            }
        }

        /// <summary>
        /// dataGridView 行が再描画されるときに発生するイベント(毎回)
        /// </summary>
        private void dGdUserAccessCfg_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // Runs on each repaint, so check box styles follow ReadOnly changes made anywhere,
            // including by setAllReadOnlyState and setGridItemCheckBox.
            changeViewCheckBoxCell(e.RowIndex);
        }

        /// <summary>
        /// アクセス媒体情報を真っ新で作成する。
        /// 
        /// "新規ユーザー登録"画面など、空のデータを利用する(し続ける)場合に使用する。
        /// </summary>
        /// <returns></returns>
        public static List<VPNManagementToolLib.DataModel.Auth.clsAccessSubDomainInfo> createEmptyAccessSubDomainInfoList()
        {
            // サブドメイン情報
            List<ClsGroupCommon.clsGroupSubDomainInfo> subDomainInfoList = ClsGroupCommon.getSubDomainInfoList(Context.UserContext.DomainName);

            // サブドメインごとの空のアクセス情報を作成する.
            List<VPNManagementToolLib.DataModel.Auth.clsAccessSubDomainInfo> accessSubDomainInfoList = new List<VPNManagementToolLib.DataModel.Auth.clsAccessSubDomainInfo>();

            foreach (ClsGroupCommon.clsGroupSubDomainInfo subDomainInfo in subDomainInfoList)
            {
                VPNManagementToolLib.DataModel.Auth.clsAccessSubDomainInfo accessSubDomainInfo = new VPNManagementToolLib.DataModel.Auth.clsAccessSubDomainInfo();
                accessSubDomainInfo.SubDomainId = subDomainInfo.SubDomainId;
                accessSubDomainInfo.GroupInfoList = new List<VPNManagementToolLib.DataModel.Auth.clsGroupInfo>();
                accessSubDomainInfo.VpnTermInfoList = new List<VPNManagementToolLib.DataModel.Auth.clsVpnTermInfo>();

                accessSubDomainInfoList.Add(accessSubDomainInfo);
            }

            return accessSubDomainInfoList;
        }


        /// <summary>
        /// OKボタンクリックイベント
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Both flags are set first; every path that keeps the dialog open resets m_FormClose
            // to false, which is how frmUserAccessCfg_FormClosing tells success from failure.
            m_OKClicked = true;
            m_FormClose = true;

            try
            {
                // アクセス設定の更新用
                Exception setUserAccessCfgException = null;
                VPNManagementToolLib.DataModel.Auth.clsUserInfo clsUserId = new VPNManagementToolLib.DataModel.Auth.clsUserInfo();
                clsUserId.UserId = this.UserInfo.UserId;

                List<VPNManagementToolLib.DataModel.Auth.clsAccessSubDomainInfo> accessSubDomainInfoList = new List<VPNManagementToolLib.DataModel.Auth.clsAccessSubDomainInfo>();


                // VPN
                if (chbAccessCfg.Checked)
                {
                    // Taken from the master box even when it is off; the selected groups and
                    // terminals are still collected below.
                    m_vpnAccessCfg = "1";
                }
                else
                {
                    m_vpnAccessCfg = "0";
                }


                // API引数にするサブドメインでループ.
                foreach (ClsGroupCommon.clsGroupSubDomainInfo subDomInfo in subDomainInfoList)
                {
                    // 利用しているサブドメインの情報
                    VPNManagementToolLib.DataModel.Auth.clsAccessSubDomainInfo accessSubDomainInfo = new VPNManagementToolLib.DataModel.Auth.clsAccessSubDomainInfo();

                    // ドメインのサブドメインごと
                    string subDomainId = subDomInfo.SubDomainId;
                    accessSubDomainInfo.SubDomainId = subDomainId;

                    // 上記サブドメインで利用しているチェックなどのあれこれ
                    SubDomDataItem subDomItem = this.subDomItemDic[subDomainId];


                    // サブドメイン中の部署
                    List<VPNManagementToolLib.DataModel.Auth.clsGroupInfo> groupInfoList = new List<VPNManagementToolLib.DataModel.Auth.clsGroupInfo>();

                    // Only groups with OnOff true are sent. A group locked under a ticked ancestor
                    // has OnOff false, so a ticked parent is sent without its descendants: with
                    // parent 10 ticked and child 20 locked under it, only 10 is listed.
                    foreach (KeyValuePair<string, GroupIndexAndLevel> kv in subDomItem.GroupGidexDic)
                    {
                        // get グリッドで操作した情報
                        int index = kv.Value.Index;

                        if (this.gridDataItemList[index].OnOff)
                        {
                            // 部署が入っているものだけ
                            VPNManagementToolLib.DataModel.Auth.clsGroupInfo groupInfo = new VPNManagementToolLib.DataModel.Auth.clsGroupInfo();
                            groupInfo.GroupNo = kv.Key;

                            groupInfoList.Add(groupInfo);
                        }
                    }

                    accessSubDomainInfo.GroupInfoList = groupInfoList;


                    // サブドメイン中の個人
                    List<VPNManagementToolLib.DataModel.Auth.clsVpnTermInfo> vpnTermInfoList = new List<VPNManagementToolLib.DataModel.Auth.clsVpnTermInfo>();

                    // Terminals of a group that is being sent are left out because the group
                    // covers them. In every other group, including the empty-string key for
                    // terminals without one, only terminals with OnOff true are sent.
                    foreach (KeyValuePair<string, List<VpnTermData>> kv in subDomItem.VpnTermDic)
                    {
                        string groupNo = kv.Key;

                        // 追加した部署配下のユーザーではないこと
                        if (groupInfoList.FindIndex(delegate (VPNManagementToolLib.DataModel.Auth.clsGroupInfo x)
                                                                                { return x.GroupNo == groupNo; }) < 0)
                        {
                            // フォルダにあるユーザーの一覧
                            foreach (VpnTermData vpnTermData in kv.Value)
                            {
                                // 個人の自分のチェック
                                int index = vpnTermData.ItemIndex;

                                if (gridDataItemList[index].OnOff)
                                {
                                    // チェックしてあるものだけ
                                    VPNManagementToolLib.DataModel.Auth.clsVpnTermInfo vpnTermInfo = new VPNManagementToolLib.DataModel.Auth.clsVpnTermInfo();
                                    vpnTermInfo.ActiveId = vpnTermData.ActiveId;

                                    vpnTermInfoList.Add(vpnTermInfo);
                                }
                            }
                        }
                    }

                    accessSubDomainInfo.VpnTermInfoList = vpnTermInfoList;

                    accessSubDomainInfoList.Add(accessSubDomainInfo);
                }

                //
                // 利用者アクセス媒体の書き込み
                // ※利用者情報の書き込み時に同時に行うので更新ボタンなどで書く必要なし
                //
                if (m_UserRegistMode == FIRST_MODE)
                {
                    // 利用者登録から呼ばれた場合
                    m_accessSubDomainInfoList.Clear();
                    m_accessSubDomainInfoList.AddRange(accessSubDomainInfoList);
                }
                else
                {
                    // アクセス媒体設定画面から呼ばれた場合
                    if (MessageBox.Show(this, Properties.Resources.Message_UserAccessCfg,
                        Properties.Resources.SystemName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        m_FormClose = false;
                        m_mode = FIRST_MODE;

                        return;
                    }

                    using (MimeTra.WaitForm waitForm = new MimeTra.WaitForm(MimeTra.WaitForm.Fadein.Slow, MimeTra.WaitForm.Frame.Message))
                    {
                        // The API call runs in the delegate given to ShowWaitForm. An exception is
                        // captured rather than thrown, and both the exception and the response are
                        // checked after ShowWaitForm returns.
                        waitForm.ShowWaitForm(this, Properties.Resources.ProcMsg_Begin, new MethodInvoker(delegate ()
                        {
                            try
                            {
                                m_setAccessCfgResponseAPI = Context.LibraryContext.Library.SetAccessCfg(
                                    Context.UserContext.DomainName, clsUserId, m_vpnAccessCfg, accessSubDomainInfoList);
                            }
                            catch (Exception ex)
                            {
                                setUserAccessCfgException = ex;
                            }
                        }
                        ));

                        // The exception is tested first, so the response is not read when the call
                        // threw and the response may be unassigned.
                        if (setUserAccessCfgException != null || m_setAccessCfgResponseAPI.Response.ResponseCode != EnumDatas.Types.ResponseCommon.E0000000.ToString())
                        {
                            // An error code is shown as a warning with the API's message; an
                            // exception gets a generic error message, and its details go to the
                            // log.
                            if (setUserAccessCfgException == null)
                            {
                                string message = VPNManagementToolLib.DataAccess.ResponseMessageDA.GetMessage(m_setAccessCfgResponseAPI.ApiURL, m_setAccessCfgResponseAPI.Response.ResponseCode);

                                MessageBox.Show(message, Properties.Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                VPNManagementToolLib.Util.HandleLog4Net.WriteError(string.Format("[ERROR]UserAccessCfg Setting message:{0}", message.Replace("\r\n", " ")));
                            }
                            else
                            {
                                MessageBox.Show(Properties.ErrorResource.Message_NewUserAccessCfg_SettingError, Properties.Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                VPNManagementToolLib.Util.HandleLog4Net.WriteError("[ERROR]UserAccessCfg", setUserAccessCfgException);
                            }

                            // The dialog stays open, so the user can try again or cancel.
                            m_FormClose = false;
                            m_mode = FIRST_MODE;

                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An unexpected exception is logged and the dialog stays open, as after a failed save.
                VPNManagementToolLib.Util.HandleLog4Net.WriteError("[ERROR]UserAccessCfg_btnOK", ex);
                m_FormClose = false;
                m_mode = FIRST_MODE;

                return;
            }

            // 後処理
            m_FormClose = true;
            m_mode = FIRST_MODE;

            // ダイアログクローズ
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        /// <summary>
        /// キャンセルボタンクリックイベント
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting m_FormClose lets the close through. The Esc key also reaches this handler,
            // because btnCancel is the form's CancelButton.
            m_FormClose = true;
            m_mode = FIRST_MODE;

            // ダイアログクローズ
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }
        #endregion
    }
}
