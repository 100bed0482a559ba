/*
 * Shows a dialog that searches either administration-operation logs or VPN connection logs for the
 * current domain, lists the results in one of two grids and can export the visible grid to a CSV
 * file. Load fetches users and VPN terminals and keeps the responses. It builds name lists whose
 * first entry is an "all" choice, so a combo index n above 0 maps to element n-1 of the matching
 * response list. Search builds a clsLogInfo request from the date range, operation codes and
 * target filters, calls GetLogInfo under a wait form, and turns each raw log field list into one
 * grid row through GetAdminLogStr or GetVpnConnLogStr. m_LogDiv must be set in Load before any
 * handler indexes it with cmbLogKind.SelectedIndex. The scaled header fonts created in Load are
 * disposed in FormClosed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MimeTra;
using VPNManagementTool;
using VPNManagementTool.Context;
using VPNManagementTool.EnumDatas;
using VPNManagementToolLib;
using VPNManagementToolLib.DataAccess;
using VPNManagementToolLib.DataModel.Auth;
using VPNManagementToolLib.Util;
using ErrorResource = VPNManagementTool.Properties.ErrorResource;
using Resources = VPNManagementTool.Properties.Resources;
using Settings = VPNManagementTool.Properties.Settings;

namespace VPNManagementTool
{
    public partial class frmLogInformation : Form
    {
        #region Private Member
        /// <summary>
        /// Response of the last search; its ResponseCode, LogList and ApiURL are read after the
        /// wait form has finished.
        /// </summary>
        private GetLogInfoResponse m_GetLogInfoAPI;

        /// <summary>
        /// ユーザ取得要求投げ
        /// </summary>
        private GetUserResponse m_GetUserAPI = null;

        /// <summary>
        /// VPN端末取得要求投げ
        /// </summary>
        private GetVPNTermResponse m_GetVPNTermAPI = null;

        /// <summary>
        /// Request rebuilt from scratch on every search, so no filter from a previous search
        /// carries over.
        /// </summary>
        private clsLogInfo m_LogInfo;
        /// <summary>
        /// Operation codes for the current search; the whole list is assigned to
        /// m_LogInfo.LogOpeList.
        /// </summary>
        private List<clsLogInfo.LogOpe> m_LogOpe;
        /// <summary>
        /// Target filters sent with the request; each is left empty when the "all" entry or a user
        /// type of 0 is selected.
        /// </summary>
        private List<clsVpnTermInfo> m_VpnTermInfo;
        private List<clsUserInfo> m_UserInfo;

        /// <summary>
        /// Maps cmbLogKind indexes to log divisions and must stay index-aligned with the combo's
        /// items: two elements (ADM, VPN) normally, one (VPN) when the combo's first item is
        /// removed in Load.
        /// </summary>
        private clsLogInfo.LogDiv[] m_LogDiv;

        /// <summary>
        /// Display names for admin operations; element 0 is the "all" entry and element i+1 names
        /// m_opeTypeAdm[i]. GetOperationStr and the search code rely on this order, so both arrays
        /// must change together.
        /// </summary>
        private string[] m_strAdmItems = new string[] {
            Resources.LogAdmItemName_All,
            Resources.LogAdmItemName_RegistUser,
            Resources.LogAdmItemName_DeleteUser,
            Resources.LogAdmItemName_RegistAccessPoint,
            Resources.LogAdmItemName_DeleteAccessPoint,
            Resources.LogAdmItemName_RegistVPNTerm,
            Resources.LogAdmItemName_DeleteVPNTerm,
            Resources.LogAdmItemName_RegistGroup,
            Resources.LogAdmItemName_DeleteGroup,
            Resources.LogAdmItemName_RegistUserAccessSetting};

        /// <summary>
        /// Admin operation codes, one fewer than m_strAdmItems; combo index n above 0 selects
        /// element n-1.
        /// </summary>
        private clsLogInfo.LogOpe[] m_opeTypeAdm = new clsLogInfo.LogOpe[] {
            clsLogInfo.LogOpe.UREG, clsLogInfo.LogOpe.UDEL,
            clsLogInfo.LogOpe.AREG, clsLogInfo.LogOpe.ADEL,
            clsLogInfo.LogOpe.TREG, clsLogInfo.LogOpe.TDEL,
            clsLogInfo.LogOpe.GREG, clsLogInfo.LogOpe.GDEL, clsLogInfo.LogOpe.PREG };

        /// <summary>
        /// VPN operation names, with "all" at index 0 and element i+1 naming m_opeTypeVpn[i].
        /// </summary>
        private string[] m_strVpnItems = new string[] {
            Resources.LogVpnItemName_All,
            Resources.LogVpnItemName_UserStart,
            Resources.LogVpnItemName_UserEnd,
            Resources.LogVpnItemName_VPNTermStart,
            Resources.LogVpnItemName_VPNTermEnd};

        /// <summary>
        /// VPN codes; the operation handler and search index this with the combo index minus 1.
        /// </summary>
        private clsLogInfo.LogOpe[] m_opeTypeVpn = new clsLogInfo.LogOpe[] {
            clsLogInfo.LogOpe.UVNS, clsLogInfo.LogOpe.UVNE,
            clsLogInfo.LogOpe.TVNS, clsLogInfo.LogOpe.TVNE };

        /// <summary>
        /// Element 0 is the "all" entry, followed by "FullName/UserId" for each user in the order
        /// of m_GetUserAPI.UserInfoList, which keeps combo index n pointing to UserInfoList[n-1].
        /// </summary>
        private List<string> m_strUserName = new List<string>();

        /// <summary>
        /// Same layout for terminals as "TermName/ActiveId", in the order of
        /// m_GetVPNTermAPI.VpnTermInfoList.
        /// </summary>
        private List<string> m_strTermName = new List<string>();

        /// <summary>
        /// 日付及び時刻の表示形式
        /// </summary>
        private string localTimeFormat;

        /// <summary>
        /// Upper limit in pixels for the drop-down width computed by dropDownWidth.
        /// </summary>
        private const int MAX_DROP_DOWN_WIDTH = 430;
        /// <summary>
        /// Factor applied to the grids' font size for headers and rows; for example, a 9-point grid
        /// font becomes 7.2 points.
        /// </summary>
        private const float LOG_LIST_FONT_SCALE = 0.8f;
        /// <summary>
        /// Original header fonts, put back in FormClosed so the scaled fonts can be disposed while
        /// no grid header style still refers to them.
        /// </summary>
        private Font dgvLogVpnConnFontOld = null;
        private Font dgvLogManageFontOld = null;
        #endregion

        #region Constructor
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmLogInformation()
        {
            // Must run first, because it creates the picker and sets its designer value, which the
            // next line overwrites.
            InitializeComponent();
            dtpLogDate.Value = DateTime.Today;    // ネット未取得の場合を考慮して、フォームのロードではなく、コンストラクタで初期化
            // Chooses a year-first display format only when the UI culture equals the specific
            // culture created from "ja"; any other UI culture gets day-first. GetLocalTimeStr uses
            // the chosen format for every log time.
            if (System.Threading.Thread.CurrentThread.CurrentUICulture.Equals(CultureInfo.CreateSpecificCulture("ja")))
            {
                localTimeFormat = "yyyy/MM/dd HH:mm:ss";
            }
            else
            {
                localTimeFormat = "dd/MM/yyyy HH:mm:ss";
            }
        }
        #endregion

        #region EventHandler
        /// <summary>
        /// ログ情報フォームのロード
        /// </summary>
        private void frmLogInformation_Load(object sender, EventArgs e)
        { 
            // ユーザがシステム管理者でない場合、接続ログのみ
            if (UserContext.UserInfo.PermType == "102")
            {
                // When the permission type is "102", the combo's first item is removed so its
                // single remaining item lines up with this one-element array.
                m_LogDiv = new clsLogInfo.LogDiv[1];
                m_LogDiv[0] = clsLogInfo.LogDiv.VPN;
                cmbLogKind.Items.RemoveAt(0);
                // Setting the index raises cmbLogKind_SelectedIndexChanged, which reads m_LogDiv,
                // so the array has to be assigned before this line.
                cmbLogKind.SelectedIndex = 0;
                cmbLogKind.Enabled = false;                 // ユーザはコンボボックスを操作できない
            }
            else
            {
                // Two elements that match the combo's two designer items in order.
                m_LogDiv = new clsLogInfo.LogDiv[2];
                m_LogDiv[0] = clsLogInfo.LogDiv.ADM;
                m_LogDiv[1] = clsLogInfo.LogDiv.VPN;
                cmbLogKind.SelectedIndex = 0;
            }
            // Both lists are rebuilt with the "all" entry first, which the index-minus-one lookups
            // in btnSearch_Click depend on.
            m_strUserName.Clear();
            m_strTermName.Clear();
            m_strUserName.Add(Resources.LogUserName_All);
            m_strTermName.Add(Resources.LogVPNTermName_All);

            // ユーザ取得API
            try
            {
                // On failure a message is shown and loading continues; the list then keeps only
                // the "all" entry plus any names added before the exception.
                m_GetUserAPI = LibraryContext.Library.GetUser(UserContext.DomainName, null);
                foreach (clsUserInfo oInfo in m_GetUserAPI.UserInfoList)
                {
                    m_strUserName.Add(oInfo.FullName + "/" + oInfo.UserId);
                }
            }
            catch (Exception ex)
            {
                // DM:DomainTree情報取得:エラー
                MessageBox.Show(ErrorResource.Status_GetDomainTreeInfoException, Resources.SystemName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                HandleLog4Net.WriteError("[ERROR]GetUser", ex);
            }

            // VPN端末取得API
            try
            {
                // Asks for every VPN terminal of the domain; failures are handled the same way as
                // for users.
                m_GetVPNTermAPI = LibraryContext.Library.GetVPNTerm(UserContext.DomainName, 
                    GetVPNTermRequest.enumQueryType.AllVpnTerm, null, null);
                foreach (clsVpnTermInfo oInfo in m_GetVPNTermAPI.VpnTermInfoList)
                {
                    m_strTermName.Add(oInfo.TermName + "/" + oInfo.ActiveId);
                }
            }
            catch (Exception ex)
            {
                // DM:DomainTree情報取得:エラー
                MessageBox.Show(ErrorResource.Status_GetDomainTreeInfoException, Resources.SystemName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                HandleLog4Net.WriteError("[ERROR]GetVPNTerm", ex);
            }

            // Replaces the designer's placeholder items with the fetched names.
            cmbOpeUserName.Items.Clear();
            foreach (string strName in m_strUserName)
            {
                cmbOpeUserName.Items.Add(strName);
            }
            cmbOpeUserName.SelectedIndex = 0;
            // Widens only the drop-down list, not the combo itself, so long names stay readable.
            cmbOpeUserName.DropDownWidth = dropDownWidth(cmbOpeUserName);

            // CSV出力用の列をクローン(ユーザには不要な列も含むので、動的にクローンを作成)
            DataGridViewColumn dgvcSendDataSize = (DataGridViewColumn)dgvLogVpnConn.Columns["vpnSendDataSize"].Clone();
            // The clones keep the header text but get new names. They are appended after the seven
            // designer columns and so take column indexes 7 and 8. Those positions receive the raw
            // byte counts at ret[7] and ret[8] from GetVpnConnLogStr.
            DataGridViewColumn dgvcRecvDataSize = (DataGridViewColumn)dgvLogVpnConn.Columns["vpnRecvDataSize"].Clone();
            dgvcSendDataSize.Name = "vpnSendDataSizeRaw";
            dgvcSendDataSize.Visible = false;
            // The hidden columns stay in Columns, so the CSV export writes them while skipping the
            // formatted size columns.
            dgvLogVpnConn.Columns.Add(dgvcSendDataSize);
            dgvcRecvDataSize.Name = "vpnRecvDataSizeRaw";
            dgvcRecvDataSize.Visible = false;
            dgvLogVpnConn.Columns.Add(dgvcRecvDataSize);

            //-----------------------------------------------------------------------------
            // ログ表示開始日時にあわせて
            // ログ表示終了日時の入力範囲を決める
            //-----------------------------------------------------------------------------
            initializeDateTimeTo();

            //-----------------------------------------------------------------------------
            // 末尾3桁ばっさをフォントスケーリングで実装し、GUI定義(.Designer.cs)に焼き込むことをすると、
            // ブランチを分けてのメンテナンスが難しくなる可能性があるため、
            // ランタイムで装飾情報を置き換えることにする。
            //
            // ただし、Designerで見た目の調整を行った後は、この処理で調整したスケーリングを再実装する必要がある。
            //-----------------------------------------------------------------------------
            // 一覧のヘッダフォントをスケーリングして、見切れ対策
            dgvLogVpnConnFontOld = dgvLogVpnConn.ColumnHeadersDefaultCellStyle.Font;
            // A new Font is created rather than reused. btnSearch_Click also assigns this same
            // object to each row's style, and FormClosed disposes it.
            dgvLogVpnConn.ColumnHeadersDefaultCellStyle.Font
                = new Font(dgvLogVpnConn.Font.Name, dgvLogVpnConn.Font.Size * LOG_LIST_FONT_SCALE);
            // 将来、改行対応を行うことになったときに、改行してしまわないように、一行に強制
            dgvLogVpnConn.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;

            // The admin grid is scaled too, even when only the VPN kind is available, so
            // FormClosed can treat both grids the same way.
            dgvLogManageFontOld = dgvLogManage.ColumnHeadersDefaultCellStyle.Font;
            dgvLogManage.ColumnHeadersDefaultCellStyle.Font
                = new Font(dgvLogManage.Font.Name, dgvLogManage.Font.Size * LOG_LIST_FONT_SCALE);
            dgvLogManage.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
        }

        /// <summary>
        /// ログ取得開始時間の変更時イベント
        /// </summary>
        private void dtpLogDate_ValueChanged(object sender, EventArgs e)
        {
            // Recomputes the end picker's allowed range each time the start date changes.
            initializeDateTimeTo();
        }

        /// <summary>
        /// Limits dtpLogDateTo to the start date through start plus MaxLogDateInterval-1 days, so
        /// the search covers at most MaxLogDateInterval days counting both ends. For example, a
        /// setting of 31 allows an end up to 30 days after the start.
        /// </summary>
        private void initializeDateTimeTo()
        {
            //-----------------------------------------------------------------------------
            // ログ表示開始日時から、最大ログ出力範囲を設定する
            //-----------------------------------------------------------------------------
            int nMaxLogDateInterval = Settings.Default.MaxLogDateInterval;

            // A setting of 0 is not decremented, so the allowed range collapses to the start day
            // alone.
            if (nMaxLogDateInterval > 0)
            {
                nMaxLogDateInterval--; // 始まりの日も含むので、1減らす
            }

            DateTime dtpBegin = dtpLogDate.Value.Date;
            DateTime dtAddNewDateTime = new DateTime(dtpBegin.Ticks);
            DateTime dtpEnd = dtAddNewDateTime.AddDays(nMaxLogDateInterval);

            //-----------------------------------------------------------------------------
            // 現在の最終日の表示設定状態により、入れ替えを行う。
            // 始まりの日時の変更が行われてもコントロールが死なないようにする。
            //-----------------------------------------------------------------------------
            if (dtpLogDateTo.MinDate >= dtpEnd)
            {
                // Moving the window earlier: lowering MinDate first means MinDate never passes
                // MaxDate, because DateTimePicker rejects a MinDate above MaxDate and a MaxDate
                // below MinDate.
                dtpLogDateTo.MinDate = dtpBegin;
                dtpLogDateTo.MaxDate = dtpEnd;
            }
            else
            {
                // Moving the window later: raising MaxDate first keeps MinDate at or below MaxDate
                // throughout.
                dtpLogDateTo.MaxDate = dtpEnd;
                dtpLogDateTo.MinDate = dtpBegin;
            }
        }

        /// <summary>
        /// DropDownの幅の計算
        /// </summary>
        private int dropDownWidth(ComboBox cmb)
        {
            // Measures each item's display text in the combo's font, keeps the widest, and adds
            // room for a vertical scrollbar. For example, 250 px plus a 17 px scrollbar gives 267;
            // 420 plus 17 gives 437, which is capped to 430.
            int maxWidth = 0;
            int tmpWidth;
            
            foreach (object item in cmb.Items)
            {
                tmpWidth = TextRenderer.MeasureText(cmb.GetItemText(item), cmb.Font).Width;
                if (tmpWidth > maxWidth)
                {
                    maxWidth = tmpWidth;
                }
            }
            maxWidth += SystemInformation.VerticalScrollBarWidth;
            if (maxWidth > MAX_DROP_DOWN_WIDTH)
            { 
                return MAX_DROP_DOWN_WIDTH;
            } 
            else
            {
                return maxWidth;
            }
        }
        /// <summary>
        /// ログ種別選択状態変更時イベント
        /// </summary>
        private void cmbLogKind_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds the operation choices for the selected kind and switches panel and grid
            // visibility between the admin and VPN views.
            string[] strLogAdminItems = this.m_strAdmItems;
            string[] strLogVpnItems = this.m_strVpnItems;
            cmbLogOperation.Items.Clear();
            // Index into m_LogDiv; this only works while the combo items and the array stay
            // aligned.
            if (m_LogDiv[cmbLogKind.SelectedIndex] == clsLogInfo.LogDiv.ADM)
            {
                // 「すべて」を追加
                foreach (string strOpeItem in strLogAdminItems)
                {
                    cmbLogOperation.Items.Add(strOpeItem);
                }
                // Raises cmbLogOperation_SelectedIndexChanged, which does nothing for the ADM
                // kind.
                cmbLogOperation.SelectedIndex = 0;
                pnlManage.Visible = true;
                pnlVpnConn.Visible = false;
                dgvLogManage.Visible = true;
                dgvLogVpnConn.Visible = false;
            }
            else
            {
                // A previous operation choice may have locked the user type, so it is unlocked
                // before the list is refilled.
                cmbVPNUserType.Enabled = true;
                // 「すべて」を追加
                foreach (string strOpeItem in strLogVpnItems)
                {
                    cmbLogOperation.Items.Add(strOpeItem);
                }
                // Choosing "all" here also lets the operation handler re-enable the user type
                // combo.
                cmbLogOperation.SelectedIndex = 0;
                pnlManage.Visible = false;
                pnlVpnConn.Visible = true;
                // Resets the target to the "all" type; when this changes the index, its handler
                // clears and disables the name combo.
                cmbVPNUserType.SelectedIndex = 0;
                dgvLogManage.Visible = false;
                dgvLogVpnConn.Visible = true;
            }

            cmbLogOperation.DropDownWidth = this.dropDownWidth(cmbLogOperation);
        }

        /// <summary>
        /// 操作選択状態変更時イベント
        /// </summary>
        private void cmbLogOperation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the VPN kind ties operations to a target type; admin operations leave the
            // filters alone.
            if (m_LogDiv[cmbLogKind.SelectedIndex] == clsLogInfo.LogDiv.VPN)
            {
                if (cmbLogOperation.SelectedIndex > 0)
                {
                    // Index 1 of the combo is m_opeTypeVpn[0], because index 0 is "all".
                    clsLogInfo.LogOpe nOpe = m_opeTypeVpn[cmbLogOperation.SelectedIndex - 1];
                    if (nOpe == clsLogInfo.LogOpe.UVNE || nOpe == clsLogInfo.LogOpe.UVNS)
                    {
                        // User start/end operations force user type 1, whose handler fills the
                        // name combo with users. The type is then locked so the filter cannot
                        // contradict the operation.
                        cmbVPNUserType.SelectedIndex = 1;
                        cmbVPNUserType.Enabled = false;
                    }
                    else if (nOpe == clsLogInfo.LogOpe.TVNE || nOpe == clsLogInfo.LogOpe.TVNS)
                    {
                        // Terminal start/end operations force type 2, which fills the name combo
                        // with terminals, and lock it.
                        cmbVPNUserType.SelectedIndex = 2;
                        cmbVPNUserType.Enabled = false;
                    }
                    else
                    {
                        cmbVPNUserType.Enabled = true;
                    }
                }
                else
                {
                    // "All" operations let the user pick any target type again.
                    cmbVPNUserType.Enabled = true;
                }
            }
        }

        /// <summary>
        /// 対象ユーザ選択状態変更時イベント
        /// </summary>
        private void cmbOpeUserName_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// ユーザ種別選択状態変更時イベント
        /// </summary>
        private void cmbVPNUserType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Type 0 means no target filter, so the name combo is emptied and disabled; types 1
            // and 2 fill it from the user or terminal list.
            if (cmbVPNUserType.SelectedIndex == 0)
            {
                cmbVPNUserName.Items.Clear();
                cmbVPNUserName.Enabled = false;
            }
            else if (cmbVPNUserType.SelectedIndex == 1)
            {
                cmbVPNUserName.Items.Clear();
                cmbVPNUserName.Enabled = true;
                foreach (string strName in m_strUserName)
                {
                    cmbVPNUserName.Items.Add(strName);
                }
                // Starts on the "all" entry, so search applies no name filter until the user picks
                // one.
                cmbVPNUserName.SelectedIndex = 0;
            }
            else if (cmbVPNUserType.SelectedIndex == 2)
            {
                cmbVPNUserName.Items.Clear();
                cmbVPNUserName.Enabled = true;
                foreach (string strName in m_strTermName)
                {
                    cmbVPNUserName.Items.Add(strName);
                }
                cmbVPNUserName.SelectedIndex = 0;
            }

            // Recomputed after each refill, since users and terminals have different name lengths.
            cmbVPNUserName.DropDownWidth = this.dropDownWidth(cmbVPNUserName);
        }

        /// <summary>
        /// 対象ユーザ選択状態変更時イベント
        /// </summary>
        private void cmbVPNUserName_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// ログ検索ボタン押下時イベント
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Request state is recreated on every click, so each search is built only from the
            // current control values.
            m_LogInfo = new clsLogInfo();
            m_LogOpe = new List<clsLogInfo.LogOpe>();
            m_VpnTermInfo = null;
            m_UserInfo = null;

            // Only the date parts are used; each picker's time of day is discarded.
            DateTime dtpBegin = dtpLogDate.Value.Date;
            DateTime dtpEnd = dtpLogDateTo.Value.Date;

            //-----------------------------------------------------------------------------
            // 本システムで定義する日時の保存形式は国際標準であるUTC時刻が標準であるため、
            // UTCへ変換を行っておく。
            //-----------------------------------------------------------------------------
            DateTime dtpBeginUtc = TimeZoneInfo.ConvertTimeToUtc(dtpBegin, TimeZoneInfo.Local);
            DateTime dtpEndUtc = TimeZoneInfo.ConvertTimeToUtc(dtpEnd, TimeZoneInfo.Local);

            // The start is local midnight of the start day expressed in UTC as yyyyMMddHHmmss. At
            // a local offset of +09:00, local 00:00 becomes 15:00 UTC on the previous day.
            m_LogInfo.BeginDate = dtpBeginUtc.ToString("yyyyMMddHHmmss");
            // Adding one day and subtracting one second gives local 23:59:59 of the end day in
            // UTC, so the whole end day is included. At +09:00 this is 14:59:59 UTC on the end
            // day.
            m_LogInfo.EndDate = dtpEndUtc.AddDays(1).AddSeconds(-1).ToString("yyyyMMddHHmmss");
            m_UserInfo = new List<clsUserInfo>();
            m_VpnTermInfo = new List<clsVpnTermInfo>();

            //-----------------------------------------------------------------------------
            // 対象ユーザを決める
            //-----------------------------------------------------------------------------
            if (m_LogDiv[cmbLogKind.SelectedIndex] == clsLogInfo.LogDiv.ADM)
            {
                // Name combo index n maps to UserInfoList[n-1], because m_strUserName was built
                // from the same response with "all" in front.
                if (cmbOpeUserName.SelectedIndex != 0)
                {
                    //取得したユーザ情報から対象ユーザ情報を取得する
                    m_UserInfo.Add(m_GetUserAPI.UserInfoList[cmbOpeUserName.SelectedIndex - 1]);
                }
            }
            else
            {
                // In the VPN view, user type 1 filters by a user and type 2 by a terminal; type 0
                // leaves both filter lists empty.
                if (cmbVPNUserType.SelectedIndex == 1)
                {
                    if (cmbVPNUserName.SelectedIndex != 0)
                    {
                        //取得したユーザ情報から対象ユーザ情報を取得する
                        m_UserInfo.Add(m_GetUserAPI.UserInfoList[cmbVPNUserName.SelectedIndex - 1]);
                    }
                }
                else if (cmbVPNUserType.SelectedIndex == 2)
                {
                    if (cmbVPNUserName.SelectedIndex != 0)
                    {
                        //取得したVPN端末情報から対象VPN端末情報を取得する
                        m_VpnTermInfo.Add(m_GetVPNTermAPI.VpnTermInfoList[cmbVPNUserName.SelectedIndex - 1]);
                    }
                }
            }

            //-----------------------------------------------
            // 対象レベルを決める
            //-----------------------------------------------
            if (m_LogDiv[cmbLogKind.SelectedIndex] == clsLogInfo.LogDiv.ADM)
            {
                // "All" sends every admin code; any other index sends the single code at index
                // minus 1.
                if (cmbLogOperation.SelectedIndex == 0)
                {
                    foreach (clsLogInfo.LogOpe nItem in m_opeTypeAdm)
                    {
                        m_LogOpe.Add(nItem);
                    }
                }
                else
                {
                    m_LogOpe.Add(m_opeTypeAdm[cmbLogOperation.SelectedIndex - 1]);
                }
            }
            else
            {
                // "All" VPN operations are narrowed by the target type. Type 1 sends only the user
                // start/end codes, type 2 only the terminal start/end codes, and type 0 sends all
                // four.
                if (cmbLogOperation.SelectedIndex == 0)
                {
                    if (cmbVPNUserType.SelectedIndex == 1)
                    {
                        m_LogOpe.Add(clsLogInfo.LogOpe.UVNS);
                        m_LogOpe.Add(clsLogInfo.LogOpe.UVNE);
                    }
                    else if (cmbVPNUserType.SelectedIndex == 2)
                    {
                        m_LogOpe.Add(clsLogInfo.LogOpe.TVNS);
                        m_LogOpe.Add(clsLogInfo.LogOpe.TVNE);
                    }
                    else
                    {
                        foreach (clsLogInfo.LogOpe nItem in m_opeTypeVpn)
                        {
                            m_LogOpe.Add(nItem);
                        }
                    }
                }
                else
                {
                    m_LogOpe.Add(m_opeTypeVpn[cmbLogOperation.SelectedIndex - 1]);
                }
            }

            m_LogInfo.LogOpeList = m_LogOpe;

            //-----------------------------------------------------------------------------------------
            // ログ情報の取得
            //-----------------------------------------------------------------------------------------
            Exception exLogInfo = null;
            // The call runs inside the wait form's delegate. Any exception is stored in exLogInfo
            // instead of being thrown, and it is reported only after the wait form has been
            // disposed.
            WaitForm waitForm = new WaitForm(WaitForm.Fadein.Slow, WaitForm.Frame.Message);
            using (waitForm)
            {
                waitForm.ShowWaitForm(this, Resources.ProcMsg_Begin, delegate()
                {
                    try
                    {
                        m_GetLogInfoAPI = LibraryContext.Library.GetLogInfo(UserContext.DomainName, m_LogInfo, m_VpnTermInfo, m_UserInfo);
                    }
                    catch (Exception ex)
                    {
                        exLogInfo = ex;
                    }
                });
            }

            if (exLogInfo == null)
            {
                // Success requires both no exception and a response code equal to the E0000000
                // name; every other outcome falls through to the error reporting below.
                if (m_GetLogInfoAPI.Response.ResponseCode == EnumDatas.Types.ResponseCommon.E0000000.ToString())
                {
                    if (m_LogDiv[cmbLogKind.SelectedIndex] == clsLogInfo.LogDiv.ADM)
                    {
                        // Old results are removed so each search replaces the list instead of
                        // appending to it.
                        dgvLogManage.Rows.Clear();
                        int nRows = 0;
                        foreach (clsLogList.clsLog oLog in m_GetLogInfoAPI.LogList.Log)
                        {
                            // Rows.Add() appends an empty row; nRows follows its index because
                            // user-added rows are disabled, so no placeholder row sits at the end.
                            dgvLogManage.Rows.Add();
                            int nCols = 0;
                            // GetAdminLogStr returns six strings, filled left to right into the
                            // grid's six columns.
                            foreach (string strValue in GetAdminLogStr(oLog.L))
                            {
                                // Rows use the scaled header font so row text fits the narrower
                                // header layout.
                                dgvLogManage.Rows[nRows].DefaultCellStyle.Font = dgvLogManage.ColumnHeadersDefaultCellStyle.Font;
                                dgvLogManage.Rows[nRows].DefaultCellStyle.WrapMode = DataGridViewTriState.False;
                                dgvLogManage.Rows[nRows].Cells[nCols].Value = strValue;
                                nCols++;
                            }
                            nRows++;
                        }
                        // Columns are sized to all cell contents only after every row has been
                        // filled.
                        dgvLogManage.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
                    }
                    else
                    {
                        dgvLogVpnConn.Rows.Clear();
                        int nRows = 0;
                        foreach (clsLogList.clsLog oLog in m_GetLogInfoAPI.LogList.Log)
                        {
                            dgvLogVpnConn.Rows.Add();
                            int nCols = 0;
                            // GetVpnConnLogStr returns nine strings: the seven visible columns,
                            // then the raw send and receive byte counts for the hidden clone
                            // columns at indexes 7 and 8.
                            foreach (string strValue in GetVpnConnLogStr(oLog.L))
                            {
                                dgvLogVpnConn.Rows[nRows].DefaultCellStyle.Font = dgvLogVpnConn.ColumnHeadersDefaultCellStyle.Font;
                                dgvLogVpnConn.Rows[nRows].DefaultCellStyle.WrapMode = DataGridViewTriState.False;
                                dgvLogVpnConn.Rows[nRows].Cells[nCols].Value = strValue;
                                nCols++;
                            }
                            nRows++;
                        }
                        dgvLogVpnConn.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
                    }
                    // Returning here skips the error reporting that follows.
                    return;
                }
            }

            // No exception here means the API answered with a non-success code. The message is
            // looked up from the API URL and that code, and its line breaks are flattened so the
            // log entry stays on one line.
            if (exLogInfo == null)
            {
                // LM:ログ情報取得:エラー
                string strMessage = ResponseMessageDA.GetMessage(m_GetLogInfoAPI.ApiURL, m_GetLogInfoAPI.Response.ResponseCode);

                MessageBox.Show(strMessage, Resources.SystemName,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                HandleLog4Net.WriteError(String.Format("[ERROR]LogInformation Search message:{0}", strMessage.Replace("\r\n", " ")));
            }
            else
            {
                // LM:ログ情報取得:エラー
                MessageBox.Show(ErrorResource.Message_LogInfo_GetError,
                    Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The exception path shows a generic message and logs the stored exception.
                HandleLog4Net.WriteError("[ERROR]GetLogInfo", exLogInfo);
            }
        }

        /// <summary>
        /// CSV出力ボタン押下時イベント
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // The END entry is written only if the try block is reached; cancelling the dialog or
            // declining the overwrite returns without it.
            HandleLog4Net.WriteInfo("[START]CSVFile output");
            // ファイル選択ダイアログ
            fdlgCSVSave.FileName = Settings.Default.LogInfoCSVFilename;
            // The designer turns OverwritePrompt off, so overwriting is confirmed below with this
            // program's own message, and answering No aborts the export.
            if (fdlgCSVSave.ShowDialog(this) == DialogResult.OK)
            {
                if (File.Exists(fdlgCSVSave.FileName))
                {
                    // ファイル存在確認
                    if (MessageBox.Show(Resources.Message_CSVOutputRewrite, Resources.SystemName,
                             MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return;
                    }
                }

                try
                {
                    // FileMode.Create truncates an existing file before writing.
                    using (FileStream stream = new FileStream(fdlgCSVSave.FileName, FileMode.Create))
                    {
                        // Output uses the machine's default encoding rather than a fixed one.
                        Encoding encoding = Encoding.Default;
                        using (StreamWriter sw = new StreamWriter(stream, encoding))
                        {
                            // The grid exported is the one for the currently selected log kind.
                            DataGridView dgvOutput = dgvLogManage;

                            if (m_LogDiv[cmbLogKind.SelectedIndex] == clsLogInfo.LogDiv.VPN)
                            {
                                dgvOutput = dgvLogVpnConn;
                            }

                            //-----------------------------------------------
                            // 列ヘッダ部出力
                            //-----------------------------------------------
                            string str = "";
                            foreach (DataGridViewColumn col in dgvOutput.Columns)
                            {
                                // The formatted size columns are skipped. The hidden raw clones,
                                // which copy the same header text, are written instead at the end
                                // of each line.
                                if ((col.Name == "vpnSendDataSize") || (col.Name == "vpnRecvDataSize")) continue;
                                str = str + (str == "" ? "" : ",") + col.HeaderText;
                            }
                            sw.WriteLine(str);

                            //-----------------------------------------------
                            // 明細行出力
                            //-----------------------------------------------
                            foreach (DataGridViewRow detail in dgvOutput.Rows)
                            {
                                StringBuilder sb = new StringBuilder();
                                // Cells are visited in column index order, matching the header
                                // line.
                                foreach (DataGridViewCell cell in detail.Cells)
                                {
                                    string strCellQuot = "";
                                    // Values containing a comma or a line feed are wrapped in
                                    // double quotes. For example, a,b is written as "a,b" so it
                                    // stays one CSV field.
                                    if (cell.Value.ToString().IndexOf(',') >= 0 || cell.Value.ToString().IndexOf('\n') >= 0)
                                    {
                                        strCellQuot = "\"";
                                    }
                                    // The same columns skipped in the header are skipped here, so
                                    // each line has as many fields as the header.
                                    if ((cell.OwningColumn.Name != "vpnSendDataSize")
                                        && (cell.OwningColumn.Name != "vpnRecvDataSize"))
                                    {
                                        sb.Append((sb.Length == 0 ? "" : ",") + strCellQuot + cell.Value + strCellQuot);
                                    }
                                }
                                sw.WriteLine(sb.ToString());
                            }
                        }
                    }
                    // CSVファイル作成完了
                    MessageBox.Show(Resources.Message_CSVOutputComplete, Resources.SystemName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);

                }
                catch (IOException ex)
                {
                    // CSVファイル書き込みエラー
                    MessageBox.Show(ErrorResource.Message_CSVOutput_WriteError,
                        Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // IOException, such as a file that cannot be opened, gets a write-error
                    // message; any other exception gets the generic application message.
                    HandleLog4Net.WriteInfo("[ERROR]CSVFile output", ex);
                }
                catch (Exception ex)
                {
                    // CSVファイル作成エラー
                    MessageBox.Show(ErrorResource.Message_Error_Application,
                        Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    HandleLog4Net.WriteInfo("[ERROR]CSVFile output", ex);
                }
                finally
                {
                    // Runs after both success and failure of the write.
                    HandleLog4Net.WriteInfo("[END]CSVFile output");
                }
            }
        }

        /// <summary>
        /// 運用ログ表示
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private string[] GetAdminLogStr(List<string> list)
        {
            // Fixed field positions: [0] UTC time, [2] operation code, [4]/[3] operating user. The
            // meaning of [5] to [7] depends on the code. The six results fill dgvLogManage's
            // columns in order.
            string[] ret = new string[6];
            string strTime = list[0];
            string strOpeCode = list[2];
            string strApname1 = list[3];
            string strApname2 = list[4];

            //日時
            ret[0] = GetLocalTimeStr(strTime);

            //操作
            ret[1] = GetOperationStr(strOpeCode, m_opeTypeAdm, m_strAdmItems);

            //操作ユーザ
            ret[2] = strApname2 + "/" + strApname1;

            //アクセスポイント
            if ((strOpeCode == clsLogInfo.LogOpe.AREG.ToString()) ||
                    (strOpeCode == clsLogInfo.LogOpe.ADEL.ToString()) ||
                    (strOpeCode == clsLogInfo.LogOpe.TREG.ToString()) ||
                    (strOpeCode == clsLogInfo.LogOpe.TDEL.ToString()) ||
                    (strOpeCode == clsLogInfo.LogOpe.GREG.ToString()) ||
                    (strOpeCode == clsLogInfo.LogOpe.GDEL.ToString()))
            {
                // For access point, terminal and group operations, field [5] holds the access
                // point name.
                ret[3] = list[5];
            }
            else
            {
                ret[3] = "";
            }

            //ユーザ
            if ((strOpeCode == clsLogInfo.LogOpe.UREG.ToString()) ||
                    (strOpeCode == clsLogInfo.LogOpe.UDEL.ToString()) ||
                    (strOpeCode == clsLogInfo.LogOpe.PREG.ToString()))
            {
                // User and access-setting operations show the target as "[6]/[5]", the same order
                // as the operating user.
                ret[4] = list[6] + "/" + list[5];
            }
            else
            {
                ret[4] = "";
            }

            //VPN端末
            if ((strOpeCode == clsLogInfo.LogOpe.TREG.ToString()) ||
                    (strOpeCode == clsLogInfo.LogOpe.TDEL.ToString()))
            {
                // Only terminal operations have a terminal in field [7]; every other code leaves
                // the cell empty.
                ret[5] = list[7];
            }
            else
            {
                ret[5] = "";
            }

            return ret;
        }

        /// <summary>
        /// 接続ログ表示
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private string[] GetVpnConnLogStr(List<string> list)
        {
            // Produces nine values: [0] to [6] for the visible columns in designer order, and [7]
            // and [8] for the raw byte counts. Terminal codes shift the code-dependent fields two
            // places to the right compared with user codes.
            string[] ret = new string[9];
            string strTime = list[0];
            string strOpeCode = list[2];
            string strApname1 = list[3];
            string strApname2 = list[4];
            string strConnUserName = list[5];

            //日時
            ret[0] = GetLocalTimeStr(strTime);

            //操作
            ret[1] = GetOperationStr(strOpeCode, m_opeTypeVpn, m_strVpnItems);

            //接続ユーザ
            ret[3] = strConnUserName;

            //アクセスポイント・VPN端末
            if ((strOpeCode == clsLogInfo.LogOpe.UVNS.ToString()) ||
                    (strOpeCode == clsLogInfo.LogOpe.UVNE.ToString()))
            {
                // User connections take the access point from fields [4]/[3].
                ret[2] = strApname2 + "/" + strApname1;
            }
            else if ((strOpeCode == clsLogInfo.LogOpe.TVNS.ToString()) ||
                    (strOpeCode == clsLogInfo.LogOpe.TVNE.ToString()))
            {
                // Terminal connections take it from fields [7]/[6].
                ret[2] = list[7] + "/" + list[6];
            }

            //間隔
            if (strOpeCode == clsLogInfo.LogOpe.UVNE.ToString())
            {
                // When the first interval field is "0", only the second is shown. Otherwise both
                // are inserted into the LogIntervalTime resource format.
                if (list[6] == "0")
                {
                    ret[4] = list[7];
                }
                else
                {
                    ret[4] = string.Format(Resources.LogIntervalTime, list[6], list[7]);
                }
            }
            else if (strOpeCode == clsLogInfo.LogOpe.TVNE.ToString())
            {
                // Terminal end logs carry the same interval pair two positions later, at [8] and
                // [9].
                if (list[8] == "0")
                {
                    ret[4] = list[9];
                }
                else
                {
                    ret[4] = string.Format(Resources.LogIntervalTime, list[8], list[9]);
                }
            }
            else
            {
                ret[4] = "";
            }

            //送信データ
            if (strOpeCode == clsLogInfo.LogOpe.UVNE.ToString())
            {
                // The visible cell gets the formatted size and ret[7] the unformatted count used
                // by the CSV export.
                ret[5] = GetLogSizeStr(list[8]);
                ret[7] = list[8];
            }
            else if (strOpeCode == clsLogInfo.LogOpe.TVNE.ToString())
            {
                // Terminal end logs keep the sent size at [10] and the received size at [11].
                ret[5] = GetLogSizeStr(list[10]);
                ret[7] = list[10];
            }
            else
            {
                ret[5] = "";
                ret[7] = "";
            }

            //受信データ
            if (strOpeCode == clsLogInfo.LogOpe.UVNE.ToString())
            {
                // Received data follows the same split into formatted and raw values.
                ret[6] = GetLogSizeStr(list[9]);
                ret[8] = list[9];
            }
            else if (strOpeCode == clsLogInfo.LogOpe.TVNE.ToString())
            {
                ret[6] = GetLogSizeStr(list[11]);
                ret[8] = list[11];
            }
            else
            {
                ret[6] = "";
                ret[8] = "";
            }

            return ret;
        }

        /// <summary>
        /// ローカル日時文字列を取得する。
        /// </summary>
        /// <param name="strUtcTime">日時UTC</param>
        /// <returns>ローカル日時</returns>
        private string GetLocalTimeStr(string strUtcTime)
        {
            // Parses with the current culture and treats the result as UTC, then converts it to
            // local time in localTimeFormat. Text that does not parse gives an empty string.
            DateTime ret;
            string strLocalTimeStr = "";

            if (DateTime.TryParse(strUtcTime, out ret))
            {
                DateTime dtLocalTime = TimeZoneInfo.ConvertTimeFromUtc(ret, TimeZoneInfo.Local);
                strLocalTimeStr = dtLocalTime.ToString(localTimeFormat);
            }

            return strLocalTimeStr;
        }

        /// <summary>
        /// 操作を取得する。
        /// </summary>
        /// <param name="strOpe">操作コード</param>
        /// <param name="lstOpe">操作リスト</param>
        /// <param name="opeName">操作表示名リスト</param>
        /// <returns>操作表示</returns>
        private string GetOperationStr(string strOpe, clsLogInfo.LogOpe[] lstOpe, string[] opeName)
        {
            // Linear search for the code; the match at index i returns opeName[i+1] because name
            // arrays start with "all". For example, UDEL is m_opeTypeAdm[1], which returns
            // m_strAdmItems[2]. An unknown code gives an empty string.
            for (Int32 i = 0; i < lstOpe.Length; i++)
            {
                if (strOpe == lstOpe[i].ToString())
                {
                    return opeName[i + 1];
                }
            }
            return "";
        }

        /// <summary>
        /// ログ情報サイズを取得する。
        /// 1k bytes = 1024 bytes
        /// 1M bytes = 1048576 bytes
        /// 1G bytes = 1073741824 bytes
        /// </summary>
        /// <param name="strBytes">データサイズ(byte数)</param>
        /// <returns>データサイズ表示文字列</returns>
        private string GetLogSizeStr(string strBytes)
        {
            // Non-numeric input gives an empty string. Values under 1024 are returned as they are,
            // with no unit. Larger values are divided by powers of 1024 and shown with two
            // decimals: 1536 gives "1.50KB" and 1048576 gives "1.00MB".
            string ret = "";
            long nBytes = 0;

            if (Int64.TryParse(strBytes, out nBytes))
            {
                if (nBytes < 1024)
                {
                    ret = strBytes;
                }
                else if (nBytes < ((Int64)1024 * 1024))
                {
                    ret = string.Format("{0:F2}KB", (double)nBytes / 1024);
                }
                else if (nBytes < ((Int64)1024 * 1024 * 1024))
                {
                    ret = string.Format("{0:F2}MB", (double)nBytes / 1024 / 1024);
                }
                else
                {
                    ret = string.Format("{0:F2}GB", (double)nBytes / 1024 / 1024 / 1024);
                }
            }

            return ret;
        }

        /// <summary>
        /// 閉じるボタン押下時イベント
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // The button is also the form's CancelButton, so Escape reaches the same close path.
            this.Close();
        }

        /// <summary>
        /// フォーム閉じられたイベント
        /// </summary>
        private void frmLogInformation_FormClosed(object sender, FormClosedEventArgs e)
        {
            // スケーリング適用したフォントを作成しているので、破棄する
            Font fntTemp = dgvLogVpnConn.ColumnHeadersDefaultCellStyle.Font;
            // The original font is put back before the scaled one is disposed, so the header style
            // never holds a disposed font.
            dgvLogVpnConn.ColumnHeadersDefaultCellStyle.Font = dgvLogVpnConnFontOld;
            if (fntTemp != null)
            {
                fntTemp.Dispose();
                fntTemp = null;
            }

            // スケーリング適用したフォントを作成しているので、破棄する。
            // 管理者もここでチェックしておく
            fntTemp = dgvLogManage.ColumnHeadersDefaultCellStyle.Font;
            // The admin grid was scaled in Load even for users who only see VPN logs, so it is
            // always restored here.
            dgvLogManage.ColumnHeadersDefaultCellStyle.Font = dgvLogManageFontOld;
            if (fntTemp != null)
            {
                fntTemp.Dispose();
                fntTemp = null;
            }
        }

        #endregion
    }
}
