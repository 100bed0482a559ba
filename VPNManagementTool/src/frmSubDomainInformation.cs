/*
 * A dialog that registers a new access point with its VPN terminals, or modifies an existing one
 * and its terminals. Load fills the fields from SelectedSubDomainInfo in modify mode and asks the
 * server how many more terminals the licence allows. Each grid row's Tag holds the registered
 * clsVpnTermInfo it shows, or null for a row to be added. OK validates everything, builds the
 * subdomain object and the added, changed and removed terminal lists on the UI thread, then runs
 * the server steps inside runWithWaitForm. Failures are recorded in shared fields that btnOK_Click
 * reads once the wait form returns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VPNManagementTool.Context;
using VPNManagementTool.EnumDatas.Types;
using VPNManagementTool.EnumDatas.TypesExtender;
using VPNManagementToolLib.DataModel.Auth;
using VPNManagementToolLib.Util;

namespace VPNManagementTool
{
    /// <summary>
    /// アクセスポイント登録・修正画面
    /// </summary>
    /// <remarks>
    /// New: subdomain/regist, then the terminals with vpnterm/regist (start, with the count) and
    /// vpnterm/regist_complete. Modify: subdomain/set, vpnterm/delete for removed terminals,
    /// vpnterm/set for changed ones and the two registration calls for added ones. The number of
    /// terminals that may be added comes from vpnterm/get_count.
    /// </remarks>
    public partial class frmSubDomainInformation : BaseForm
    {
        #region "Constants"
        /// <summary>アクセスポイント名の最大文字数</summary>
        private const int SUBDOMAIN_NAME_MAX = 64;

        /// <summary>端末数入力で作る行の上限（ライセンス上限のチェックは OK 時）</summary>
        private const int TERMINAL_ROWS_MAX = 1000;

        /// <summary>VPN接続中でも端末を削除する</summary>
        private const string FORCE_DELETE = "1";
        #endregion

        #region "Private fields"
        /// <summary>true: 新規登録 / false: 修正</summary>
        private bool newRegistMode = true;

        /// <summary>ドメイン名（アクセスポイント未登録の場合のみ設定される）</summary>
        private string domainName = null;

        /// <summary>修正するアクセスポイント（frmMainのコピー）</summary>
        private clsSubDomainIncludeVpnTermInfo selectedSubDomainInfo = null;

        /// <summary>追加できるVPN端末数</summary>
        private int availableCount = 0;

        /// <summary>端末数の表示をコードで更新中</summary>
        private bool countUpdating = false;

        /// <summary>サーバ処理のエラー（WaitForm の中で設定する。errorFallbackMessage は ErrorResource の名前）</summary>
        private bool failed = false;
        /// <summary>
        /// API URL of the call that failed, recorded by checkResponse and passed to
        /// showResponseError.
        /// </summary>
        private string errorApiUrl = null;
        /// <summary>
        /// Response code of the failed call, or null when no response object came back; null here
        /// together with a null errorException makes btnOK_Click show the step's fallback message
        /// instead of calling showResponseError.
        /// </summary>
        private string errorResponseCode = null;
        /// <summary>
        /// Holds what runWithWaitForm returns after the server steps; any non-null value is treated
        /// as a failure.
        /// </summary>
        private Exception errorException = null;
        /// <summary>
        /// A resource name, not message text: each server step sets it before its call, and
        /// btnOK_Click looks it up after the wait form returns. For example, a failing vpnterm/set
        /// leaves the name of Message_VPNTerminal_SetError here.
        /// </summary>
        private string errorFallbackMessage = null;
        #endregion

        #region "Constructor"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmSubDomainInformation()
        {
            // Builds the controls and wires the handlers; the choices of the IP type column are
            // added later, in Load.
            InitializeComponent();
        }
        #endregion

        #region "Public properties"
        /// <summary>
        /// true: 新規登録 / false: 修正
        /// </summary>
        public bool NewRegistMode
        {
            // Load and btnOK_Click branch on this value, so it must be set before the form is
            // shown.
            set { newRegistMode = value; }
        }

        /// <summary>
        /// ドメイン名（最初のアクセスポイントの名前の初期値）
        /// </summary>
        public string DomainName
        {
            // Non-null only for a domain's first access point: Load puts it into the name box, and
            // OK then registers the access point with type Default instead of Add.
            set { domainName = value; }
        }

        /// <summary>
        /// 修正するアクセスポイントとVPN端末
        /// </summary>
        public clsSubDomainIncludeVpnTermInfo SelectedSubDomainInfo
        {
            // Needed when NewRegistMode is false, because Load, getRemovedVpnTerms and btnOK_Click
            // dereference it without a null check. Grid rows keep references to the entries of its
            // VpnTermInfoList, and removal is detected by comparing those references.
            set { selectedSubDomainInfo = value; }
        }
        #endregion

        #region "IP address helpers"
        /// <summary>
        /// IPv4 アドレスの文字列を数値にする
        /// </summary>
        private static bool parseAddress(string text, out uint value)
        {
            // Reset first so that every failed parse leaves 0 in value.
            value = 0;
            // Exactly four dot-separated parts are required, so "10.0.0" and "10.0.0.1." (five
            // parts, the last one empty) both fail.
            string[] parts = text.Split('.');
            if (parts.Length != 4)
            {
                return false;
            }
            foreach (string part in parts)
            {
                byte octet;
                // NumberStyles.None rejects signs and surrounding spaces, byte.TryParse rejects
                // values over 255, and the length check rejects forms such as "0001" that would
                // otherwise parse as 1.
                if (part.Length == 0 || part.Length > 3 || !byte.TryParse(part, System.Globalization.NumberStyles.None, null, out octet))
                {
                    return false;
                }
                value = (value << 8) | octet;
            }
            return true;
        }

        /// <summary>
        /// ホストに使える IP アドレスかどうか（0.x, 127.x, マルチキャスト以上は不可）
        /// </summary>
        private static bool isValidIpAddress(string text)
        {
            uint value;
            if (!parseAddress(text, out value))
            {
                return false;
            }
            uint first = value >> 24;
            return first != 0 && first != 127 && first < 224;
        }

        /// <summary>
        /// サブネットマスクかどうか（上位から連続した 1、/1 から /30）
        /// </summary>
        private static bool isValidSubnetMask(string text)
        {
            uint value;
            if (!parseAddress(text, out value))
            {
                return false;
            }
            // hostBits is the inverted mask; the mask's ones run unbroken from the top exactly
            // when hostBits has the form 2^n-1.
            uint hostBits = ~value;
            return value != 0 && (hostBits & (hostBits + 1)) == 0 && hostBits >= 3;
        }
        #endregion

        #region "Grid helpers"
        /// <summary>
        /// セルの文字列（前後の空白は除く）
        /// </summary>
        private static string cellText(DataGridViewRow row, DataGridViewColumn column)
        {
            // An empty cell has a null Value, which comes back as an empty string, so validation
            // and createVpnTermInfo treat untouched cells as empty.
            object value = row.Cells[column.Index].Value;
            return (value == null) ? string.Empty : value.ToString().Trim();
        }

        /// <summary>
        /// null は空文字にする（比較用）
        /// </summary>
        private static string emptyIfNull(string text)
        {
            // Lets a null field from the server compare equal to an empty string read from a cell.
            return text ?? string.Empty;
        }

        /// <summary>
        /// 行が固定IPかどうか
        /// </summary>
        private bool isStaticRow(DataGridViewRow row)
        {
            // Compares the trimmed cell with StaticIP's display value; any other text, an empty
            // cell included, counts as DHCP.
            return cellText(row, colIpAddressType) == AssignmentIPAddress.StaticIP.GetValue();
        }

        /// <summary>
        /// VPN端末の行を追加する（vpnTerm が null なら新しい端末）
        /// </summary>
        private void addVpnTermRow(clsVpnTermInfo vpnTerm)
        {
            int index = dgvVpnTerm.Rows.Add();
            DataGridViewRow row = dgvVpnTerm.Rows[index];
            // The Tag keeps the registered terminal; rows without one are added on OK.
            row.Tag = vpnTerm;
            if (vpnTerm == null)
            {
                // New rows start as DHCP, so a row needs only a name to pass validation.
                row.Cells[colIpAddressType.Index].Value = AssignmentIPAddress.DHCP.GetValue();
                return;
            }
            row.Cells[colTermName.Index].Value = vpnTerm.TermName;
            row.Cells[colActiveId.Index].Value = vpnTerm.ActiveId;
            // Turns the terminal's enum into the display text that colIpAddressType's Items
            // contain.
            row.Cells[colIpAddressType.Index].Value = (vpnTerm.IpAddressType == clsVpnTermInfo.enumIpAddressType.StaticIp)
                ? AssignmentIPAddress.StaticIP.GetValue() : AssignmentIPAddress.DHCP.GetValue();
            row.Cells[colIpAddress.Index].Value = vpnTerm.IpAddress;
            row.Cells[colSubnetMask.Index].Value = vpnTerm.SubnetMask;
            row.Cells[colLanAddress.Index].Value = vpnTerm.LanAddress;
            row.Cells[colLanSubnetMask.Index].Value = vpnTerm.LanSubnetMask;
            row.Cells[colLanAddress2.Index].Value = vpnTerm.LanAddress2;
            row.Cells[colLanSubnetMask2.Index].Value = vpnTerm.LanSubnetMask2;
        }

        /// <summary>
        /// 端末数の表示を行数に合わせる
        /// </summary>
        private void updateTerminalCountText()
        {
            // The flag stops txtTerminalCount_TextChanged from resizing the grid while the box is
            // set to match it.
            countUpdating = true;
            txtTerminalCount.Text = dgvVpnTerm.Rows.Count.ToString();
            countUpdating = false;
        }

        /// <summary>
        /// 行の内容で VPN 端末情報を作る（original は登録済みの端末）
        /// </summary>
        private clsVpnTermInfo createVpnTermInfo(DataGridViewRow row, clsVpnTermInfo original, string subDomainId)
        {
            // A new object is built instead of editing original, so this method never changes the
            // Tag's terminal and isVpnTermChanged can still compare against it.
            clsVpnTermInfo vpnTerm = (original == null) ? new clsVpnTermInfo() : new clsVpnTermInfo(original);
            vpnTerm.TermName = cellText(row, colTermName);
            if (isStaticRow(row))
            {
                vpnTerm.IpAddressType = clsVpnTermInfo.enumIpAddressType.StaticIp;
                vpnTerm.IpAddress = cellText(row, colIpAddress);
                vpnTerm.SubnetMask = cellText(row, colSubnetMask);
            }
            else
            {
                // A DHCP terminal gets its address from the hub; a registered one keeps the
                // address the server reported unless it was static before. Empty strings clear a
                // value on the server, where a missing element keeps it.
                if (original == null || original.IpAddressType == clsVpnTermInfo.enumIpAddressType.StaticIp)
                {
                    vpnTerm.IpAddress = string.Empty;
                    vpnTerm.SubnetMask = string.Empty;
                }
                vpnTerm.IpAddressType = clsVpnTermInfo.enumIpAddressType.Dhcp;
            }
            vpnTerm.LanAddress = cellText(row, colLanAddress);
            vpnTerm.LanSubnetMask = cellText(row, colLanSubnetMask);
            vpnTerm.LanAddress2 = cellText(row, colLanAddress2);
            vpnTerm.LanSubnetMask2 = cellText(row, colLanSubnetMask2);
            // When subDomainId is null, SubDomainInfo is left as the constructor set it; in
            // new-registration mode btnOK_Click assigns it after subdomain/regist returns an ID.
            if (subDomainId != null)
            {
                vpnTerm.SubDomainInfo = new clsSubDomainInfo();
                vpnTerm.SubDomainInfo.SubDomainId = subDomainId;
            }
            return vpnTerm;
        }

        /// <summary>
        /// 画面で変更できる項目が変わったかどうか
        /// </summary>
        private static bool isVpnTermChanged(clsVpnTermInfo before, clsVpnTermInfo after)
        {
            // TermName and the LAN fields of after come from cellText and are never null, so only
            // before needs emptyIfNull; IpAddress and SubnetMask of a DHCP row can still carry a
            // null, so both sides are normalised. ActiveId is not compared because its column is
            // read-only.
            return emptyIfNull(before.TermName) != after.TermName
                || before.IpAddressType != after.IpAddressType
                || emptyIfNull(before.IpAddress) != emptyIfNull(after.IpAddress)
                || emptyIfNull(before.SubnetMask) != emptyIfNull(after.SubnetMask)
                || emptyIfNull(before.LanAddress) != after.LanAddress
                || emptyIfNull(before.LanSubnetMask) != after.LanSubnetMask
                || emptyIfNull(before.LanAddress2) != after.LanAddress2
                || emptyIfNull(before.LanSubnetMask2) != after.LanSubnetMask2;
        }
        #endregion

        #region "Validation"
        /// <summary>
        /// LAN アドレスとマスクの組のチェック（両方空は可）
        /// </summary>
        private static bool validateLocalNetwork(string address, string mask, out string errorMessage)
        {
            errorMessage = string.Empty;
            // Both fields empty means the optional LAN is unused; a pair with only one half filled
            // is rejected.
            if (address.Length == 0 && mask.Length == 0)
            {
                return true;
            }
            if (address.Length == 0)
            {
                errorMessage = Properties.ErrorResource.Message_Empty_LocalNetworkAddress;
                return false;
            }
            if (mask.Length == 0)
            {
                errorMessage = Properties.ErrorResource.Message_Empty_LocalNetworkSubnetMask;
                return false;
            }
            if (!isValidIpAddress(address))
            {
                errorMessage = Properties.ErrorResource.Message_Value_IPAddress;
                return false;
            }
            if (!isValidSubnetMask(mask))
            {
                errorMessage = Properties.ErrorResource.Message_Value_SubnetMask;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 入力チェック
        /// </summary>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>正しい場合 true</returns>
        private bool validateInputValue(out string errorMessage)
        {
            errorMessage = string.Empty;

            // The length limit below counts characters after trimming; an empty name gets a
            // different message in new and modify mode.
            string name = txtAccessPointName.Text.Trim();
            if (name.Length == 0)
            {
                errorMessage = newRegistMode ? Properties.ErrorResource.Message_NewSubDomain_SubDomainName_Min
                    : Properties.ErrorResource.Message_Empty_SubDomainName;
                return false;
            }
            if (name.Length > SUBDOMAIN_NAME_MAX)
            {
                errorMessage = Properties.ErrorResource.Message_NewSubDomain_SubDomainName_Max;
                return false;
            }

            // 仮想HUBのアドレスとDHCP範囲
            string hubAddress = txtVirtHubIpAddress.Text.Trim();
            string subnetMask = txtSubnetMask.Text.Trim();
            string dhcpStart = txtDhcpStartIpAddress.Text.Trim();
            string dhcpCountText = txtDhcpCount.Text.Trim();
            if (hubAddress.Length == 0)
            {
                errorMessage = Properties.ErrorResource.Message_NewSubDomain_IPAddress_Min;
                return false;
            }
            if (!isValidIpAddress(hubAddress))
            {
                errorMessage = Properties.ErrorResource.Message_Value_IPAddress;
                return false;
            }
            if (subnetMask.Length == 0)
            {
                errorMessage = Properties.ErrorResource.Message_NewSubDomain_SubnetMask_Min;
                return false;
            }
            if (!isValidSubnetMask(subnetMask))
            {
                errorMessage = Properties.ErrorResource.Message_Value_SubnetMask;
                return false;
            }
            if (dhcpStart.Length == 0)
            {
                errorMessage = Properties.ErrorResource.Message_NewSubDomain_DHCPStartAddress_Min;
                return false;
            }
            if (!isValidIpAddress(dhcpStart))
            {
                errorMessage = Properties.ErrorResource.Message_Value_IPAddress;
                return false;
            }
            int dhcpCount;
            // The DHCP count must be a whole number of at least 1; the range check below uses it.
            if (!int.TryParse(dhcpCountText, out dhcpCount) || dhcpCount < 1)
            {
                errorMessage = Properties.ErrorResource.Message_NewSubDomain_DHCPAllocatedNumber_Min;
                return false;
            }

            // The DHCP range must lie inside the hub's subnet, off its network and broadcast
            // addresses, and must not contain the hub's own address.
            uint hub, mask, start;
            // Return values are ignored because all three strings have already passed parseAddress
            // inside the isValid checks above.
            parseAddress(hubAddress, out hub);
            parseAddress(subnetMask, out mask);
            parseAddress(dhcpStart, out start);
            uint network = hub & mask;
            uint broadcast = network | ~mask;
            ulong end = (ulong)start + (ulong)dhcpCount - 1;
            // Rejects a hub on the network or broadcast address, a start outside the hub's subnet
            // or on its network address, a range reaching the broadcast address, and a range that
            // covers the hub.
            if (hub == network || hub == broadcast
                || (start & mask) != network || start == network || end >= broadcast
                || (hub >= start && hub <= end))
            {
                errorMessage = Properties.ErrorResource.Message_NewSubDomain_Invalid_AllocateIPAddress;
                return false;
            }

            // VPN端末数
            int terminalCount;
            if (txtTerminalCount.Text.Trim().Length == 0)
            {
                errorMessage = Properties.ErrorResource.Message_NewSubDomain_TerminalCount_Min;
                return false;
            }
            if (!int.TryParse(txtTerminalCount.Text.Trim(), out terminalCount))
            {
                errorMessage = Properties.ErrorResource.Message_NewSubDomain_Invalid_TerminalCount;
                return false;
            }
            // The row count is checked on its own because txtTerminalCount_TextChanged ignores
            // values outside 0 to 1000, so the box and the grid can disagree.
            if (terminalCount < 1 || dgvVpnTerm.Rows.Count < 1)
            {
                errorMessage = Properties.ErrorResource.Message_NewSubDomain_TerminalCount_Min;
                return false;
            }

            // Removed terminals free their licences before the added ones are registered.
            int addedCount = 0;
            foreach (DataGridViewRow row in dgvVpnTerm.Rows)
            {
                if (row.Tag == null)
                {
                    addedCount++;
                }
            }
            // Example: availableCount 2, three new rows and one removed registered terminal give 3
            // - 1 = 2, allowed; without the removal 3 > 2 is rejected. The NoVPNTerminal message
            // is chosen when no licence was left at all.
            int removedCount = getRemovedVpnTerms().Count;
            if (addedCount - removedCount > availableCount)
            {
                errorMessage = (availableCount <= 0) ? Properties.ErrorResource.Message_NewSubDomain_NoVPNTerminal
                    : Properties.ErrorResource.Message_NewSubDomain_TerminalCount_Max;
                return false;
            }

            // 各VPN端末
            foreach (DataGridViewRow row in dgvVpnTerm.Rows)
            {
                // Every row, registered or new, needs a name.
                if (cellText(row, colTermName).Length == 0)
                {
                    errorMessage = Properties.ErrorResource.Message_SubDomain_NoVPNTerminalName;
                    return false;
                }
                if (isStaticRow(row))
                {
                    string address = cellText(row, colIpAddress);
                    string termMask = cellText(row, colSubnetMask);
                    if (address.Length == 0)
                    {
                        errorMessage = Properties.ErrorResource.Message_Empty_VPNTermIpAddress_Min;
                        return false;
                    }
                    if (!isValidIpAddress(address))
                    {
                        errorMessage = Properties.ErrorResource.Message_Value_IPAddress;
                        return false;
                    }
                    if (termMask.Length == 0)
                    {
                        errorMessage = Properties.ErrorResource.Message_Empty_VPNTermSubnetMask_Min;
                        return false;
                    }
                    if (!isValidSubnetMask(termMask))
                    {
                        errorMessage = Properties.ErrorResource.Message_Value_SubnetMask;
                        return false;
                    }
                    // A static terminal sits in the hub's subnet, outside the DHCP range.
                    uint terminal;
                    parseAddress(address, out terminal);
                    // Only the hub's mask is used here; the terminal's own mask is checked for
                    // form only. The address must lie in the hub's subnet, off the network,
                    // broadcast and hub addresses and outside the DHCP range.
                    if ((terminal & mask) != network || terminal == network || terminal == broadcast
                        || terminal == hub || (terminal >= start && terminal <= end))
                    {
                        errorMessage = Properties.ErrorResource.Message_NewSubDomain_Invalid_AllocateIPAddress;
                        return false;
                    }
                }
                // Both calls write errorMessage, but || skips the second call once the first
                // fails, so the message of the first bad pair is the one kept.
                if (!validateLocalNetwork(cellText(row, colLanAddress), cellText(row, colLanSubnetMask), out errorMessage)
                    || !validateLocalNetwork(cellText(row, colLanAddress2), cellText(row, colLanSubnetMask2), out errorMessage))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 画面から削除された登録済みVPN端末
        /// </summary>
        private List<clsVpnTermInfo> getRemovedVpnTerms()
        {
            List<clsVpnTermInfo> removed = new List<clsVpnTermInfo>();
            // In new mode nothing is registered yet, so the list is empty and
            // selectedSubDomainInfo is never read.
            if (newRegistMode || selectedSubDomainInfo.VpnTermInfoList == null)
            {
                return removed;
            }
            foreach (clsVpnTermInfo vpnTerm in selectedSubDomainInfo.VpnTermInfoList)
            {
                bool found = false;
                foreach (DataGridViewRow row in dgvVpnTerm.Rows)
                {
                    // Comparison is by reference: a terminal counts as kept only while its own
                    // object sits in a row's Tag. Deleting a row and adding one with the same name
                    // therefore deletes the old terminal and registers a new one.
                    if (row.Tag == vpnTerm)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    removed.Add(vpnTerm);
                }
            }
            return removed;
        }
        #endregion

        #region "Server calls (run inside the WaitForm)"
        /// <summary>
        /// サーバ応答を確認し、エラーなら記録する
        /// </summary>
        /// <remarks>
        /// errorFallbackMessage, set before each step, is shown when the server gives no code or
        /// the call throws.
        /// </remarks>
        private bool checkResponse(clsResponse response, string apiUrl)
        {
            // Success means exactly the E0000000 code; a null response is recorded as a failure
            // with no code, which btnOK_Click answers with the fallback message.
            if (response != null && response.ResponseCode == EnumDatas.Types.ResponseCommon.E0000000.ToString())
            {
                return true;
            }
            // Records the failure in the shared fields instead of throwing, so the caller only has
            // to stop and return.
            failed = true;
            errorApiUrl = apiUrl;
            errorResponseCode = (response == null) ? null : response.ResponseCode;
            return false;
        }

        /// <summary>
        /// VPN端末を登録する（登録開始で台数を送り、続けて登録完了）
        /// </summary>
        private bool registVpnTerms(List<clsVpnTermInfo> vpnTermList, string subDomainId)
        {
            // The same count, the size of this batch, is sent with both the start and the complete
            // call.
            string count = vpnTermList.Count.ToString();
            RegistVpntermResponse start = LibraryContext.Library.RegistVpnTerm(UserContext.DomainName, vpnTermList,
                clsVpnTermInfo.enumRegistType.ProvisionalRegist, count, subDomainId);
            // If the start call fails, the complete call is never made.
            if (!checkResponse(start.Response, start.ApiURL))
            {
                return false;
            }

            // The start call hands out the terminals' IDs in the order they were sent.
            if (start.VpnTermInfoList != null)
            {
                // Results are paired with the sent list by position; if fewer come back, only the
                // first terminals are updated.
                for (int i = 0; i < vpnTermList.Count && i < start.VpnTermInfoList.Count; i++)
                {
                    clsVpnTermInfo issued = start.VpnTermInfoList[i];
                    // A null field in the response keeps the local value.
                    vpnTermList[i].ActiveId = issued.ActiveId ?? vpnTermList[i].ActiveId;
                    vpnTermList[i].NodeId = issued.NodeId ?? vpnTermList[i].NodeId;
                    vpnTermList[i].NodePasswd = issued.NodePasswd ?? vpnTermList[i].NodePasswd;
                }
            }

            // The complete call sends the same list, which now carries the issued IDs. Callers in
            // btnOK_Click ignore the return value, since checkResponse has already recorded any
            // failure.
            RegistVpntermResponse complete = LibraryContext.Library.RegistVpnTerm(UserContext.DomainName, vpnTermList,
                clsVpnTermInfo.enumRegistType.ConfirmRegist, count, subDomainId);
            return checkResponse(complete.Response, complete.ApiURL);
        }
        #endregion

        #region "Event handler"
        /// <summary>
        /// Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmSubDomainInformation_Load(object sender, EventArgs e)
        {
            // Items must contain every value addVpnTermRow writes to this column, because a combo
            // cell whose value is not among Items raises the grid's DataError. They are added
            // before any row is created.
            colIpAddressType.Items.Add(AssignmentIPAddress.DHCP.GetValue());
            colIpAddressType.Items.Add(AssignmentIPAddress.StaticIP.GetValue());

            if (!newRegistMode)
            {
                // Modify mode requires selectedSubDomainInfo; its SubDomainInfo is read without a
                // null check.
                clsSubDomainInfo subDomainInfo = selectedSubDomainInfo.SubDomainInfo;
                txtAccessPointName.Text = subDomainInfo.SubDomainName;
                txtVirtHubIpAddress.Text = subDomainInfo.VirtHubIpAddress;
                txtSubnetMask.Text = subDomainInfo.SubnetMask;
                txtDhcpStartIpAddress.Text = subDomainInfo.DhcpStartIpAddress;
                txtDhcpCount.Text = subDomainInfo.DhcpCount;
                if (selectedSubDomainInfo.VpnTermInfoList != null)
                {
                    foreach (clsVpnTermInfo vpnTerm in selectedSubDomainInfo.VpnTermInfoList)
                    {
                        addVpnTermRow(vpnTerm);
                    }
                }
                // Sets the box to the row count without its TextChanged handler adding or removing
                // rows.
                updateTerminalCountText();
            }
            else if (domainName != null)
            {
                // The first access point of a domain starts with the domain's name.
                txtAccessPointName.Text = domainName;
            }

            // ライセンス上限（追加できる端末数）
            try
            {
                // Runs in both modes. After any failure availableCount stays 0, so OK refuses any
                // net increase in terminals.
                GetVPNtermCountResponse response = LibraryContext.Library.GetVpnTermCount(UserContext.DomainName);
                if (response.Response.ResponseCode != EnumDatas.Types.ResponseCommon.E0000000.ToString())
                {
                    showResponseError(response.ApiURL, response.Response.ResponseCode, null,
                                      Properties.ErrorResource.Message_SubDomain_TerminalCount_GetError, "SubDomainInformation GetVpnTermCount");
                }
                else if (response.VpnTermCountInfo == null || !int.TryParse(response.VpnTermCountInfo.AvailableCount, out availableCount))
                {
                    MessageBox.Show(Properties.ErrorResource.Message_SubDomain_TerminalCount_GetError, Properties.Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                showResponseError(null, null, ex, Properties.ErrorResource.Message_SubDomain_TerminalCount_GetError, "SubDomainInformation GetVpnTermCount");
            }
            // Shown even after a failure, as 0.
            lblAvailableCount.Text = availableCount.ToString();
        }

        /// <summary>
        /// 端末数の変更で行を増減する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtTerminalCount_TextChanged(object sender, EventArgs e)
        {
            int count;
            // Ignores updates made by updateTerminalCountText, text that is not a number, and
            // values outside 0 to TERMINAL_ROWS_MAX, leaving the grid as it is.
            if (countUpdating || !int.TryParse(txtTerminalCount.Text.Trim(), out count) || count < 0 || count > TERMINAL_ROWS_MAX)
            {
                return;
            }
            // Rows are added and removed only at the end: with five rows, typing 3 drops rows four
            // and five, registered ones included, and getRemovedVpnTerms then reports those for
            // deletion on OK.
            while (dgvVpnTerm.Rows.Count < count)
            {
                addVpnTermRow(null);
            }
            while (dgvVpnTerm.Rows.Count > count)
            {
                dgvVpnTerm.Rows.RemoveAt(dgvVpnTerm.Rows.Count - 1);
            }
        }

        /// <summary>
        /// [端末追加]ボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddVpnTerm_Click(object sender, EventArgs e)
        {
            // The new row has no Tag, so OK registers it as an added terminal.
            addVpnTermRow(null);
            updateTerminalCountText();
        }

        /// <summary>
        /// [端末削除]ボタン押下（選択行を削除）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeleteVpnTerm_Click(object sender, EventArgs e)
        {
            if (dgvVpnTerm.CurrentRow == null)
            {
                return;
            }
            // Nothing is sent to the server here; a removed registered terminal is deleted only
            // when OK succeeds.
            dgvVpnTerm.Rows.Remove(dgvVpnTerm.CurrentRow);
            updateTerminalCountText();
        }

        /// <summary>
        /// [OK]ボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Commits a cell that is still being edited, so validation and the lists see its
            // value.
            dgvVpnTerm.EndEdit();

            string errorMessage;
            if (!validateInputValue(out errorMessage))
            {
                MessageBox.Show(errorMessage, Properties.Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Everything the server calls need is read from the controls here, on the UI thread.
            clsSubDomainInfo subDomainInfo = newRegistMode ? new clsSubDomainInfo()
                : new clsSubDomainInfo(selectedSubDomainInfo.SubDomainInfo);
            subDomainInfo.SubDomainName = txtAccessPointName.Text.Trim();
            subDomainInfo.VirtHubIpAddress = txtVirtHubIpAddress.Text.Trim();
            subDomainInfo.SubnetMask = txtSubnetMask.Text.Trim();
            subDomainInfo.DhcpStartIpAddress = txtDhcpStartIpAddress.Text.Trim();
            // int.Parse cannot fail because validation already parsed the same text; the round
            // trip turns forms such as "050" into "50", and that text feeds the change check.
            subDomainInfo.DhcpCount = int.Parse(txtDhcpCount.Text.Trim()).ToString();
            if (newRegistMode)
            {
                // A domain name was passed in only for the domain's first access point, which gets
                // type Default; every other access point gets Add.
                subDomainInfo.SubDomainType = (domainName != null) ? clsSubDomainInfo.enumSubDomainType.Default
                    : clsSubDomainInfo.enumSubDomainType.Add;
            }
            // In modify mode this is the existing ID; in new mode the added terminals receive the
            // server's ID inside the wait form instead.
            string subDomainId = subDomainInfo.SubDomainId;

            List<clsVpnTermInfo> addedList = new List<clsVpnTermInfo>();
            List<clsVpnTermInfo> changedList = new List<clsVpnTermInfo>();
            List<clsVpnTermInfo> removedList = getRemovedVpnTerms();
            // Rows without a Tag are new terminals, and registered rows go to changedList only
            // when an editable field differs; unchanged terminals are not sent.
            foreach (DataGridViewRow row in dgvVpnTerm.Rows)
            {
                clsVpnTermInfo original = row.Tag as clsVpnTermInfo;
                clsVpnTermInfo vpnTerm = createVpnTermInfo(row, original, subDomainId);
                if (original == null)
                {
                    addedList.Add(vpnTerm);
                }
                else if (isVpnTermChanged(original, vpnTerm))
                {
                    changedList.Add(vpnTerm);
                }
            }
            clsSubDomainInfo before = newRegistMode ? null : selectedSubDomainInfo.SubDomainInfo;
            // New mode always registers the subdomain; in modify mode subdomain/set is sent only
            // when one of the five screen fields differs.
            bool subDomainChanged = newRegistMode
                || before.SubDomainName != subDomainInfo.SubDomainName
                || before.VirtHubIpAddress != subDomainInfo.VirtHubIpAddress
                || before.SubnetMask != subDomainInfo.SubnetMask
                || before.DhcpStartIpAddress != subDomainInfo.DhcpStartIpAddress
                || before.DhcpCount != subDomainInfo.DhcpCount;

            // A failed OK that saved nothing leaves the dialog open, so the previous attempt's
            // error state must be cleared here.
            failed = false;
            errorApiUrl = null;
            errorResponseCode = null;
            errorException = null;
            errorFallbackMessage = null;
            // Set once the server has changed something, after which a failure closes the dialog
            // so that frmMain's refresh shows what was saved.
            bool saved = false;

            // Whatever runWithWaitForm returns is kept as errorException. Each step that fails
            // records its error and returns, so the later steps are skipped.
            errorException = runWithWaitForm(delegate
            {
                if (newRegistMode)
                {
                    // nameof stores the resource's name, not its text; the lookup happens after
                    // the wait form returns.
                    errorFallbackMessage = nameof(Properties.ErrorResource.Message_NewSubDomain_RegistError);
                    RegistSubDomanResponse regist = LibraryContext.Library.RegistSubDomain(UserContext.DomainName, subDomainInfo);
                    if (!checkResponse(regist.Response, regist.ApiURL))
                    {
                        return;
                    }
                    // From here on the access point exists on the server, so any later failure
                    // still closes the dialog.
                    saved = true;

                    errorFallbackMessage = nameof(Properties.ErrorResource.Message_NewSubDomain_RegistAllocTerminalError);
                    // A success code without an ID becomes a failure with no code, so the
                    // terminal-allocation message is shown.
                    if (regist.SubDomainInfo == null || string.IsNullOrEmpty(regist.SubDomainInfo.SubDomainId))
                    {
                        checkResponse(null, null);
                        return;
                    }
                    // In new mode every row is an added terminal, since no row has a Tag.
                    foreach (clsVpnTermInfo vpnTerm in addedList)
                    {
                        vpnTerm.SubDomainInfo = new clsSubDomainInfo();
                        vpnTerm.SubDomainInfo.SubDomainId = regist.SubDomainInfo.SubDomainId;
                    }
                    registVpnTerms(addedList, regist.SubDomainInfo.SubDomainId);
                    return;
                }

                // Order matters: deletions run before additions, matching the licence count in
                // validation, where removed terminals offset added ones.
                if (subDomainChanged)
                {
                    errorFallbackMessage = nameof(Properties.ErrorResource.Message_SetSubDomain_RegistError);
                    SetSubDomainResponse set = LibraryContext.Library.SetSubDomain(UserContext.DomainName, subDomainInfo);
                    if (!checkResponse(set.Response, set.ApiURL))
                    {
                        return;
                    }
                    saved = true;
                }
                if (removedList.Count > 0)
                {
                    errorFallbackMessage = nameof(Properties.ErrorResource.Message_VPNTerminal_DeleteError);
                    // FORCE_DELETE deletes terminals even while they are connected.
                    DeleteVPNtermResponse delete = LibraryContext.Library.DeleteVpnTerm(UserContext.DomainName, removedList, FORCE_DELETE);
                    if (!checkResponse(delete.Response, delete.ApiURL))
                    {
                        return;
                    }
                    saved = true;
                }
                if (changedList.Count > 0)
                {
                    errorFallbackMessage = nameof(Properties.ErrorResource.Message_VPNTerminal_SetError);
                    SetVPNtermResponse setTerm = LibraryContext.Library.SetVpnTerm(UserContext.DomainName, changedList);
                    if (!checkResponse(setTerm.Response, setTerm.ApiURL))
                    {
                        return;
                    }
                    saved = true;
                }
                if (addedList.Count > 0)
                {
                    errorFallbackMessage = nameof(Properties.ErrorResource.Message_VPNTerminal_RegistError);
                    registVpnTerms(addedList, subDomainId);
                }
            });
            // An error returned from the wait form counts as a failure even if no step recorded
            // one.
            failed = failed || errorException != null;

            if (failed)
            {
                // The name is resolved here because the UI culture is set on this thread only.
                string fallbackMessage = Properties.ErrorResource.ResourceManager.GetString(errorFallbackMessage, Properties.ErrorResource.Culture);
                // With neither a code nor an exception there is nothing for showResponseError to
                // look up; this happens for a null response or a missing subdomain ID.
                if (errorException == null && errorResponseCode == null)
                {
                    // No code came back to look up, so the step's own message is shown.
                    MessageBox.Show(this, fallbackMessage, Properties.Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // The exception passed here is always null on this branch.
                    HandleLog4Net.WriteError("[ERROR]SubDomainInformation", errorException);
                }
                else
                {
                    showResponseError(errorApiUrl, errorResponseCode, errorException, fallbackMessage, "SubDomainInformation");
                }
                if (!saved)
                {
                    // Nothing changed on the server: the dialog stays open with the entries.
                    return;
                }
            }

            // Reached after full success, and also after a partial failure once something was
            // saved; the caller gets OK in both cases.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// [キャンセル]ボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // btnCancel is also the form's CancelButton, so Esc ends the dialog the same way, and
            // nothing is sent to the server.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion
    }
}
