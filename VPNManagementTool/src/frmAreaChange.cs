/*
 * Lets the user move one access point to another VPN area. The caller sets SelectedSubDomainInfo
 * before showing the form. Load fetches the domain's areas, fills cmbVpnArea in the same order as
 * vpnAreaList and preselects the current area. OK sends the access point with the chosen area,
 * closing with OK on success and Cancel when nothing changed, and staying open after an error.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using VPNManagementTool.Context;
using VPNManagementToolLib.DataAccess;
using VPNManagementToolLib.DataModel.Auth;
using VPNManagementToolLib.Util;

namespace VPNManagementTool
{
    /// <summary>
    /// エリア変更画面
    /// </summary>
    /// <remarks>
    /// Lists the VPN areas of system/get_vpn_areas and moves the access point to the chosen one by
    /// sending the access point with its new VpnArea to subdomain/set.
    /// </remarks>
    public partial class frmAreaChange : BaseForm
    {
        /// <summary>対象アクセスポイント（frmMainのコピー）</summary>
        private clsSubDomainIncludeVpnTermInfo selectedSubDomainInfo = null;

        /// <summary>エリア一覧（cmbVpnAreaと同じ順）</summary>
        private List<clsVpnArea> vpnAreaList = new List<clsVpnArea>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmAreaChange()
        {
            InitializeComponent();
        }

        /// <summary>
        /// エリアを変更するアクセスポイント
        /// </summary>
        public clsSubDomainIncludeVpnTermInfo SelectedSubDomainInfo
        {
            // Must be set before the form loads, because frmAreaChange_Load reads its
            // SubDomainInfo with no null check.
            set { selectedSubDomainInfo = value; }
        }

        /// <summary>
        /// エリア名（UIカルチャに合わせる）
        /// </summary>
        private static string getAreaName(clsVpnArea area)
        {
            // Same rule as clsAddress.Country: only ja-JP shows the Japanese name.
            if (Thread.CurrentThread.CurrentUICulture.Name == "ja-JP")
            {
                return area.VpnAreaNameJP;
            }
            // Any other UI culture, including plain "ja", gets the English name.
            return area.VpnAreaNameEn;
        }

        /// <summary>
        /// Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmAreaChange_Load(object sender, EventArgs e)
        {
            clsSubDomainInfo subDomainInfo = selectedSubDomainInfo.SubDomainInfo;
            lblAccessPointName.Text = subDomainInfo.SubDomainName;
            lblCurrentArea.Text = string.Empty;
            // OK stays disabled until the areas are loaded, so a refused request, an exception or
            // an empty list leaves only Cancel usable.
            btnOK.Enabled = false;

            try
            {
                GetVPNAreasResponse response = LibraryContext.Library.GetVpnAreaInfo(UserContext.DomainName);

                if (response.Response.ResponseCode != EnumDatas.Types.ResponseCommon.E0000000.ToString())
                {
                    string message = ResponseMessageDA.GetMessage(response.ApiURL, response.Response.ResponseCode);
                    MessageBox.Show(message, Properties.Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    HandleLog4Net.WriteError(string.Format("[ERROR]AreaChange GetVpnAreaInfo message:{0}", message.Replace("\r\n", " ")));
                    return;
                }

                if (response.VpnAreaList != null)
                {
                    // A null list is treated as no areas.
                    vpnAreaList.AddRange(response.VpnAreaList);
                }

                // When the access point has no VpnArea, currentAreaNo is null and lblCurrentArea
                // stays empty, unless some area's VpnAreaNo is also null.
                string currentAreaNo = (subDomainInfo.VpnArea != null) ? subDomainInfo.VpnArea.VpnAreaNo : null;
                foreach (clsVpnArea area in vpnAreaList)
                {
                    // A null name is added as an empty item so the combo's indexes keep matching
                    // vpnAreaList, which btnOK_Click relies on.
                    cmbVpnArea.Items.Add(getAreaName(area) ?? string.Empty);
                    if (area.VpnAreaNo == currentAreaNo)
                    {
                        lblCurrentArea.Text = getAreaName(area);
                        // Items.Count - 1 is the index of the item just added. For example, when
                        // the current area is the third in the list, index 2 is selected.
                        cmbVpnArea.SelectedIndex = cmbVpnArea.Items.Count - 1;
                    }
                }

                btnOK.Enabled = vpnAreaList.Count > 0;
            }
            catch (Exception ex)
            {
                // Only logged. OK stays disabled because the line that enables it is skipped.
                HandleLog4Net.WriteError("[ERROR]AreaChange_Load", ex);
            }
        }

        /// <summary>
        /// [OK]ボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (cmbVpnArea.SelectedIndex < 0)
            {
                return;
            }

            clsVpnArea newArea = vpnAreaList[cmbVpnArea.SelectedIndex];
            // The new area is set on this new object, not on selectedSubDomainInfo.
            clsSubDomainInfo subDomainInfo = new clsSubDomainInfo(selectedSubDomainInfo.SubDomainInfo);

            // Choosing the current area changes nothing.
            if (subDomainInfo.VpnArea != null && subDomainInfo.VpnArea.VpnAreaNo == newArea.VpnAreaNo)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
                return;
            }
            subDomainInfo.VpnArea = new clsVpnArea(newArea);

            SetSubDomainResponse response = null;
            // When the call throws, response is never assigned and stays null, so the error path
            // below checks it for null.
            Exception error = runWithWaitForm(delegate
            {
                response = LibraryContext.Library.SetSubDomain(UserContext.DomainName, subDomainInfo);
            });

            // The || short-circuits, so response.Response is read only when no exception occurred.
            if (error != null || response.Response.ResponseCode != EnumDatas.Types.ResponseCommon.E0000000.ToString())
            {
                showResponseError(response == null ? null : response.ApiURL,
                                  response == null ? null : response.Response.ResponseCode,
                                  error, Properties.ErrorResource.Message_SetSubDomain_RegistError, "AreaChange");
                // The dialog stays open so another area can be chosen.
                return;
            }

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
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
