/*
 * Shows one sub-domain's details in labels and its VPN terminals in a grid, one row per item of
 * the terminal list. The caller sets SubDomainInfo and VpnTermInfoList, then calls Setting, which
 * fills the labels and rebuilds the grid. Release clears the rows and disposes the smaller grid
 * font. Ticking or unticking the checkbox column deletes or writes a per-terminal .bin file under
 * SysTemp beside the executable, and the reset-route button hands the terminal list to the library
 * and then calls Setting again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VPNManagementTool.Context;
using VPNManagementToolLib.DataModel.Auth;
using VPNManagementToolLib.Util;
using VPNManagementTool.EnumDatas.Types;
using VPNManagementTool.EnumDatas.TypesExtender;
using VPNManagementTool.EnumDatas.TypesHelper;
using VPNManagementTool.Properties;
using System.IO;
using System.Reflection;
using System.Text;

namespace VPNManagementTool.UserControls
{
    /// <summary>
    /// 仮想Hub表示
    /// </summary>
    public partial class uctlSubDomainInformation : BaseUserControl
    {
        #region private

        /// <summary>
        /// Read by Setting without a null check, so it must be assigned before Setting runs.
        /// </summary>
        private clsSubDomainInfo subDomainInfo;
        private List<clsVpnTermInfo> vpnTermInfoList;
        private Font dgvFont;
        private Font dgvFontOld;
        /// <summary>
        /// Kept false while Setting writes column 5, so CellValueChanged skips those writes; user
        /// clicks and the all-check/all-cancel buttons run with it true.
        /// </summary>
        private bool intChkEnableFlag  = true;
        #endregion

        #region プロパティ
        /// <summary>
        /// 仮想Hub情報
        /// </summary>
        public clsSubDomainInfo SubDomainInfo
        {
            set { this.subDomainInfo = value; }
        }

        /// <summary>
        /// サーバ接続情報
        /// </summary>
        public List<clsVpnTermInfo> VpnTermInfoList
        {
            set { this.vpnTermInfoList = value; }
        }
        #endregion

        #region stable
        /// <summary>
        /// Activeサーバ・Standbyサーバ情報
        /// </summary>
        public uctlSubDomainInformation()
        {
            InitializeComponent();
            // Saved so Release can restore the header font before disposing the smaller one.
            dgvFontOld = dgvVpnTermInfo.ColumnHeadersDefaultCellStyle.Font;
            // Header and rows use 80% of the grid's font size, e.g. 9pt becomes 7.2pt; this
            // control owns the font and Release disposes it.
            dgvFont = new Font(dgvVpnTermInfo.Font.Name, dgvVpnTermInfo.Font.Size * 0.8f);
        }
        #endregion

        #region メソッド

        /// <summary>
        /// 画面情報消去
        /// </summary>
        public void Release()
        {
            dgvVpnTermInfo.Rows.Clear();
            // The header is switched back first, so it does not keep a font that is about to be
            // disposed.
            dgvVpnTermInfo.ColumnHeadersDefaultCellStyle.Font = dgvFontOld;
            dgvFont.Dispose();
            dgvFont = null;
        }

        /// <summary>
        /// 画面情報を設定する
        /// </summary>
        public void Setting()
        {
            // フォームの初期化
            this.initializeForm();
            dgvVpnTermInfo.ColumnHeadersDefaultCellStyle.Font = dgvFont;
            dgvVpnTermInfo.ColumnHeadersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            /// Subドメイン関連#1）
            lblAccessPointName.Text = this.subDomainInfo.SubDomainName;
            lblIPAddress.Text = this.subDomainInfo.VirtHubIpAddress;
            lblSubnetMask.Text = this.subDomainInfo.SubnetMask;
            /// Subドメイン関連#4）
            lblDHCPStartAddress.Text = this.subDomainInfo.DhcpStartIpAddress;
            lblDHCPCount.Text = this.subDomainInfo.DhcpCount;
            /// Subドメイン関連#5）
            dgvVpnTermInfo.Rows.Clear();

            foreach (DataGridViewColumn dgvc in dgvVpnTermInfo.Columns)
            {
                // The rows are rebuilt in list order, so any sort arrow left from an earlier user
                // sort would no longer match.
                dgvc.HeaderCell.SortGlyphDirection = SortOrder.None;
            }
            int row = 0;
            intChkEnableFlag = false;
            foreach (var tschitem in this.vpnTermInfoList)
            {
                dgvVpnTermInfo.Rows.Add();
                dgvVpnTermInfo.Rows[row].DefaultCellStyle.Font = dgvFont;
                dgvVpnTermInfo.Rows[row].DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
                // The checkbox starts from the library's stored route-enable state for this
                // terminal's ActiveId.
                if(LibraryContext.Library.ChkRouteEnableInfo( tschitem.ActiveId,0 ))
                {
                    // Indexes follow the designer's AddRange order: 0 terminal name, 1 ActiveId, 2
                    // address type, 3 address, 4 mask, 5 EnableFlag checkbox, 6 to 9 the two LAN
                    // networks and masks.
                    dgvVpnTermInfo.Rows[row].Cells[5].Value = true ;
                }else{
                    dgvVpnTermInfo.Rows[row].Cells[5].Value = false;
                }
                dgvVpnTermInfo.Rows[row].Cells[0].Value = tschitem.TermName;
                dgvVpnTermInfo.Rows[row].Cells[1].Value = tschitem.ActiveId;
                // The address type goes through its integer as a string to the helper's enum
                // lookup, and GetValue supplies the text shown.
                var ipat = AssignmentIPAddressHelper.GetEnum(((int)tschitem.IpAddressType).ToString());
                dgvVpnTermInfo.Rows[row].Cells[2].Value = ipat.GetValue();
                dgvVpnTermInfo.Rows[row].Cells[3].Value = tschitem.IpAddress;
                dgvVpnTermInfo.Rows[row].Cells[4].Value = tschitem.SubnetMask;

                dgvVpnTermInfo.Rows[row].Cells[6].Value = tschitem.LanAddress;
                dgvVpnTermInfo.Rows[row].Cells[7].Value = tschitem.LanSubnetMask;
                dgvVpnTermInfo.Rows[row].Cells[8].Value = tschitem.LanAddress2;
                dgvVpnTermInfo.Rows[row].Cells[9].Value = tschitem.LanSubnetMask2;

                // LAN cells are coloured from the live route state only when the connected
                // sub-domain id equals this sub-domain's name: white if ChkRouteEnableInfoNow is
                // true, light gray otherwise. In every other case the reset button is disabled and
                // the cells stay gray. With an empty list the button keeps its previous state.
                if (ClsPublic.strConnectSubDomainId == this.subDomainInfo.SubDomainName) // 20161226 ユーザ参照でroute差分チェック
                {
                    btnResetRoute.Enabled = true;
                    if (LibraryContext.Library.ChkRouteEnableInfoNow(tschitem.ActiveId, 0))
                    {
                        dgvVpnTermInfo[6, row].Style.BackColor = Color.White;
                        dgvVpnTermInfo[7, row].Style.BackColor = Color.White;
                        dgvVpnTermInfo[8, row].Style.BackColor = Color.White;
                        dgvVpnTermInfo[9, row].Style.BackColor = Color.White;
                    }
                    else
                    {
                        dgvVpnTermInfo[6, row].Style.BackColor = Color.LightGray;
                        dgvVpnTermInfo[7, row].Style.BackColor = Color.LightGray;
                        dgvVpnTermInfo[8, row].Style.BackColor = Color.LightGray;
                        dgvVpnTermInfo[9, row].Style.BackColor = Color.LightGray;
                    }
                }
                else
                {
                    btnResetRoute.Enabled = false;
                    dgvVpnTermInfo[6, row].Style.BackColor = Color.LightGray;
                    dgvVpnTermInfo[7, row].Style.BackColor = Color.LightGray;
                    dgvVpnTermInfo[8, row].Style.BackColor = Color.LightGray;
                    dgvVpnTermInfo[9, row].Style.BackColor = Color.LightGray;
                }
               
                row++;
            }
            // Writes to column 5 from here on are handled again.
            intChkEnableFlag = true;


            dgvVpnTermInfo.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
            /// 20161210 隣の20cellが表示されるように仕様変更
            dgvVpnTermInfo.Columns[0].Width = (int)(dgvVpnTermInfo.Columns[0].GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, true) * 1.2);
            dgvVpnTermInfo.Columns[0].Resizable = DataGridViewTriState.False;

            for (int i = 0; i < dgvVpnTermInfo.Columns.Count; i++)
            {
                dgvVpnTermInfo.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            }
        }

        /// <summary>
        /// フォームの初期化
        /// </summary>
        private void initializeForm()
        {
            lblAccessPointName.Text = string.Empty;
            lblIPAddress.Text = string.Empty;
            lblSubnetMask.Text = string.Empty;
            lblDHCPCount.Text = string.Empty;
        }
        #endregion


        #region Subドメインリスト表示　EVENT
        /// <summary>
        /// ルートリセットボタン
        /// Subドメイン関連#7）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnResetRoute_Click(object sender, EventArgs e)
        {
            HandleLog4Net.WriteInfo("[START]uctlSubDomainInfoInformation ResetRoute" + lblAccessPointName.Text);

            try
            {
                // Returns without a message when VpnConnectInfo.bin is not beside the executable;
                // finally still runs Setting.
                if (!File.Exists(string.Format(@"{0}\{1}", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)
                                                          , "VpnConnectInfo.bin")))
                {
                    return;
                }
                // No is the default button, so pressing Enter cancels the reset.
                if (MessageBox.Show(this, Resources.Message_ResetRoute, Resources.SystemName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
                    == DialogResult.No)
                {
                    return;
                }

                Cursor.Current = Cursors.WaitCursor;

                // ローカルルートのリセット
                LibraryContext.Library.ResetRoute(this.vpnTermInfoList, null, null, null);
            }
            catch (Exception ex)
            {
                HandleLog4Net.WriteError("[ERROR]uctlSubDomainInfoInformation ResetRoute", ex);
            }
            finally
            {
                HandleLog4Net.WriteInfo("[END]uctlSubDomainInfoInformation ResetRoute");
                // Runs after an early return or an exception as well, so the grid, colours and
                // button state are always reloaded from the library.
                this.Setting();
                Cursor.Current = Cursors.Default;
            }
        }

        // チェックボックスのクリック　20161206 セルを選択状態に
        private void dgvVpnTermInfo_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // EndEdit commits the checkbox edit at once, so CellValueChanged fires on the click
            // rather than when the cell loses focus.
            dgvVpnTermInfo.CurrentCell.Selected = true;
            dgvVpnTermInfo.EndEdit();
        }

        // チェック状態更新
        private void dgvVpnTermInfo_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            string enableflag = "";
            string tempdir = "";
            string bin_path = "";
            StreamWriter sw = null;

            if(intChkEnableFlag == false) { return; } // 画面書き替え中のイベント実行は除外する
            
            // Only checkbox cells of data rows count; the header row has index -1.
            if (e.RowIndex >= 0 && e.ColumnIndex ==5 )
            {
                tempdir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\SysTemp";
                // The file is named after the row's ActiveId, e.g. an ActiveId of A01 gives
                // SysTemp\A01.bin.
                bin_path = dgvVpnTermInfo[1, e.RowIndex].Value.ToString() + ".bin";
                
                //フォルダ存在チェック（なければ作る）
                Directory.CreateDirectory(tempdir + @"\");

                // An unticked box writes a file containing "0", replacing any earlier content; a
                // ticked box deletes the file. A file's presence therefore marks the terminal as
                // disabled.
                if((Boolean) dgvVpnTermInfo[5, e.RowIndex].Value == false )
                {
                    try
                    {
                        //ファイル存在チェック（なければ作る）
                        sw = new StreamWriter(tempdir + @"\" + bin_path, false, Encoding.Default);
                        enableflag = "0";
                        sw.Write(enableflag);
                    }
                    catch
                    {
                        // A write failure is dropped without notice and the box stays unticked;
                        // finally still closes the writer if it was opened.
                        return ;
                    }
                    finally
                    {
                        if (sw != null) { sw.Close(); }
                    }
                }else{
                    if(File.Exists(Path.Combine(tempdir , bin_path)))
                    {
                        File.Delete(Path.Combine(tempdir , bin_path));
                    }
                }
            }
        }

        /// <summary>
        /// Each assignment raises CellValueChanged with the guard open, so every row's file is
        /// deleted.
        /// </summary>
        private void btnAllCheck_Click(object sender, EventArgs e)
        {
            int i = 0;
            for ( i = 0 ; i < dgvVpnTermInfo.RowCount ; i++)
            {
                dgvVpnTermInfo.Rows[i].Cells[5].Value = true;
            }
        }

        /// <summary>
        /// Each assignment raises CellValueChanged, so a "0" file is written for every row.
        /// </summary>
        private void btnAllCancel_Click(object sender, EventArgs e)
        {
            int i = 0;
            for (i = 0; i < dgvVpnTermInfo.RowCount; i++)
            {
                dgvVpnTermInfo.Rows[i].Cells[5].Value = false;
            }
        }

        #endregion

    }
}
