/*
 * Runs the main window: it loads the domain tree from the server into UserContext and shows it as
 * a TreeView. The tree has the domain as its root, an access point branch holding optional group
 * nodes and terminal nodes, and a user branch. The property pane shown matches the Tag type of the
 * selected node. Menus are enabled from the login permission, the node type and the flags
 * isInitVPNClient and isVPNConnect. frmMain_Shown builds the tree, starts the periodic state
 * worker, initialises the VPN client and resumes saved routes; refresh rebuilds everything and
 * reselects the saved node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VPNManagementTool.EnumDatas.Types;
using VPNManagementTool.EnumDatas.TypesHelper;
using VPNManagementTool.Convert;
using VPNManagementTool.Context;
using VPNManagementTool.Properties;
using VPNManagementTool.Threads;
using VPNManagementToolLib.DataModel.Auth;
using VPNManagementToolLib.Util;
using VPNManagementToolLib.DataAccess;
using VPNManagementToolLib.DataModel;
using VPNManagementToolLib.DataModel.VPN;
using Microsoft.Win32;

using VPNManagementTool.UserControls;

namespace VPNManagementTool
{
    public partial class frmMain : BaseForm
    {
        /// <summary>
        /// The four property panes are created and docked in initializeUserControl. showInformation
        /// hides all four and then makes at most one visible, chosen by the Tag type of the
        /// selected node. Group nodes and tagless parent nodes leave every pane hidden.
        /// </summary>
        private uctlDomainInformation uctlDomainInformation;
        private uctlSubDomainInformation uctlSubDomainInformation;
        private uctlVPNTerminalInformation uctlVPNTerminalInformation;
        private uctlUserInformation uctlUserInformation;
        /// <summary>
        /// Set just before Close by each handler that catches clsSessionTimeoutReLoginException.
        /// FormClosing then skips both the logout prompt and the logout call, and FormClosed sends
        /// the user back to the login form whatever the logout option says.
        /// </summary>
        private bool isSessionTimeout = false;
        /// <summary>
        /// Set only in the proxy handlers, when re-initialising the library with the new proxy
        /// settings throws. FormClosing then logs out without asking, and FormClosed does not open
        /// the login form.
        /// </summary>
        private bool isApplicationExit = false;
        /// <summary>
        /// False until LibraryContext.Library.InitVPNClient returns without throwing. While it is
        /// false, showInformation skips the VPN branch for every node type, so connect and
        /// disconnect both stay disabled.
        /// </summary>
        private bool isInitVPNClient = false;
        /// <summary>
        /// True after connectVPN succeeds or after frmMain_Shown resumes saved routes. False after
        /// disconnectVPN or the monitor's disconnected callback. showInformation uses it to decide
        /// whether connect or disconnect is offered for a domain, access point or terminal node.
        /// </summary>
        private bool isVPNConnect = false;
        /// <summary>
        /// Connection monitor for the current VPN session. connectVPN releases any previous
        /// instance and creates a new one, disconnectVPN only stops it, and logout or a session
        /// timeout releases it.
        /// </summary>
        private CheckConnectVPN checkConnectVPN = null;
        /// <summary>
        /// Periodic terminal state worker. setVpnTermStateUpdate replaces it on start-up, after
        /// each refresh and after the option dialog, and stops it when the interval setting is zero
        /// minutes. logout and the timeout path of FormClosing release it.
        /// </summary>
        private VpnTermStateUpdate vpnTermStateUpdate = null;
        /// <summary>
        /// Folder of the running assembly, set in the constructor. miVersion_Click joins it with a
        /// relative agreement path from the settings.
        /// </summary>
        private string appPath = null;
        /// <summary>
        /// Read once in initializeForm from UserContext.UserInfo.PermType. It drives every
        /// menu-enabling decision in the ctrl* methods, initializeMenuStrip and
        /// getNewAccessPointEnable. The user-editing handlers compare the raw PermType strings
        /// instead.
        /// </summary>
        private UserPermType loginUserPermType = UserPermType.None;
        /// <summary>
        /// ID of the access point the VPN is connected to, or empty when there is none. Both
        /// refresh handlers pass it to changeSubDomainNodeIcon so that the rebuilt tree keeps the
        /// connected image on that access point.
        /// </summary>
        private String strConnectSubDomainId = String.Empty;
        /// <summary>
        /// Together with the two fields below, this describes the node saved by
        /// setLastSelectedNode. It holds the Tag type name (null for tagless nodes), the key from
        /// getNodeKey and the image index. selectLastSelectedNode matches on these after a refresh
        /// has replaced every node.
        /// </summary>
        private String lastSelectedNodeTagName = null;
        private String lastSelectedNodeKey = null;
        /// <summary>
        /// Stays -1 until setLastSelectedNode has saved a node.
        /// </summary>
        private int lastSelectedNodeImageIndex = -1;


        //イベントハンドラ
        CheckConnectVPN.ConnectHandler vpnConnectHandler;
        /// <summary>
        /// These delegates are built once in the constructor and assigned to every new
        /// CheckConnectVPN and VpnTermStateUpdate instance. Replacing a worker therefore keeps the
        /// same callback methods.
        /// </summary>
        CheckConnectVPN.DisConnectedHandler vpnDisConnectedHandler;
        CheckConnectVPN.FailedHandler vpnFailedHandler;
        PowerModeChangedEventHandler powerModeChangedHandler;
        VpnTermStateUpdate.ComplitedHandler stateComplitedHandler;
        VpnTermStateUpdate.FailedHandler stateFailedHandler;
        /// <summary>
        /// Keyed by user ID and filled from ClsGroupCommon.getUserStateNodeDic in createTreeView.
        /// createTreeView only checks whether a user ID is a key: a present key gives the user node
        /// image 11 instead of 6.
        /// </summary>
        private Dictionary<string, string> m_UserStateDic;
        /// <summary>
        /// Result of ClsGroupCommon.setAccessCtrlInfo, read again in createTreeView and in
        /// updateVpnTerm(subDomainInfo). When it is true, createGroupTreeView adds no terminal
        /// nodes of its own and returns only what getTreeNodeDic placed in the list.
        /// </summary>
        private bool m_UserAccessCfg;

        /// <summary>
        /// 初期化
        /// </summary>
        public frmMain()
        {
            // Must run first, because it creates the tree, menu items, toolbar buttons and status
            // labels that initializeForm configures.
            InitializeComponent();

            // Reads UserContext.UserInfo, so a logged-in user must exist before this form is
            // constructed. Through initializeMenuStrip and ctrlSubDomainMenuEnabled, it also makes
            // the licence requests to the server during construction.
            initializeForm();

            //実行ファイルのパス
            appPath = System.IO.Path.GetDirectoryName(
                   System.Reflection.Assembly.GetExecutingAssembly().Location);

            // Targets for the connection monitor's three outcomes: connected, disconnected and
            // failed check.
            vpnConnectHandler = new CheckConnectVPN.ConnectHandler(checkConnectVPN_Connect);
            vpnDisConnectedHandler = new CheckConnectVPN.DisConnectedHandler(checkConnectVPN_DisConnected);
            vpnFailedHandler = new CheckConnectVPN.FailedHandler(checkConnectVPN_Failed);
            // Handed to each CheckConnectVPN as its power mode handler.
            // checkConnectVPN_PowerChanged acts on the Resume mode and ignores every other mode.
            powerModeChangedHandler = new PowerModeChangedEventHandler(checkConnectVPN_PowerChanged);

            // Targets for the state worker's success and failure callbacks.
            stateComplitedHandler = new VpnTermStateUpdate.ComplitedHandler(vpnTermStateUpdate_Complited);
            stateFailedHandler = new VpnTermStateUpdate.FailedHandler(vpnTermStateUpdate_Failed);
        }

        /// <summary>
        /// メイン画面表示初期化
        /// </summary>
        private void initializeForm()
        {
            // The caption is built from UserContext.UserInfo.FullName.
            setFormCaption();

            //認証ユーザ権限種別取得
            loginUserPermType = ConvertUserPermType.getUserPermType(UserContext.UserInfo.PermType);

            //メニュー制御
            initializeMenuStrip(loginUserPermType);

            //プロパティ領域の初期化
            initializeUserControl();

            //ステータスバーの初期化
            initializeStatusStrip();

            // Starts empty so that the field holds a dictionary until createTreeView replaces it
            // with the server's user states. m_UserAccessCfg starts false for the same span.
            m_UserStateDic = new Dictionary<string, string>();
            m_UserAccessCfg = false;
        }

        /// <summary>
        /// メニュー制御
        /// </summary>
        private void initializeMenuStrip(UserPermType userPermType)
        {
            // Logout is enabled for every permission type. The items that depend on the selection
            // start disabled, and showInformation enables them later.
            miLogout.Enabled = true;

            //ドメイン機器設定(ドメインを選択時有効)
            miModifyDomain.Enabled = false;

            //接続メニュー(ドメインを選択時有効)
            miConnectVPN.Enabled = false;
            // Only the VPN menu items are disabled here. The toolbar buttons keep their state
            // until ctrlVPNEnabled runs, which frmMain_Shown and both refresh handlers call before
            // rebuilding the tree.
            miDisconnectVPN.Enabled = false;

            //配下アクセスポイント操作ボタン
            ctrlSubDomainMenuEnabled(false);

            //配下グループ制御ボタン
            ctrlGroupMenuEnabled( false );

            //ドメイン管理者、または根管理者の場合は有効
            if (userPermType == UserPermType.Domain ||
                userPermType == UserPermType.Administrator)
            {
                //新規利用者の有効判定
                miNewUser.Enabled = true;

                //ドメイン管理設定の有効判定
                miDomainOptionSetting.Enabled = true;
            }
            else
            {
                // Logins other than Domain and Administrator can neither add users nor open the
                // domain option dialog.
                miNewUser.Enabled = false;
                miDomainOptionSetting.Enabled = false;
            }

            //配下利用者操作ボタン
            ctrlUserMenuEnabled(false);

            // View, tool and help items are enabled for every permission type.
            miShowDomain.Enabled = true;
            miRefresh.Enabled = true;
            miProxySettings.Enabled = true;
            miOptionSettings.Enabled = true;
            miVersion.Enabled = true;

            switch (userPermType)
            {
                case UserPermType.Domain:
                    break;
                case UserPermType.Administrator:
                    break;
                case UserPermType.User:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// プロパティ領域初期化
        /// </summary>
        private void initializeUserControl()
        {
            // The panes are created once per form and disposed in frmMain_FormClosed. The access
            // point pane also gets Release before it is disposed.
            uctlDomainInformation = new uctlDomainInformation();
            uctlSubDomainInformation = new uctlSubDomainInformation();
            uctlVPNTerminalInformation = new uctlVPNTerminalInformation();
            uctlUserInformation = new uctlUserInformation();

            // All four panes share Panel2 and fill it, so the visible pane covers the whole right
            // side.
            scMain.Panel2.Controls.Add(uctlDomainInformation);
            scMain.Panel2.Controls.Add(uctlSubDomainInformation);
            scMain.Panel2.Controls.Add(uctlVPNTerminalInformation);
            scMain.Panel2.Controls.Add(uctlUserInformation);

            uctlDomainInformation.Dock = DockStyle.Fill;
            uctlSubDomainInformation.Dock = DockStyle.Fill;
            uctlVPNTerminalInformation.Dock = DockStyle.Fill;
            uctlUserInformation.Dock = DockStyle.Fill;

            // All panes stay hidden until a node is selected.
            uctlDomainInformation.Visible = false;
            uctlSubDomainInformation.Visible = false;
            uctlVPNTerminalInformation.Visible = false;
            uctlUserInformation.Visible = false;
        }

        /// <summary>
        /// ステータスバー初期化
        /// </summary>
        private void initializeStatusStrip()
        {
            // Restores the default text of the connection label and clears both the message label
            // and the access-list label. disconnectVPN calls this method too, so a disconnect also
            // wipes any earlier error message.
            lblConnectSubDomain.Text = Resources.ConnectSubDomain;
            lblMessage.Text = String.Empty;
            lblAccessStatus.Text = String.Empty;
        }

        /// <summary>
        /// VPNメニュー制御
        /// </summary>
        /// <param name="connect">接続メニュー表示/非表示</param>
        /// <param name="disConnect">切断メニュー表示/非表示</param>
        private void ctrlVPNEnabled(Boolean connect, Boolean disConnect)
        {
            // Keeps each menu item and its toolbar button in step. For example, (false, true)
            // while connected, (true, false) after a disconnect, and (false, false) while a
            // refresh or the first load runs.
            miConnectVPN.Enabled = connect;
            btnConnectVPN.Enabled = connect;
            miDisconnectVPN.Enabled = disConnect;
            btnDisconnectVPN.Enabled = disConnect;
        }

        /// <summary>
        /// 利用者操作ボタン制御
        /// </summary>
        /// <param name="enable">メニュー項目有効/無効</param>
        private void ctrlUserMenuEnabled(Boolean enable)
        {
            //ドメイン管理者、または根管理者の場合は有効
            if (loginUserPermType == UserPermType.Domain ||
                loginUserPermType == UserPermType.Administrator)
            {

                // For Domain and Administrator logins, the four user items follow enable.
                // showInformation passes true only when a user node is selected, and false for
                // every other node type.
                miDeleteUser.Enabled = enable;
                miModifyUser.Enabled = enable;
                miChangeUserPassword.Enabled = enable;              

                miUserAccessSetting.Enabled = enable;
            }
            else
            {
                // Other logins keep the user items disabled even when a user node is selected. The
                // handlers still check the PermType strings themselves.
                miDeleteUser.Enabled = false;
                miModifyUser.Enabled = false;
                miChangeUserPassword.Enabled = false;

                miUserAccessSetting.Enabled = false;
            }
        }

        /// <summary>
        /// アクセスポイント操作ボタン制御
        /// </summary>
        /// <param name="enable">メニュー項目有効/無効</param>
        private void ctrlSubDomainMenuEnabled(Boolean enable)
        {
            // Evaluated on every call, so each menu reset makes the licence and count requests to
            // the server.
            miNewAccessPoint.Enabled = getNewAccessPointEnable(UserContext.DomainName);

            //ドメイン管理者、または根管理者の場合は有効
            if (loginUserPermType == UserPermType.Domain ||
                loginUserPermType == UserPermType.Administrator)
            {
                // For Domain and Administrator logins, these items follow enable. showInformation
                // passes true only for an access point node.
                miModifyAccessPoint.Enabled = enable;
                miDeleteAccessPoint.Enabled = enable;

                //エリア変更利用可否
                miModifyArea.Enabled = enable;
                // Group allocation and group creation follow access point selection, like modify
                // and delete.
                miAllocGroup.Enabled = enable;
                miCreateGroup.Enabled = enable;
            }
            else
            {
                // Other logins keep these access point items disabled. New was already decided
                // above by getNewAccessPointEnable, which returns false for them without
                // contacting the server.
                miModifyAccessPoint.Enabled = false;
                miDeleteAccessPoint.Enabled = false;
                miModifyArea.Enabled = false;
                miAllocGroup.Enabled = false;
                miCreateGroup.Enabled = false;
            }
        }

        /// <summary>
        /// グループ制御ボタン表示制御
        /// </summary>
        /// <param name="enable">メニュー有効/無効</param>
        private void ctrlGroupMenuEnabled(Boolean enable)
        {
            if (loginUserPermType == UserPermType.Domain ||
                loginUserPermType == UserPermType.Administrator)
            {
                // showInformation passes true only when a group node is selected.
                miDeleteGroup.Enabled = enable;
                miUpdateGroup.Enabled = enable;
            }
            else
            {
                miDeleteGroup.Enabled = false;
                miUpdateGroup.Enabled = false;
            }
        }

        /// <summary>
        /// アクセスポイント操作ボタン制御
        /// </summary>
        private void ctrlSubDomainMenuDisabled()
        {
            //新規アクセスポイント操作ボタン
            miNewAccessPoint.Enabled = false;

            //アクセスポイント操作ボタン
            miModifyAccessPoint.Enabled = false;
            // Unlike ctrlSubDomainMenuEnabled, this method makes no server call. The refresh
            // handlers run it first and then run initializeMenuStrip, which evaluates New again
            // through getNewAccessPointEnable.
            miDeleteAccessPoint.Enabled = false;
        }

        /// <summary>
        /// 画面タイトル設定
        /// </summary>
        private void setFormCaption()
        {
            // The caption shows the logged-in user's full name and is rebuilt when that user
            // renames themself.
            this.Text = String.Format("{0} - {1}",
                    VPNManagementTool.Properties.Resources.SystemName,
                    UserContext.UserInfo.FullName);
        }

        //==================== OPERATION ====================//

        /// <summary>
        /// ドメイン情報呼出
        /// </summary>
        private void createTreeView()
        {
            //プロパティ表示は一旦全部非表示
            uctlDomainInformation.Visible = false;
            uctlSubDomainInformation.Visible = false;
            uctlVPNTerminalInformation.Visible = false;
            uctlUserInformation.Visible = false;

            // ドメイン情報を取得する
            UserContext.DomainTreeInfo =
                LibraryContext.Library.GetDomainTreeInfo(UserContext.DomainName, false);

            // アクセス制御情報取得
            m_UserAccessCfg = ClsGroupCommon.setAccessCtrlInfo(UserContext.DomainName, UserContext.UserInfo.UserId);
            // Users whose ID is a key in this dictionary start with the online user icon; later
            // updates come from changeUserNodeIcon.
            m_UserStateDic = ClsGroupCommon.getUserStateNodeDic(UserContext.DomainName);

            //画面非表示
            tvMenu.BeginUpdate();

            //初期化
            tvMenu.Nodes.Clear();
            // The image list is attached before any node is created. The indexes used below follow
            // its order: 0/1 access point collapsed plain/connected, 2 access point parent, 3
            // domain, 4/5 access point expanded plain/connected, 6 user, 7 user list, 8 terminal
            // offline, 9 terminal in any other state, 10/12 group closed/open, 11 user online.
            tvMenu.ImageList = imgTreeList;

            //ドメイン名を表示するノード
            TreeNode domainNode = new TreeNode(UserContext.DomainTreeInfo.DomainInfo.DomainName, 3, 3);

            //操作対象情報を格納している場合
            domainNode.Tag = UserContext.DomainTreeInfo.DomainInfo;

            //アクセスポイントの親ノードを表示するノード
            TreeNode accessPointNode = new TreeNode(Resources.AccessPoint, 2, 2);

            // One node is created per cached access point. It gets image 4 because ExpandAll below
            // leaves it expanded, and its children come from createGroupTreeView.
            foreach (clsSubDomainIncludeVpnTermInfo subDomainItem in UserContext.DomainTreeInfo.SubDomainIncludeVpnTermInfoList)
            {
                //アクセスポイント名を表示するノード
                TreeNode subDomainNode = new TreeNode(subDomainItem.SubDomainInfo.SubDomainName, 4, 4);

                //アクセスポイント情報を格納している場合
                subDomainNode.Tag = subDomainItem.SubDomainInfo;

                //ルートノードを作成する場合
                String strSubDomainId = subDomainItem.SubDomainInfo.SubDomainId;

                // グループのツリー
                List<TreeNode> groupNodeInfo = createGroupTreeView(strSubDomainId, subDomainItem.VpnTermInfoList);

                // The list may hold group nodes and terminal nodes side by side.
                foreach (TreeNode groupNode in groupNodeInfo)
                {
                    subDomainNode.Nodes.Add(groupNode);
                }

                //アクセスポイント情報にアクセスポイントノードを配下に配置する
                accessPointNode.Nodes.Add(subDomainNode);
            }

            //利用者名を表示するノード
            TreeNode userNode = new TreeNode(Resources.UserList, 7, 7);
            
            //利用者の親ノードに利用者の子ノードを配置する
            foreach (clsUserInfo userInfoItem in UserContext.DomainTreeInfo.UserInfoList)
            {
                TreeNode subUserNode;

                //利用者名を表示するノード
                if (m_UserStateDic.ContainsKey(userInfoItem.UserId))
                {
                    // Image 11 marks a user listed in m_UserStateDic, and 6 any other user.
                    // changeUserNodeIcon later recomputes both from the worker's data.
                    subUserNode = new TreeNode(userInfoItem.FullName, 11, 11);
                }
                else
                {
                    subUserNode = new TreeNode(userInfoItem.FullName, 6, 6);
                }

                //利用者情報を格納している場合
                subUserNode.Tag = userInfoItem;
                //利用者情報に利用者ノードを配下に配置する
                userNode.Nodes.Add(subUserNode);
            }

            //ドメイン情報にアクセスポイント、利用者ノードを配下に配置する
            domainNode.Nodes.Add(accessPointNode);
            // Order matters: changeSubDomainNodeIcon and changeVpnTermNodeIcon take Nodes[0] as
            // the access point parent and changeUserNodeIcon takes Nodes[1] as the user parent.
            domainNode.Nodes.Add(userNode);

            //ツリービューにドメイン情報を設定する
            tvMenu.Nodes.Add(domainNode);

            //ツリービュー表示
            tvMenu.ExpandAll();
            // BeginUpdate at the start and EndUpdate here suppress redraws while hundreds of nodes
            // may be added.
            tvMenu.EndUpdate();
            tvMenu.Show();

            //ツリービュースクロール
            if (tvMenu.Nodes.Count > 0)
            {
                // Scrolls the tree so that the root node is in view after the rebuild.
                tvMenu.Nodes[0].EnsureVisible();
            }
        }

        /// <summary>
        /// グループのツリーのデータを作成する
        /// </summary>
        /// <param name="subDomainId">サブドメインID</param>
        /// <param name="vpnTermInfoList">端末情報</param>
        /// <returns>ツリーデータ</returns>
        List<TreeNode> createGroupTreeView(string subDomainId, List<clsVpnTermInfo> vpnTermInfoList)
        {
            // ツリーデータ
            List<TreeNode> groupNodeInfo = new List<TreeNode>();

            // ツリーデータをツリーのデータに作りなおす
            Dictionary<String, TreeNode> groupNodeDic =
                ClsGroupCommon.getTreeNodeDic(UserContext.DomainTreeInfo.DomainInfo.DomainName, 
                                                    subDomainId, vpnTermInfoList, groupNodeInfo);
            // グループ管理を使わない場合
            if (m_UserAccessCfg == false)
            {
                // 端末を表示するノードを作る
                foreach (clsVpnTermInfo vpnTermInfoItem in vpnTermInfoList)
                {
                    // Terminal nodes start with image 8. A state update or a click later switches
                    // a node to 9 when its state is anything other than Offline.
                    TreeNode vpnTermNode = new TreeNode(vpnTermInfoItem.TermName, 8, 8);

                    vpnTermNode.Tag = vpnTermInfoItem;

                    // groupNodeDic is keyed by group number. For example, a terminal with GroupNo
                    // "3" is added under the node stored at key "3" when that key exists.
                    if (vpnTermInfoItem.GroupNo != null && groupNodeDic.ContainsKey(vpnTermInfoItem.GroupNo))
                    {
                        groupNodeDic[vpnTermInfoItem.GroupNo].Nodes.Add(vpnTermNode);
                    }
                    else
                    {
                        // Terminals with a null or empty group number, or a group that could not
                        // be read, sit directly under the access point, next to the group nodes.
                        groupNodeInfo.Add(vpnTermNode);
                    }
                }
            }

            // The returned nodes become the direct children of the access point node in both
            // createTreeView and updateVpnTerm(subDomainInfo).
            return groupNodeInfo;
        }

        /// <summary>
        /// ユーザアクセスコンフィグ状態取得
        /// </summary>
        private void updateUserAccessSettingState()
        {
            bool blnErrFlg = false;
            // Asks the server, through ClsGroupCommon, for the logged-in user's access-list state,
            // which is then shown in lblAccessStatus.
            clsUserStateInfo.enumAccessCfgState pFlg = ClsGroupCommon.getuserAccessSettingState(UserContext.DomainName,
                                                        UserContext.UserInfo.UserId, out blnErrFlg);

            // Regist and Error show their resource text, and any other state clears the label.
            switch (pFlg)
            {
                case clsUserStateInfo.enumAccessCfgState.Regist:
                    lblAccessStatus.Text = VPNManagementTool.Properties.Resources.Status_Access_List_Regist;
                    break;
                case clsUserStateInfo.enumAccessCfgState.Error:
                    lblAccessStatus.Text = VPNManagementTool.Properties.Resources.Status_Access_List_Error;
                    break;
                default:
                    lblAccessStatus.Text = String.Empty;
                    break;
            }
        }

        /// <summary>
        /// Resets the panes and VPN menus and refreshes the access-list label. It then chooses the
        /// pane and the menu state from the type name of the node's Tag. isShowStateErrInfo reaches
        /// only getVPNTermState: true sends a lookup error to the status bar, false to a message
        /// box. Exceptions the helpers do not catch propagate to the calling handler, which decides
        /// how to report them.
        /// </summary>
        private void showInformation( TreeNode currentNode, bool isShowStateErrInfo = false)
        {
            // Callers pass tvMenu.SelectedNode, which is null when nothing is selected. The panes
            // and menus are then left as they are.
            if (currentNode == null)
            {
                return;
            }

            // 非表示
            uctlDomainInformation.Visible = false;
            uctlSubDomainInformation.Visible = false;
            uctlVPNTerminalInformation.Visible = false;
            uctlUserInformation.Visible = false;

            // 初期表示
            ctrlVPNEnabled(false, false);
            // Only the two status messages written by isCanVpnConnect are cleared, so errors from
            // other operations stay visible when the selection changes.
            if ( lblMessage.Text == VPNManagementTool.Properties.Resources.Status_VPNState_ModifyPassword
                || lblMessage.Text == VPNManagementTool.Properties.Resources.Status_VPNState_Regist)
            {
                lblMessage.Text = String.Empty;
            }

            // Called on every selection, so each click makes a server call for the access-list
            // state.
            updateUserAccessSettingState();

            //ノードに情報が設定されてない場合(VPN端末)
            if (currentNode.Tag == null)
            {
                //配下アクセスポイント操作ボタン
                ctrlSubDomainMenuEnabled(false);

                //配下グループ制御ボタン
                ctrlGroupMenuEnabled(false);

                // The access point parent and user list parent built by createTreeView carry no
                // Tag. They show no pane and keep the VPN menus disabled from the reset above.
                return;
            }

            //操作対象種別判定
            switch (currentNode.Tag.GetType().Name)
            {
                //操作対象の情報がドメイン情報の場合
                case "clsDomainInfo":
                    // ＶＰＮクライアントの初期化の場合
                    if (isInitVPNClient)
                    {
                        // ＶＰＮ接続中
                        if (isVPNConnect)
                        {
                            // While connected, disconnect is the one VPN action offered from a
                            // domain node. The access point and terminal cases below do the same.
                            ctrlVPNEnabled(false, true);
                        }
                        // ＶＰＮ未接続
                        else
                        {
                            // isCanVpnConnect asks the server for the virtual hub state and also
                            // writes the status message, so connect is enabled only in the Normal
                            // state.
                            ctrlVPNEnabled(isCanVpnConnect(), false);
                        }
                    }

                    //ドメイン情報プロパティ表示
                    uctlDomainInformation.DomainInfo = currentNode.Tag as clsDomainInfo;
                    // Setting is called after DomainInfo is assigned so that the pane renders the
                    // domain just selected.
                    uctlDomainInformation.Setting();
                    uctlDomainInformation.Visible = true;
                    // New is evaluated here and again inside ctrlSubDomainMenuEnabled(false)
                    // below. A domain click therefore makes the licence requests twice, and the
                    // second result stays in effect.
                    miNewAccessPoint.Enabled = getNewAccessPointEnable(UserContext.DomainName);
                    // Only the Domain permission type may edit the domain itself; Administrator
                    // gets the other domain-level menus but not this one.
                    if (loginUserPermType == UserPermType.Domain)
                    {
                        miModifyDomain.Enabled = true;
                    }
                    else
                    {
                        miModifyDomain.Enabled = false;
                    }

                    //配下アクセスポイント操作ボタン
                    ctrlSubDomainMenuEnabled(false);

                    //配下グループ表示制御
                    ctrlGroupMenuEnabled(false);

                    //配下利用者操作ボタン
                    ctrlUserMenuEnabled(false);

                    break;

                //操作対象の情報がアクセスポイント情報の場合
                case "clsSubDomainInfo":

                    // ＶＰＮクライアントの初期化の場合
                    if (isInitVPNClient)
                    {
                        // ＶＰＮ接続中
                        if (isVPNConnect)
                        {
                            ctrlVPNEnabled(false, true);
                        }
                        // ＶＰＮ未接続
                        else
                        {
                            ctrlVPNEnabled(isCanVpnConnect(), false);
                        }
                    }
                    
                    //アクセスポイント情報プロパティ表示
                    clsSubDomainInfo subDomainInfo = currentNode.Tag as clsSubDomainInfo;
                    uctlSubDomainInformation.SubDomainInfo = subDomainInfo;
                    // The pane shows only the terminals that ClsGroupCommon allows this user to
                    // access, out of the cached list for the access point.
                    List<clsVpnTermInfo> allList = UserContext.GetVpnTermInfo( subDomainInfo.SubDomainId );
                    uctlSubDomainInformation.VpnTermInfoList = ClsGroupCommon.selectAccessVpnTermInfo(subDomainInfo.SubDomainId, allList);
                    uctlSubDomainInformation.Setting();
                    uctlSubDomainInformation.Visible = true;
                    // The domain edit item is tied to the domain node, so an access point
                    // selection turns it off.
                    miModifyDomain.Enabled = false;

                    //配下アクセスポイント操作ボタン
                    ctrlSubDomainMenuEnabled(true);

                    //配下グループ表示制御
                    ctrlGroupMenuEnabled(false);

                    //配下利用者操作ボタン
                    ctrlUserMenuEnabled(false);

                    // Compares with SubDomainName because connectVPN stores the name in this
                    // shared field.
                    if (ClsPublic.strConnectSubDomainId == subDomainInfo.SubDomainName)
                    {
                        // エリア変更メニュー制御（接続中は無効化）
                        miModifyArea.Enabled = false;
                    }
                    else
                    {
                        // エリア変更メニュー制御
                        miModifyArea.Enabled = (loginUserPermType == UserPermType.Domain ||
                            loginUserPermType == UserPermType.Administrator);
                    }
                    break;

                //操作対象の情報がグループ情報の場合
                case "clsGroupInfo":

                    //配下アクセスポイント操作ボタン
                    ctrlSubDomainMenuEnabled(false);

                    //配下利用者操作ボタン
                    ctrlUserMenuEnabled(false);

                    //配下グループ表示制御
                    ctrlGroupMenuEnabled(true);

                    // Group nodes show no pane and have no VPN branch, so connect and disconnect
                    // stay disabled from the reset at the top. Group delete and update are enabled
                    // for Domain and Administrator logins.
                    break;

                //操作対象の情報が端末情報の場合
                case "clsVpnTermInfo":

                    //ＶＰＮクライアントの初期化の場合
                    if (isInitVPNClient)
                    {
                        // ＶＰＮ接続中
                        if ( isVPNConnect )
                        {
                            ctrlVPNEnabled(false, true);
                        }
                        // ＶＰＮ未接続
                        else
                        {
                            ctrlVPNEnabled(isCanVpnConnect(), false);
                        }
                    }

                    clsVpnTermInfo vpnTermInfo = currentNode.Tag as clsVpnTermInfo;
                    // Fetches fresh terminal state from the server on each selection; null on an
                    // error response, in which case the icon is left as it was.
                    clsVpnTermStateInfo vpnTermStateInfo = getVPNTermState(vpnTermInfo.ActiveId, isShowStateErrInfo);

                    //端末情報プロパティ表示
                    uctlVPNTerminalInformation.VpnTermInfo = currentNode.Tag as clsVpnTermInfo;
                    // The pane receives null when the state lookup returned an error.
                    uctlVPNTerminalInformation.VpnTermStateInfo = vpnTermStateInfo;
                    uctlVPNTerminalInformation.Setting();
                    uctlVPNTerminalInformation.Visible = true;

                    if (null != vpnTermStateInfo)
                    {
                        // The enum value is turned into its numeric string and parsed back by the
                        // helper; only Offline selects image 8, every other state image 9.
                        if (VPNStatusHelper.GetEnum(((int)vpnTermStateInfo.VpnState).ToString()) == VPNStatus.Offline)
                        {
                            currentNode.ImageIndex = 8;
                            currentNode.SelectedImageIndex = 8;
                        }
                        else
                        {
                            currentNode.ImageIndex = 9;
                            currentNode.SelectedImageIndex = 9;
                        }

                        // Runs only when state information arrived. The access point and group
                        // menu resets below run in both cases.
                        miModifyDomain.Enabled = false;
                        ctrlUserMenuEnabled(false);
                    }

                    //配下アクセスポイント操作ボタン
                    ctrlSubDomainMenuEnabled(false);

                    //配下グループ表示制御
                    ctrlGroupMenuEnabled(false);

                    break;

                //操作対象の情報が利用者情報の場合
                case "clsUserInfo":

                    //利用者情報プロパティ表示
                    uctlUserInformation.UserInfo = currentNode.Tag as clsUserInfo;
                    uctlUserInformation.Setting();
                    uctlUserInformation.Visible = true;
                    miModifyDomain.Enabled = false;

                    //利用者操作ボタン
                    ctrlUserMenuEnabled(true);

                    //配下アクセスポイント操作ボタン
                    ctrlSubDomainMenuEnabled(false);

                    //配下グループ表示制御
                    ctrlGroupMenuEnabled(false);

                    break;

                // Tag types not listed above show no pane and disable the access point and group
                // items.
                default:

                    //配下アクセスポイント操作ボタン
                    ctrlSubDomainMenuEnabled(false);

                    //配下グループ表示制御
                    ctrlGroupMenuEnabled(false);

                    break;
            }
        }

        /// <summary>
        /// 親ノード(アクセスポイント)取得
        /// </summary>
        /// <param name="node">ノード</param>
        /// <returns>ツリーノード</returns>
        private TreeNode getParentSubDomainTreeNode(TreeNode node)
        {
            // Walks up until a node whose Tag is null or is access point info; returns the first
            // such node, or null if the root is passed.
            TreeNode parentNode = null;

            if (node != null)
            {
                parentNode = node.Parent;

                // Example: a terminal climbs to its group node (clsGroupInfo, keep climbing) and
                // stops at the access point. A user node stops at the tagless user list parent,
                // which callers then reject with an "as" cast to clsSubDomainInfo.
                while (parentNode != null)
                {
                    // アクセスポイント、または情報のないノードの場合
                    if (parentNode.Tag == null || parentNode.Tag.GetType().Name == "clsSubDomainInfo")
                    {
                        break;
                    }

                    parentNode = parentNode.Parent;
                }
            }

            return parentNode;
        }

        /// <summary>
        /// 端末情報ノードの親ノードからアクセスポイント情報を取得
        /// </summary>
        /// <param name="vpnTermNode">端末情報ノード</param>
        /// <returns>アクセスポイント情報</returns>
        private clsSubDomainInfo getSubDomainOfVpnTermNode(TreeNode vpnTermNode)
        {
            // Stays null unless the node is a terminal with a tagged parent and an access point
            // ancestor.
            clsSubDomainInfo subDomainInfo = null;

            // 端末情報の場合
            if (vpnTermNode != null && vpnTermNode.Tag != null 
                && vpnTermNode.Tag.GetType().Name == "clsVpnTermInfo"
                && vpnTermNode.Parent != null && vpnTermNode.Parent.Tag != null)
            {
                TreeNode parentNode = getParentSubDomainTreeNode(vpnTermNode);
                if (null != parentNode && parentNode.Tag.GetType().Name == "clsSubDomainInfo")
                {
                    subDomainInfo = vpnTermNode.Parent.Tag as clsSubDomainInfo;
                }
            }

            return subDomainInfo;
        }

        /// <summary>
        /// 端末詳細情報の取得
        /// </summary>
        /// <param name="activeID">端末ID</param>
        /// <returns>最新の端末詳細情報</returns>
        private clsVpnTermStateInfo getVPNTermState(String activeID , bool isShowStateErrInfo)
        {
            // Queries the server for every state item of one terminal in the logged-in domain.
            // Exceptions raised by the library call are not caught here.
            GetVPNTermStateResponse getVPNTermStateResponse =
                LibraryContext.Library.GetVPNTermState(
                    UserContext.DomainName,
                    activeID,
                    GetVPNTermStateRequest.enumQueryType.AllItem);

            // Success is the response code string E0000000; anything else is mapped to a user
            // message through the API URL and code.
            if (getVPNTermStateResponse.Response.ResponseCode == ResponseCommon.E0000000.ToString())
            {
                // A success response is expected to carry at least one entry; the first one is
                // taken.
                return getVPNTermStateResponse.VpnTermInfoList[0];
            }
            else
            {
                //利用者メッセージ取得
                String message = ResponseMessageDA.GetMessage(
                    getVPNTermStateResponse.ApiURL,
                    getVPNTermStateResponse.Response.ResponseCode);


                // True sends the error to the status bar for background or click updates; false
                // shows a message box.
                if ( isShowStateErrInfo )
                {
                    // Line breaks are turned into spaces so that the message fits the one-line
                    // status label.
                    lblMessage.Text = message.Replace("\r\n", " ");
                    //アクセスポイント作成後、自動ＡＰ設定時もエラー情報を表示する
                }else
                {
                    MessageBox.Show(
                        message,
                        Resources.SystemName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }

                // The error is logged in both display modes.
                HandleLog4Net.WriteError(
                        String.Format("[ERROR]Main GetVPNTermState message:{0}", 
                        (message.Replace("\r\n", " "))));
            }

            // Reached only after an error response.
            return null;
        }

        /// <summary>
        /// 端末情報の更新
        /// </summary>
        /// <param name="currentNode">対象ノード</param>
        private void updateVpnTerm(TreeNode currentNode)
        {
            // Null for non-terminal nodes and for terminals not resolved to an access point. The
            // node is then left unchanged and nothing is read from the server.
            clsSubDomainInfo subDomainInfo = getSubDomainOfVpnTermNode(currentNode);

            if (subDomainInfo != null)
            {
                clsVpnTermInfo vpnTermInfo = currentNode.Tag as clsVpnTermInfo;
                // Re-reads the single terminal from the server so its name and tag reflect changes
                // made elsewhere; null when the server fails or returns no entry.
                clsVpnTermInfo updateVpnTermInfo = getVPNTerm(vpnTermInfo.ActiveId, true);

                if (updateVpnTermInfo != null)
                {
                    // The cached list is updated first, and the node takes the object returned
                    // from the cache so node and cache share one instance.
                    clsVpnTermInfo retVpnTermInfo = UserContext.UpdateVpnTermInfo(subDomainInfo.SubDomainId, updateVpnTermInfo);
                    // When UpdateVpnTermInfo returns null, the node keeps its old tag and text.
                    if (retVpnTermInfo != null)
                    {
                        currentNode.Tag = retVpnTermInfo;
                        currentNode.Text = retVpnTermInfo.TermName;
                    }
                }
            }
        }

        /// <summary>
        /// 端末情報の更新
        /// </summary>
        /// <param name="subDomainInfo">アクセスポイント情報</param>
        private void updateVpnTerm(clsSubDomainInfo subDomainInfo)
        {
            // Rebuilds one access point's branch from a fresh server list without rebuilding the
            // whole tree. The connect handlers run it before connecting so that the terminal list
            // passed to ConnectVPN is current.
            if (subDomainInfo != null)
            {
                // 全件取得
                List<clsVpnTermInfo> allList = getAllVPNTerms(subDomainInfo.SubDomainId, true);
                // getAllVPNTerms returns null after an error and also when the server returns no
                // terminals. In both cases the branch and the cache are left as they were.
                if (null != allList)
                {
                    // Replaces the cached terminal list for this access point and returns the list
                    // to draw. When it returns null, the tree is not touched.
                    List<clsVpnTermInfo> subDomainVpnTermList = UserContext.ReplaceVpnTermInfo(subDomainInfo.SubDomainId, allList);
                    if (null != subDomainVpnTermList )
                    {
                        // The access point node is located by type name and ID anywhere in the
                        // tree, not by reference.
                        TreeNode targetNode = findTreeNode("clsSubDomainInfo", subDomainInfo.SubDomainId);
                        if ( null != targetNode )
                        {
                            // Windows moves the selection off a removed node to its parent; Mono keeps the removed node selected
                            if (tvMenu.SelectedNode != null && tvMenu.SelectedNode.FullPath.StartsWith(targetNode.FullPath + tvMenu.PathSeparator))
                            {
                                tvMenu.SelectedNode = targetNode;
                            }
                            // 子ノードのクリア
                            targetNode.Nodes.Clear();

                            // アクセス制御設定の有無確認
                            m_UserAccessCfg = ClsGroupCommon.setAccessCtrlInfo(UserContext.DomainName, UserContext.UserInfo.UserId);

                            // グループのツリー
                            List<TreeNode> groupNodeInfo = createGroupTreeView(subDomainInfo.SubDomainId, subDomainVpnTermList);
                            foreach (TreeNode groupNode in groupNodeInfo)
                            {
                                targetNode.Nodes.Add(groupNode);
                            }
                            // The rebuilt branch is expanded, matching the ExpandAll in
                            // createTreeView.
                            targetNode.ExpandAll();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 端末情報ノード検索
        /// </summary>
        /// <param name="tagName">タグ名</param>
        /// <param name="nodeKey">ノードキー</param>
        /// <returns>ツリーノード</returns>
        private TreeNode findTreeNode(string tagName, string nodeKey )
        {
            if (null != tvMenu.Nodes)
            {
                // Searches each root in turn; createTreeView builds a single root.
                foreach (TreeNode parentNode in tvMenu.Nodes)
                {
                    TreeNode targetNode = findTreeNodeInner(parentNode, tagName, nodeKey);
                    if (null != targetNode)
                    {
                        // The first match in depth-first order wins.
                        return targetNode;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 端末情報ノード検索
        /// </summary>
        /// <param name="parent">親ノード</param>
        /// <param name="tagName">タグ名</param>
        /// <param name="nodeKey">ノードキー</param>
        /// <returns>ツリーノード</returns>
        private TreeNode findTreeNodeInner(TreeNode parent, string tagName, string nodeKey)
        {
            // getNodeKey dereferences parent.Tag, so callers must not pass null; the null checks
            // below come after this call.
            String pNodeKey = getNodeKey(parent);

            // A node matches only on both the type name and the key, since keys of different types
            // can coincide.
            if (null != parent && null != parent.Tag && parent.Tag.GetType().Name == tagName
                && nodeKey == pNodeKey)
            {
                return parent;
            }

            if ( null != parent && null != parent.Nodes)
            {
                // Children are searched in order, depth-first, and the search stops at the first
                // hit.
                foreach (TreeNode childNode in parent.Nodes)
                {
                    TreeNode targetNode = findTreeNodeInner(childNode, tagName, nodeKey);
                    if (null != targetNode)
                    {
                        return targetNode;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 端末情報の取得
        /// </summary>
        /// <param name="activeId">端末ID</param>
        /// <param name="isShowStateErrInfo">エラー時状態行表示可否</param>
        /// <returns>端末情報</returns>
        private clsVpnTermInfo getVPNTerm(String activeId, bool isShowStateErrInfo )
        {
            List<String> activeIdList = new List<String>();
            // The request takes a list of IDs; a single ID is wrapped so the Reget query returns
            // just this terminal.
            activeIdList.Add(activeId);

            // A TargetActiveId query with a null access point ID and the one-element ID list.
            GetVPNTermResponse getVPNTermResponse =
                LibraryContext.Library.GetVPNTerm(
                                UserContext.DomainName,
                                GetVPNTermRequest.enumQueryType.TargetActiveId,
                                null, activeIdList);

            if (getVPNTermResponse.Response.ResponseCode == ResponseCommon.E0000000.ToString())
            {
                // A success response with an empty or missing list yields null without any
                // message.
                if (getVPNTermResponse.VpnTermInfoList != null && getVPNTermResponse.VpnTermInfoList.Count > 0)
                {
                    return getVPNTermResponse.VpnTermInfoList[0];
                }
            }
            else
            {
                //利用者メッセージ取得
                String message = ResponseMessageDA.GetMessage(
                    getVPNTermResponse.ApiURL,
                    getVPNTermResponse.Response.ResponseCode);

                if (isShowStateErrInfo)
                {
                    lblMessage.Text = message.Replace("\r\n", " ");
                }
                else
                {
                    MessageBox.Show(message,
                        Resources.SystemName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }

                HandleLog4Net.WriteError(
                        String.Format("[ERROR]Main GetVPNTerm message:{0}", (message.Replace("\r\n", " "))));
            }

            return null;
        }

        /// <summary>
        /// 端末情報の一覧取得
        /// </summary>
        /// <param name="isShowStateErrInfo">エラー時状態行表示可否</param>
        /// <returns>端末情報</returns>
        private List<clsVpnTermInfo> getAllVPNTerms ( String subDomainId, bool isShowStateErrInfo)
        {
            // A TargetSubDomainId query returns the terminals of one access point; the ID list
            // argument is null.
            GetVPNTermResponse getVPNTermResponse =
                LibraryContext.Library.GetVPNTerm(
                                UserContext.DomainName,
                                GetVPNTermRequest.enumQueryType.TargetSubDomainId,
                                subDomainId, null);

            if (getVPNTermResponse.Response.ResponseCode == ResponseCommon.E0000000.ToString())
            {
                // A success with no terminals yields null, the same as an error. Callers therefore
                // cannot tell an empty access point from a failed read.
                if (getVPNTermResponse.VpnTermInfoList != null && getVPNTermResponse.VpnTermInfoList.Count > 0)
                {
                    return getVPNTermResponse.VpnTermInfoList;
                }
            }
            else
            {
                //利用者メッセージ取得
                String message = ResponseMessageDA.GetMessage(
                    getVPNTermResponse.ApiURL,
                    getVPNTermResponse.Response.ResponseCode);

                if (isShowStateErrInfo)
                {
                    lblMessage.Text = message.Replace("\r\n", " ");
                }
                else
                {
                    MessageBox.Show(message,
                        Resources.SystemName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }

                HandleLog4Net.WriteError(
                        String.Format("[ERROR]Main GetVPNTerm message:{0}", (message.Replace("\r\n", " "))));
            }

            return null;
        }

        /// <summary>
        /// 端末ステータス確認設定
        /// </summary>
        private void setVpnTermStateUpdate()
        {
            //端末ステータス確認間隔の使用可否
            if (VpnTermStateUpdateIntervalHelper.GetEnum(Settings.Default.VpnTermStateUpdateIntervalMinute.ToString())
                == VpnTermStateUpdateInterval.Minute0)
            {
                //無効時の処理
                if (vpnTermStateUpdate != null)
                {
                    // Stop keeps the instance, so turning the interval back on later releases it
                    // before a new worker is created.
                    vpnTermStateUpdate.Stop();
                }
            }
            else
            {
                //有効時の処理
                int intervalMillSec = Settings.Default.VpnTermStateUpdateIntervalMinute * 60 * 1000;

                //ドメイン情報を取得する
                List<clsSubDomainIncludeVpnTermInfo> allItems =
                    UserContext.DomainTreeInfo.SubDomainIncludeVpnTermInfoList;

                // The setting is in minutes. For example, 5 becomes 5 × 60 × 1000 = 300000 ms for
                // the new worker; Minute0 never reaches this branch.
                if (vpnTermStateUpdate != null)
                {
                    // The previous worker is released before a new one is created so two timers
                    // never update the tree at the same time; this method runs on every refresh
                    // and after the option dialog.
                    vpnTermStateUpdate.Release();
                }

                //端末ステータス更新処理
                vpnTermStateUpdate = new VpnTermStateUpdate(intervalMillSec);
                // Handlers are the delegates built once in the constructor, so every new worker
                // reports back to the same methods.
                vpnTermStateUpdate.complitedHandler = stateComplitedHandler;
                vpnTermStateUpdate.failedHandler = stateFailedHandler;
                // The worker is given the access point list held at this moment; a later
                // createTreeView replaces UserContext.DomainTreeInfo, which is why refresh calls
                // this method again.
                vpnTermStateUpdate.Start(
                    UserContext.DomainName,
                    allItems);
            }

            // エリア変更利用可否
            if (ClsPublic.blnAreaNmEnable)
            {
                // The area change item and its separator follow ClsPublic.blnAreaNmEnable, which
                // frmMain_FormClosed resets to false.
                miModifyArea.Visible = true;
                miModifyAreaSeparator.Visible = true;
            }
            else
            {
                miModifyArea.Visible = false;
                miModifyAreaSeparator.Visible = false;
            }


        }

        /// <summary>
        /// VPNクライア初期化
        /// </summary>
        /// <exception cref="clsInitVPNClientException">VPNクライア初期化</exception>
        private void initVPNClient()
        {
            // Cleared first so that if InitVPNClient throws, the flag stays false and
            // showInformation keeps the VPN menus off until a later refresh succeeds.
            isInitVPNClient = false;

            //ドメイン情報を取得する
            List<clsSubDomainIncludeVpnTermInfo> allItems =
                UserContext.DomainTreeInfo.SubDomainIncludeVpnTermInfoList;

            //VPNクライア初期化
            LibraryContext.Library.InitVPNClient(allItems);

            isInitVPNClient = true;
        }

        /// <summary>
        /// VPN
        /// </summary>
        private void initLibProxy(){

            // Connect type 0 means the library is initialised against the authentication server
            // without a proxy; any other value uses the proxy fields.
            if (Settings.Default.ProxyConnectType == 0)
            {
                // The server address comes from the settings, and null is passed in place of proxy
                // data.
                LibraryContext.Library.InitLib(Settings.Default.OptionAuthenticationServer, null);
            }
            else
            {
                // The proxy settings are copied into the shared context first because InitLib
                // reads them from the ProxyInfo object.
                UserContext.ProxyInfo.HostName = Settings.Default.ProxyHostName;
                UserContext.ProxyInfo.Port = Settings.Default.ProxyPortNo;
                UserContext.ProxyInfo.User = Settings.Default.ProxyUser;
                UserContext.ProxyInfo.Password = Settings.Default.ProxyPassword;
                // Either InitLib call may throw. Both proxy handlers treat any exception as fatal
                // and close the form with isApplicationExit set.
                LibraryContext.Library.InitLib(UserContext.ProxyInfo);
            }
        }

        /// <summary>
        /// VPN接続
        /// </summary>
        private void connectVPN(clsSubDomainInfo subDomainInfo, List<clsVpnTermInfo> vpnTermInfoList)
        {
            // If ConnectVPN throws, none of the state below changes, and the calling handler shows
            // the connect error.
            LibraryContext.Library.ConnectVPN(
                                    subDomainInfo.VpnServerInfo,
                                    subDomainInfo.SubDomainId,
                                    vpnTermInfoList);

            // The connected flag and menu state are set before the monitor starts so the monitor's
            // first callback sees a consistent form.
            isVPNConnect = true;
            ctrlVPNEnabled(false, true);

            if (checkConnectVPN != null)
            {
                checkConnectVPN.Release();
            }
                        
            // Any earlier checker is released and replaced, so only one connection monitor exists
            // after each connect.
            checkConnectVPN = new CheckConnectVPN(Settings.Default.VpnCheckIntervalMilliSecond);
            // The monitor's callbacks are the shared delegates built in the constructor.
            checkConnectVPN.connectHandler = vpnConnectHandler;
            checkConnectVPN.disConnectedHandler = vpnDisConnectedHandler;
            checkConnectVPN.failedHandler = vpnFailedHandler;
            checkConnectVPN.powerModeChangedEventHandler = powerModeChangedHandler;

            checkConnectVPN.Start();

            // The status bar shows the connected access point's name until initializeStatusStrip
            // or the disconnected callback restores the default text.
            lblConnectSubDomain.Text = subDomainInfo.SubDomainName;
            strConnectSubDomainId = subDomainInfo.SubDomainId;
            // ClsPublic.strConnectSubDomainId holds the access point name, not its ID, while
            // strConnectSubDomainId holds the ID; showInformation compares the shared field with
            // SubDomainName to disable area change on the connected access point.
            ClsPublic.strConnectSubDomainId = subDomainInfo.SubDomainName;

            //端末情報接続状態
            if (tvMenu.SelectedNode != null && tvMenu.SelectedNode.Tag.GetType().Name == "clsVpnTermInfo")
            {
                // Redraws a visible terminal pane so that it reflects the new connection. Other
                // panes are left as they are.
                uctlVPNTerminalInformation.Setting();
            }

            //処理メッセージ初期化
            lblMessage.Text = String.Empty;
        }

        /// <summary>
        /// アクセスポイント情報取得
        /// （アクセスポイント情報、配下端末情報取得）
        /// </summary>
        /// <returns>可否(true:取得可能、false:取得不可能)</returns>
        private bool getSubDomainInfo(out clsSubDomainInfo subDomainInfo, out List<clsVpnTermInfo> vpnTermInfoList)
        {
            // Both out parameters start null. A Tag of an unlisted type, such as a group or user,
            // falls through the switch and returns true with both still null.
            subDomainInfo = null;
            vpnTermInfoList = null;

            //ドメインが選択されている場合
            switch (tvMenu.SelectedNode.Tag.GetType().Name)
            {
                //操作対象の情報がドメイン情報の場合
                case "clsDomainInfo":
                    //ドメインが選択されている場合は、初期アクセスポイントへ接続
                    subDomainInfo = UserContext.GetDefaultSubDomainInfo();

                    if (null == subDomainInfo)
                    {
                        return false;
                    }

                    //端末情報を取得する
                    vpnTermInfoList = UserContext.GetVpnTermInfo(subDomainInfo.SubDomainId);
                    // The terminal list comes from the cached tree, not the server.
                    break;
                case "clsSubDomainInfo":
                    subDomainInfo = tvMenu.SelectedNode.Tag as clsSubDomainInfo;

                    //アクセスポイント情報が取得できなかった場合
                    if (subDomainInfo == null)
                    {
                        return false;
                    }

                    //端末情報を取得する
                    vpnTermInfoList = UserContext.GetVpnTermInfo(subDomainInfo.SubDomainId);
                    break;

                case "clsVpnTermInfo":

                    // Walks up past group nodes to the enclosing access point node.
                    TreeNode parentNode = getParentSubDomainTreeNode(tvMenu.SelectedNode);
                    if (parentNode != null)
                    {
                        subDomainInfo = parentNode.Tag as clsSubDomainInfo;
                    }

                    // アクセスポイント情報が取得できなかった場合
                    if (subDomainInfo == null)
                    {
                        return false;
                    }

                    // 端末情報を取得する
                    vpnTermInfoList = UserContext.GetVpnTermInfo(subDomainInfo.SubDomainId);
                    break;
            }

            // Callers must also check subDomainInfo, because true does not guarantee that it was
            // set.
            return true;
        }

        /// <summary>
        /// アクセスポイント情報取得
        /// </summary>
        /// <returns>可否(true:取得可能、false:取得不可能)</returns>
        private bool getSubDomainInfo(out clsSubDomainInfo subDomainInfo)
        {
            // Resolves the access point the same way as the overload above, without the terminal
            // list. A domain selects the default access point, an access point selects itself, and
            // a terminal selects its nearest access point ancestor.
            subDomainInfo = null;

            //ドメインが選択されている場合
            switch (tvMenu.SelectedNode.Tag.GetType().Name)
            {
                // 操作対象の情報がドメイン情報の場合
                case "clsDomainInfo":
                    // ドメインが選択されている場合は、初期アクセスポイントへ接続
                    subDomainInfo = UserContext.GetDefaultSubDomainInfo();

                    if (null == subDomainInfo )
                    {
                        return false;
                    }
                    break;

                case "clsSubDomainInfo":
                    subDomainInfo = tvMenu.SelectedNode.Tag as clsSubDomainInfo;

                    // アクセスポイント情報が取得できなかった場合
                    if (subDomainInfo == null)
                    {
                        return false;
                    }
                    break;

                case "clsVpnTermInfo":

                    TreeNode parentNode = getParentSubDomainTreeNode(tvMenu.SelectedNode);
                    if (parentNode != null)
                    {
                        subDomainInfo = parentNode.Tag as clsSubDomainInfo;
                    }

                    // アクセスポイント情報が取得できなかった場合
                    if (subDomainInfo == null)
                    {
                        return false;
                    }
                    break;
            }

            // Also true for unlisted Tag types, with subDomainInfo still null.
            return true;
        }

        /// <summary>
        /// VPN切断
        /// </summary>
        private void disconnectVPN()
        {
            // The library disconnect runs first. If it throws, the form keeps its connected state
            // and the calling handler shows the disconnect error.
            LibraryContext.Library.DisconnectVPN();

            // Stop rather than Release keeps the checker instance so a later connectVPN can
            // release it before replacing it.
            if (checkConnectVPN != null)
            {
                checkConnectVPN.Stop();
            }

            isVPNConnect = false;
            strConnectSubDomainId = String.Empty;
            // Clearing the shared name re-enables area change for every access point on the next
            // showInformation.
            ClsPublic.strConnectSubDomainId = String.Empty;
            // Connect is offered again as soon as the state is reset.
            ctrlVPNEnabled(true, false);

            // Restores the default connection label and clears the message and access-list labels.
            initializeStatusStrip();
        }

        /// <summary>
        /// アクセスポイントノードアイコン変更
        /// </summary>
        /// <param name="subDomainId"></param>
        private void changeSubDomainNodeIcon(String subDomainId)
        {
            // Redraws are suspended while every access point image is set.
            tvMenu.BeginUpdate();

            // DomainNode サブノード：アクセスポイントの親ノード
            TreeNode accessPointNode = tvMenu.Nodes[0].Nodes[0];

            // Each child of the access point parent is expected to carry clsSubDomainInfo. For
            // example, with subDomainId "B", an expanded B gets 5, a collapsed B gets 1, an
            // expanded C gets 4 and a collapsed C gets 0.
            for (int pointIndex = 0; pointIndex < accessPointNode.Nodes.Count; pointIndex++) {

                int imageIndex;

                //操作対象の情報がアクセスポイント情報の場合
                clsSubDomainInfo pointInfoData = accessPointNode.Nodes[pointIndex].Tag as clsSubDomainInfo;

                // An empty ID matches no access point, which is how disconnect resets every node
                // to the plain folder image.
                if (subDomainId.CompareTo(pointInfoData.SubDomainId) == 0)
                {
                    // The connected access point gets index 5 when expanded and 1 when collapsed;
                    // others get 4 and 0, matching the expand and collapse handlers.
                    if (accessPointNode.Nodes[pointIndex].IsExpanded)
                    {
                        imageIndex = 5;
                    }
                    else
                    {
                        imageIndex = 1;
                    }
                }
                else
                {
                    if (accessPointNode.Nodes[pointIndex].IsExpanded)
                    {
                        imageIndex = 4;
                    }
                    else
                    {
                        imageIndex = 0;
                    }
                }

                // The selected image is set to the same index so that the icon does not change
                // when the node is selected.
                accessPointNode.Nodes[pointIndex].ImageIndex = imageIndex;
                accessPointNode.Nodes[pointIndex].SelectedImageIndex = imageIndex;
            }

            tvMenu.EndUpdate();

        }

        /// <summary>
        /// 利用者ノードアイコン変更
        /// </summary>
        /// <param name="userStateDic"></param>
        private void changeUserNodeIcon(Dictionary<string, string> userStateDic)
        {
            // Returns early when the tree has not been built or lacks the user parent node at
            // index 1.
            if (tvMenu.Nodes.Count == 0 || tvMenu.Nodes[0].Nodes.Count < 2)
            {
                return;
            }

            tvMenu.BeginUpdate();

            // DomainNode サブノード：利用者リストの親ノード
            TreeNode userNode = tvMenu.Nodes[0].Nodes[1];

            // Only children whose Tag is clsUserInfo are updated. Each defaults to 6 and becomes
            // 11 only when the worker's dictionary maps its user ID to an Online state.
            for (int userIndex = 0; userIndex < userNode.Nodes.Count; userIndex++)
            {
                // 利用者リストの場合
                if (userNode.Nodes[userIndex].Tag.GetType().Name == "clsUserInfo")
                {
                    int imageIndex = 6;

                    // 利用者リストの利用者情報
                    String userId = (userNode.Nodes[userIndex].Tag as clsUserInfo).UserId;

                    // オンラインの場合
                    if (userStateDic.ContainsKey(userId)
                        && VPNStatusHelper.GetEnum(userStateDic[userId]) == VPNStatus.Online)
                    {
                        imageIndex = 11;
                    }

                    userNode.Nodes[userIndex].ImageIndex = imageIndex;
                    userNode.Nodes[userIndex].SelectedImageIndex = imageIndex;

                }
            }

            tvMenu.EndUpdate();

        }

        /// <summary>
        /// 端末ノードアイコン変更
        /// </summary>
        /// <param name="vpnTermState"></param>
        private void changeVpnTermNodeIcon(Dictionary<String, clsVpnTermStateInfo> vpnTermState, bool changeOnlyExists = false)
        {
            // A null result leaves every icon as it is.
            if (vpnTermState == null)
            {
                return;
            }

            //ツリーに設定されているノードがない場合
            if (tvMenu.Nodes.Count <= 0)
            {
                // Without a tree there is no access point parent to walk.
                return;
            }

            tvMenu.BeginUpdate();

            // DomainNode サブノード：アクセスポイントの親ノード
            TreeNode accessPointNode = tvMenu.Nodes[0].Nodes[0];

            // アクセスポイント毎ループ
            for (int pointIndex = 0; pointIndex < accessPointNode.Nodes.Count; pointIndex++)
            {
                // 端末毎ループ
                for (int vpnTermIndex = 0; vpnTermIndex < accessPointNode.Nodes[pointIndex].Nodes.Count; vpnTermIndex++)
                {
                    // 端末ノード
                    TreeNode NodeInfo = accessPointNode.Nodes[pointIndex].Nodes[vpnTermIndex];

                    // Recurses so terminals nested under group nodes are reached as well as those
                    // directly under the access point.
                    this.vpnStateNodeUpdate(NodeInfo, vpnTermState, changeOnlyExists);
                }
            }

            tvMenu.EndUpdate();
        }

        /// <summary>
        /// 端末ノードアイコン更新
        /// </summary>
        private void vpnStateNodeUpdate(TreeNode NodeInfo, Dictionary<String, clsVpnTermStateInfo> vpnTermState, bool changeOnlyExists = false)
        {
            // For example, with changeOnlyExists false, a terminal absent from vpnTermState is
            // reset to 8. With changeOnlyExists true, it keeps its current image.
            int imageIndex;

            // 子ノードがない場合
            clsVpnTermInfo vpnTermInfo = NodeInfo.Tag as clsVpnTermInfo;
            // Nodes with a terminal Tag are leaves; any other node, including groups, is treated
            // as a container and searched.
            if (null != vpnTermInfo)
            {
                // ステータスにより自ノードを更新
                if (vpnTermState.ContainsKey(vpnTermInfo.ActiveId))
                {
                    if (VPNStatusHelper.GetEnum(((int)vpnTermState[vpnTermInfo.ActiveId].VpnState).ToString()) == VPNStatus.Offline)
                    {
                        imageIndex = 8;
                    }
                    else
                    {
                        imageIndex = 9;
                    }

                    NodeInfo.ImageIndex = imageIndex;
                    NodeInfo.SelectedImageIndex = imageIndex;
                }
                else
                {
                    // 自ノードの最新情報がない場合は、変更しない
                    if ( !changeOnlyExists )
                    {
                        // Full updates pass false, so a terminal missing from the result is drawn
                        // offline. The update for a single access point passes true, because its
                        // result covers that access point alone and the other terminals must not
                        // be reset.
                        NodeInfo.ImageIndex = 8;
                        NodeInfo.SelectedImageIndex = 8;
                    }
                }
            }
            else
            {
                // 子ノードがある場合
                // 再帰的に表示しているノードを変更する
                for (int childNodeIndex = 0; childNodeIndex < NodeInfo.Nodes.Count; childNodeIndex++)
                {
                    TreeNode ChildNode = NodeInfo.Nodes[childNodeIndex];
                    this.vpnStateNodeUpdate(ChildNode, vpnTermState, changeOnlyExists);
                }
            }
        }

        /// <summary>
        /// ログアウト
        /// </summary>
        private void logout()
        {
            // Order: stop the state worker, drop a live VPN connection, then call the logout API.
            // An error from the API is only logged.
            try
            {
                // The state worker is released first so no timer callback touches the form while
                // logging out.
                if (vpnTermStateUpdate != null)
                {
                    vpnTermStateUpdate.Release();
                }

                //VPN接続している場合は切断
                if (isVPNConnect)
                {
                    try
                    {
                        HandleLog4Net.WriteInfo("[START]Logout disconnectVPN");

                        // The connection checker is released before DisconnectVPN so its
                        // disconnected callback does not run during logout.
                        if (checkConnectVPN != null)
                        {
                            checkConnectVPN.Release();
                        }

                        LibraryContext.Library.DisconnectVPN();
                    }
                    catch (Exception ex)
                    {
                        HandleLog4Net.WriteError(String.Format("[ERROR]Logout disconnectVPN:{0}",
                            VPNManagementTool.Properties.ErrorResource.Log_DisconnectVPNException), ex);
                       // ログアウト処理を続行させるため例外はスルー
                    }
                    finally
                    {
                        HandleLog4Net.WriteInfo("[END]Logout disconnectVPN");
                    }
                }

                //ログアウトAPI実行
                UserLogoutResponse UserLogoutResponse =
                    LibraryContext.Library.UserLogout(UserContext.DomainName);

                // An error response is logged only; the caller continues closing the form
                // regardless.
                if (UserLogoutResponse.Response.ResponseCode != ResponseCommon.E0000000.ToString())
                {
                    String message = ResponseMessageDA.GetMessage(
                        UserLogoutResponse.ApiURL,
                        UserLogoutResponse.Response.ResponseCode);

                    HandleLog4Net.WriteError(string.Format("[ERROR]Logout message:{0}", message.Replace("\r\n", " ")));
                    return;
                }
            }
            catch (Exception ex)
            {
                // Rethrows with the stack trace reset to this line; frmMain_FormClosing catches
                // and logs it.
                throw ex;
            }
        }

        /// <summary>
        /// ドメイン情報画面表示
        /// </summary>
        private void showDomainInformation()
        {
            //ドメイン情報
            using (frmDomainInformation frmDomainInformation = new frmDomainInformation())
            {
                frmDomainInformation.DomainInfo = UserContext.DomainTreeInfo.DomainInfo;
                frmDomainInformation.ShowDialog(this);
            }
        }

        /// <summary>
        /// プロキシ画面表示
        /// </summary>
        private DialogResult showProxySetting()
        {
            // The result is copied out before the using block disposes the dialog. Both proxy
            // handlers act only on OK.
            DialogResult result;
            //プロキシ設定
            using (frmProxySetting frmProxySetting = new frmProxySetting())
            {
                frmProxySetting.ShowDialog(this);
                // DialogResult is read from the dialog after ShowDialog returns, before disposal.
                result = frmProxySetting.DialogResult;
            }

            return result;
        }

        /// <summary>
        /// オプション設定画面表示
        /// </summary>
        private void showOptionSetting()
        {
            //オプション設定画面表示
            using (frmOptionSetting frmoptionSetting = new frmOptionSetting())
            {
                frmoptionSetting.ShowDialog(this);
            }
        }

        /// <summary>
        /// バージョン情報画面表示
        /// </summary>
        private void showVersionInfo(String userAgreement)
        {
            using (frmVersionInfo frmVersionInfo = new frmVersionInfo())
            {
                frmVersionInfo.UserAgreement = userAgreement;
                frmVersionInfo.ShowDialog(this);
            }
        }

        /// <summary>
        /// 利用者のステータス更新
        /// </summary>
        private void updateVpnTermState()
        {
            // ドメイン配下下の端末ステータス更新
            Dictionary<String, clsVpnTermStateInfo> result =
                LibraryContext.Library.GetVPNTermState(UserContext.DomainName,
                        UserContext.DomainTreeInfo.SubDomainIncludeVpnTermInfoList, GetVPNTermStateRequest.enumQueryType.AllItem);

            // 変更はアイコン表示のみで、存在しない端末ステータス情報は変更できない。
            changeVpnTermNodeIcon(result);
        }

        /// <summary>
        /// 利用者のステータス更新
        /// </summary>
        /// <param name="subDomainId"></param>
        private void updateVpnTermState(String subDomainId)
        {
            // アクセスポイント配下の端末情報機器を取得する
            List<clsSubDomainIncludeVpnTermInfo> allItems =
                UserContext.GetSubDomainIncludeVpnTermInfo(subDomainId);

            // Null when the access point is not in the cached tree; no query is made then.
            if (allItems != null)
            {
                // The query covers only this access point's terminals.
                Dictionary<String, clsVpnTermStateInfo> result =
                    LibraryContext.Library.GetVPNTermState(UserContext.DomainName, allItems, GetVPNTermStateRequest.enumQueryType.AllItem );

                // 変更はアイコン表示のみで、存在しない端末ステータス情報は変更できない。
                changeVpnTermNodeIcon(result, true);
            }
        }

        /// <summary>
        /// アクセスポイント追加確認
        /// </summary>
        private void checkAccessPointRegist()
        {
            // Prompts only when the domain has no access points and the user may add one; the
            // prompt is followed by opening the new access point dialog.
            if (UserContext.DomainTreeInfo != null 
                && UserContext.DomainTreeInfo.SubDomainIncludeVpnTermInfoList != null
                && UserContext.DomainTreeInfo.SubDomainIncludeVpnTermInfoList.Count == 0 
                && miNewAccessPoint.Enabled == true)
            {
                // The confirm dialog's result is not consulted; the new access point dialog opens
                // after it whatever it returns.
                using (frmAccessPointRegistConfirm frmAccessPointRegistConfirm = new frmAccessPointRegistConfirm())
                {
                    frmAccessPointRegistConfirm.ShowDialog(this);
                }
                // PerformClick runs miNewAccessPoint_Click, which ends with a full refresh.
                miNewAccessPoint.PerformClick();
            }
        }

        /// <summary>
        /// ノードキー取得
        /// </summary>
        /// <param name="node">ノード</param>
        /// <returns>ノードキー</returns>
        private String getNodeKey(TreeNode node)
        {
            String nodeKey = null;
            // Returns null for tagless nodes, so two tagless nodes compare equal by key.
            if (null != node.Tag)
            {
                // Keys by type: domain name, access point ID, group number, terminal ActiveId and
                // user number. Any other type gives null.
                switch (node.Tag.GetType().Name)
                {
                    //操作対象の情報がドメイン情報の場合
                    case "clsDomainInfo":
                        nodeKey = (node.Tag as clsDomainInfo).DomainName;
                        break;

                    //操作対象の情報がアクセスポイント情報の場合
                    case "clsSubDomainInfo":
                        nodeKey = (node.Tag as clsSubDomainInfo).SubDomainId;
                        break;

                    //操作対象の情報がグループ情報の場合
                    case "clsGroupInfo":
                        nodeKey = (node.Tag as clsGroupInfo).GroupNo;
                        break;

                    //操作対象の情報が端末情報の場合
                    case "clsVpnTermInfo":
                        nodeKey = (node.Tag as clsVpnTermInfo).ActiveId;
                        break;

                    //操作対象の情報が利用者情報の場合
                    case "clsUserInfo":
                        // Users are keyed by UserNo, not UserId, so the key stays the same when
                        // miModifyUser_Click changes the user ID.
                        nodeKey = (node.Tag as clsUserInfo).UserNo;
                        break;
                }
            }
            return nodeKey;
        }

        /// <summary>
        /// 選択したノードの情報を保持する
        /// </summary>
        /// <param name="selectedNode">ノード</param>
        private void setLastSelectedNode(TreeNode selectedNode)
        {
            // Nothing is saved when no node is selected, so the previous choice survives.
            if (null != selectedNode)
            {
                // The image index is saved as a fallback match for tagless grouping nodes, which
                // have no type name.
                this.lastSelectedNodeImageIndex = selectedNode.ImageIndex;
                // Called after updateVpnTerm may have replaced the Tag, so the key comes from the
                // refreshed data.
                this.lastSelectedNodeKey = getNodeKey(selectedNode);
                this.lastSelectedNodeTagName = null != selectedNode.Tag ? selectedNode.Tag.GetType().Name : null;
            }
        }

        /// <summary>
        /// 保持していたノードを表示する
        /// </summary>
        /// <param name="parentNode">親ノード</param>
        /// <returns>可否(true:成功、false:失敗)</returns>
        private bool selectLastSelectedNode(TreeNode parentNode)
        {
            // Tests the node itself, then each child, then recurses into each child. A child is
            // therefore tested once in this loop and again as the parent of the recursive call.
            if (parentNode != null)
            {
                String nodeKey = getNodeKey(parentNode);
                String tagName = null != parentNode.Tag ? parentNode.Tag.GetType().Name : null;

                // A node matches when either the image index or the tag type name agrees and the
                // key agrees; for tagless nodes both keys are null.
                if (this.lastSelectedNodeImageIndex == parentNode.ImageIndex 
                    || (null != this.lastSelectedNodeTagName && this.lastSelectedNodeTagName == tagName))
                {
                    // For example, a saved terminal with ActiveId "T1" matches the rebuilt node
                    // whose Tag is clsVpnTermInfo with ActiveId "T1", even if its image changed
                    // from 8 to 9.
                    if (this.lastSelectedNodeKey == nodeKey)
                    {
                        // Selecting the node and calling showInformation restores the pane and the
                        // menus that initializeMenuStrip reset during the refresh.
                        tvMenu.SelectedNode = parentNode;
                        showInformation(parentNode, false);
                        return true;
                    }
                }

                if (parentNode.Nodes != null)
                {
                    foreach (TreeNode childNode in parentNode.Nodes)
                    {
                        nodeKey = getNodeKey(childNode);
                        tagName = null != childNode.Tag ? childNode.Tag.GetType().Name : null;

                        if (this.lastSelectedNodeImageIndex == childNode.ImageIndex 
                            || (null != this.lastSelectedNodeTagName && this.lastSelectedNodeTagName == tagName))
                        {
                            if (this.lastSelectedNodeKey == nodeKey)
                            {
                                tvMenu.SelectedNode = childNode;
                                showInformation(childNode, false);
                                return true;
                            }
                        }

                        // Depth-first; the first match anywhere below stops the whole search.
                        if (selectLastSelectedNode(childNode))
                        {
                            return true;
                        }
                    }
                }
            }

            // False when nothing matches, for example when the saved node was deleted. The panes
            // then stay hidden from createTreeView.
            return false;
        }

        /// <summary>
        /// VPN接続可否
        /// </summary>
        /// <returns></returns>
        private Boolean isCanVpnConnect()
        {
            clsSubDomainInfo subDomainInfo = null;
            // Uses the current selection; when none resolves the method returns false and the
            // connect menu stays disabled.
            getSubDomainInfo(out subDomainInfo);

            //アクセスポイント情報が取得できている場合
            if (subDomainInfo != null)
            {
                //サブドメインID設定
                List<String> subDomainIdList = new List<string>();
                // The server is asked about this single access point, with user contents.
                subDomainIdList.Add(subDomainInfo.SubDomainId);

                try
                {
                    GetSubDomainResponse getSubDomainResponse =
                        LibraryContext.Library.GetSubDomain(
                            UserContext.DomainName,
                            GetSubDomainRequest.enumQueryType.TargetSubDomainId, //指定サブドメイン
                            GetSubDomainRequest.enumResponseContentsType.UserContents, //役員
                            subDomainIdList);

                    // An empty response, or one of the two exception types caught below, results
                    // in false.
                    if (getSubDomainResponse.SubDomainInfoList != null && getSubDomainResponse.SubDomainInfoList.Count > 0)
                    {
                        Boolean blnReturn = false;
                        clsSubDomainInfo subDomainInfoData = getSubDomainResponse.SubDomainInfoList[0];

                        // The hub state is compared with the enum value rendered as a number
                        // string; only Complete allows connecting, and an unrecognised state returns
                        // false with the message unchanged.
                        if (((int)clsUserTermInfo.enumVirtHubState.Regist).ToString() == subDomainInfoData.UserTermInfo.VirtHubState)
                        {
                            // Each state that does not allow connecting leaves its own message in
                            // the status bar, and showInformation clears some of them on the next
                            // selection.
                            lblMessage.Text = VPNManagementTool.Properties.Resources.Status_VPNState_Regist;
                        }
                        else if (((int)clsUserTermInfo.enumVirtHubState.ModifyPassword).ToString() == subDomainInfoData.UserTermInfo.VirtHubState)
                        {
                            lblMessage.Text = VPNManagementTool.Properties.Resources.Status_VPNState_ModifyPassword;
                        }
                        else if (((int)clsUserTermInfo.enumVirtHubState.Error).ToString() == subDomainInfoData.UserTermInfo.VirtHubState)
                        {
                            lblMessage.Text = VPNManagementTool.Properties.Resources.Status_VPNState_Error;
                        }
                        else if (((int)clsUserTermInfo.enumVirtHubState.Complete).ToString() == subDomainInfoData.UserTermInfo.VirtHubState)
                        {
                            blnReturn = true;
                            lblMessage.Text = String.Empty;
                        }

                        return blnReturn;
                    }
                }
                catch (GetSubDomainException ge)
                {
                    // Exception types other than these two are not caught and reach the handler
                    // that called showInformation.
                    HandleLog4Net.WriteError("[ERROR]Main isCanVpnConnect GetSubDomain", ge);
                }
                catch (clsSessionTimeoutReLoginException se)
                {
                    HandleLog4Net.WriteError("[ERROR]Main isCanVpnConnect GetSubDomain", se);
                }
            }

            // Also reached when no access point can be resolved from the current selection.
            return false;
        }

        /// <summary>
        /// メイン画面起動
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmMain_Shown(object sender, EventArgs e)
        {
            // Runs when the form first appears. Each step needs the data of the one before:
            // createTreeView fills UserContext.DomainTreeInfo, which the state query, the worker,
            // InitVPNClient and ResumeVPNRoute all read. Any exception thrown by createTreeView
            // skips every later step.
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                //VPNメニュー制御
                ctrlVPNEnabled(false, false);

                //ツリービュー作成
                createTreeView();

                //ツリービュー状態取得
                Dictionary<String, clsVpnTermStateInfo> result = null;

                try
                {
                    // A state failure here only sets the status message, and every terminal keeps
                    // image 8 until the worker's first update.
                    result = LibraryContext.Library.GetVPNTermState(
                                            UserContext.DomainName,
                                            UserContext.DomainTreeInfo.SubDomainIncludeVpnTermInfoList, GetVPNTermStateRequest.enumQueryType.AllItem);
                }
                catch (GetVPNTermStateException)
                {
                    lblMessage.Text = Properties.ErrorResource.Status_VPNTermStateUpdateException;
                }

                if ( null != result)
                {
                    // With false, terminals missing from the result are drawn offline.
                    changeVpnTermNodeIcon(result, false);
                }

                // 端末ステータス確認設定
                setVpnTermStateUpdate();

                //VPNクライア初期化
                clsInitVPNClientException exp = null;

                // Initialisation errors are caught and kept in exp rather than rethrown here,
                // because route resumption and the access point prompt must still run;
                // isInitVPNClient stays false on failure, which skips the resume block below.
                try
                {
                    //VPN初期化が正常に行われている場合に接続中かどうかを取得する
                    initVPNClient();
                }
                catch (clsInitVPNClientException cie)
                {
                    exp = cie;
                }

                // VPN初期化が成功した場合
                if (isInitVPNClient)
                {
                    // VPNの経路が残っているか確認する
                    string resultParam = ResumeVPNRoute();
                    // A non-null result is the access point ID read back from the saved connection
                    // file, meaning routes were restored; the form then treats the VPN as
                    // connected without calling connectVPN, so checkConnectVPN is not started on
                    // this path.
                    if (resultParam != null)
                    {
                        // 残ってる場合
                        isVPNConnect = true;
                        // Connect is disabled and disconnect enabled for the resumed connection.
                        ctrlVPNEnabled(false, true);
                        // Marks the resumed access point with the connected image.
                        changeSubDomainNodeIcon(resultParam);
                    }
                    else
                    {
                        // 経路が残っていない場合は、サーバとの接続を解除する
                        try
                        { 
                            // No route was resumed, so any server-side session left by an earlier
                            // run is closed; a failure here is only logged as a warning because
                            // the form can still be used disconnected.
                            LibraryContext.Library.DisconnectVPN();
                        }
                        catch(System.Exception ex)
                        {
                            // サーバとの接続解除処理が出来なかった場合、ワーニング程度のログを残して終了
                            HandleLog4Net.WriteWarn("[WARNING]Main Show DisconnectVPN " + ex.Message);
                        }
                    }
                }

                // Runs after the tree and VPN state are settled, since the prompt may click
                // miNewAccessPoint, which rebuilds the tree through miRefresh_Click.
                checkAccessPointRegist();

                if (exp != null)
                {
                    // The saved exception is rethrown so that the clsInitVPNClientException catch
                    // below writes the status message and log entry after every other step has
                    // run.
                    throw exp;
                }
            }
            catch (clsSessionTimeoutReLoginException se)
            {
                HandleLog4Net.WriteError("[ERROR]Main Show GetDomainTreeInfo", se);
                // Marks the close as a timeout so FormClosing skips the logout prompt and
                // FormClosed returns to the login form.
                this.isSessionTimeout = true;
                this.Close();
            }
            catch (GetDomainException ge)
            {
                // Each of the four read errors gets the same status text, and the form stays open
                // with whatever tree was built.
                lblMessage.Text = Properties.ErrorResource.Status_GetDomainTreeInfoException;
                HandleLog4Net.WriteError("[ERROR]Main Show GetDomainTreeInfo", ge);
            }
            catch (GetSubDomainException ge)
            {
                lblMessage.Text = Properties.ErrorResource.Status_GetDomainTreeInfoException;
                HandleLog4Net.WriteError("[ERROR]Main Show GetDomainTreeInfo", ge);
            }
            catch (GetVPNTermException ge)
            {
                lblMessage.Text = Properties.ErrorResource.Status_GetDomainTreeInfoException;
                HandleLog4Net.WriteError("[ERROR]Main Show GetDomainTreeInfo", ge);
            }
            catch (GetUserException ge)
            {
                lblMessage.Text = Properties.ErrorResource.Status_GetDomainTreeInfoException;
                HandleLog4Net.WriteError("[ERROR]Main Show GetDomainTreeInfo", ge);
            }
            catch (GetVPNTermStateException)
            {
                // Handles state query failures raised outside the inner try.
                lblMessage.Text = Properties.ErrorResource.Status_VPNTermStateUpdateException;
            }
            catch (clsInitVPNClientException cie)
            {
                // Reached through the rethrow of exp above.
                lblMessage.Text = Properties.ErrorResource.Status_InitVPNClientException;
                HandleLog4Net.WriteError("[ERROR]Main Show InitVPNClient", cie);
            }
            catch (Exception ex)
            {
                // Any other exception is logged only.
                HandleLog4Net.WriteError("[ERROR]Main Show", ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// 画面リサイズ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmMain_Resize(object sender, EventArgs e)
        {
            //最小化ボタン押下時
            if (this.WindowState == FormWindowState.Minimized)
            {
                //最小化最小化設定が有効の場合
                // A window already in the tray stays hidden: Mono raises Resize, still minimized, while
                // niAppIcon_DoubleClick shows the window again.
                if (Settings.Default.OptionIsMinimized && !niAppIcon.Visible)
                {
                    //非表示
                    this.Visible = false;

                    //タスクトレイ配置
                    niAppIcon.Visible = true;
                }
            }
        }

        /// <summary>
        /// 画面クローズ時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            //アプリケーション終了
            if (this.isApplicationExit == false)
            {
                //セッションタイムアウト以外
                if (this.isSessionTimeout == false)
                {
                    //ログアウト確認
                    if (MessageBox.Show(Resources.Message_Logout,
                        Resources.SystemName, MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK)
                    {
                        try
                        {
                            HandleLog4Net.WriteInfo("[START]Logout");
                            // Releases the state worker, disconnects a live VPN and calls the
                            // logout API, in that order.
                            logout();
                        }
                        catch (Exception ex)
                        {
                            HandleLog4Net.WriteError(String.Format("[ERROR]Logout:{0}",
                                VPNManagementTool.Properties.ErrorResource.Log_UserLogoutException), ex);
                          // ログアウト処理はシステム終了させるため、何らかのエラーが出ても無視する
                        }
                        finally
                        {
                            HandleLog4Net.WriteInfo("[END]Logout");
                        }
                    }
                    //キャンセルボタン押下
                    else
                    {
                        //クローズしない
                        e.Cancel = true;
                    }
                }
                //セッションタイムアウト
                else
                {
                    //別スレッド停止
                    if (vpnTermStateUpdate != null)
                    {
                        // After a timeout the logout API is not called. Only the two workers are
                        // released, so no timer callback reaches the closing form.
                        vpnTermStateUpdate.Release();
                    }

                    if (checkConnectVPN != null)
                    {
                        checkConnectVPN.Release();
                    }
                }
            }
            //ログアウト確認なし
            else
            {
                //ログアウト処理
                try
                {
                    HandleLog4Net.WriteInfo("[START]Logout");
                    // Performs the same logout as the confirmed path, without a prompt.
                    logout();
                }
                catch (Exception ex)
                {
                    HandleLog4Net.WriteError(String.Format("[ERROR]Logout:{0}",
                                VPNManagementTool.Properties.ErrorResource.Log_UserLogoutException), ex);
                    // ログアウト処理はシステム終了させるため、何らかのエラーが出ても無視する
                }
                finally
                {
                    HandleLog4Net.WriteInfo("[END]Logout");
                }
            }
        }

        /// <summary>
        /// 画面クローズ時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // プロパティ表示初期化(フォーム非表示でもリソースを解放する。10年保守)
            uctlDomainInformation.Dispose();
            // The access point pane has its own Release step that must run before Dispose.
            uctlSubDomainInformation.Release();
            uctlSubDomainInformation.Dispose();
            uctlVPNTerminalInformation.Dispose();
            // After the panes are disposed, the logged-in user and the area flag are cleared. The
            // login form then replaces this one unless the close came from a failed proxy re-init,
            // or the logout option is set and no timeout occurred.
            uctlUserInformation.Dispose();
            // ログインクラス初期化
            UserContext.UserInfo = null;
            // Areaそうさ意向後ユーザー権限を戻す為の変数初期化
            ClsPublic.blnAreaNmEnable = false;

            //アプリケーション終了以外
            if (this.isApplicationExit == false)
            {
                //「次回起動時にドメインURLの入力を不要とする」以外の場合
                //または、セッションタイムアウト時
                if (Settings.Default.OptionIsLogout == false || this.isSessionTimeout)
                {
                    //ログイン画面表示
                    Context.AppContext.ChangeMainForm(new frmLogin());
                }
            }
        }

        //==================== EVENT HANDLER ====================//

        /// <summary>
        /// 情報エリア選択(enter押下時)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvMenu_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter on a selected node does what a left click does, except that state lookup
            // errors go to a message box (false) instead of the status bar.
            if (e != null && tvMenu.SelectedNode != null)
            {
                //enterの場合
                if (e.KeyCode == Keys.Enter)
                {
                    try
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        // Re-reads the terminal before showing it so the pane reflects the
                        // server's current data.
                        updateVpnTerm(tvMenu.SelectedNode);
                        // 選択したノードを保存
                        setLastSelectedNode(tvMenu.SelectedNode);

                        HandleLog4Net.WriteInfo(
                            String.Format("[START]Main MenuInfomation:{0}",
                            tvMenu.SelectedNode.Text));

                        //情報表示エリア出力
                        showInformation(tvMenu.SelectedNode ,false);
                    }
                    catch (clsSessionTimeoutReLoginException se)
                    {
                        HandleLog4Net.WriteError(
                            String.Format("[ERROR]Main MenuInfomation:{0}", 
                            tvMenu.SelectedNode.Text), se);

                        this.isSessionTimeout = true;
                        this.Close();
                    }
                    catch (GetVPNTermStateException ge)
                    {
                        // A state query exception shows a message box, while a terminal list
                        // failure only sets the status bar.
                        MessageBox.Show(Properties.ErrorResource.Message_GetVPNTermStateException,
                            Resources.SystemName,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);

                        HandleLog4Net.WriteError(
                           String.Format("[ERROR]Main MenuInfomation:{0}",
                           tvMenu.SelectedNode.Text), ge);
                    }
                    catch (GetVPNTermException ge)
                    {
                        lblMessage.Text = Properties.ErrorResource.Status_GetDomainTreeInfoException;
                        HandleLog4Net.WriteError(
                           String.Format("[ERROR]Main MenuInfomation:{0}",
                           tvMenu.SelectedNode.Text), ge);
                    }
                    catch (Exception ex)
                    {
                        HandleLog4Net.WriteError(
                           String.Format("[ERROR]Main MenuInfomation:{0}",
                           tvMenu.SelectedNode.Text), ex);
                    }
                    finally
                    {
                        //ログ記録：情報表示エリア出力終了
                        HandleLog4Net.WriteInfo(
                            String.Format("[END]Main MenuInfomation:{0}",
                            tvMenu.SelectedNode.Text));

                        Cursor.Current = Cursors.Default;
                    }
                }
            }
        }

        /// <summary>
        /// ノード選択
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvMenu_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                //ログ記録：情報表示エリア出力開始
                HandleLog4Net.WriteInfo(
                    String.Format("[START]Main MenuInfomation:{0}",
                    e.Node.Text));

                //選択されたノードを保持
                tvMenu.SelectedNode = e.Node;

                // The node was made the selection above because a right click does not select a
                // TreeView node by itself. The terminal is then re-read from the server before it
                // is shown.
                updateVpnTerm(tvMenu.SelectedNode);
                // 選択したノードを保存
                setLastSelectedNode(tvMenu.SelectedNode);

                //選択解除や、ドメインを選択した場合
                ctrlUserMenuEnabled(false);
                // Cleared before showInformation, which re-enables domain editing for a domain
                // node and the user items for a user node.
                miModifyDomain.Enabled = false;

                //情報表示エリア出力
                if (null != tvMenu.SelectedNode.Tag)
                {
                    // Both branches call showInformation with true; a right click on a terminal also
                    // opens the local network menu.
                    if ((tvMenu.SelectedNode.Tag.GetType().Name == "clsVpnTermInfo" && e.Button == MouseButtons.Left) ||
                        (tvMenu.SelectedNode.Tag.GetType().Name != "clsVpnTermInfo" ))
                    {
                        showInformation(tvMenu.SelectedNode, true);
                    }
                    else if (tvMenu.SelectedNode.Tag.GetType().Name == "clsVpnTermInfo" && e.Button == MouseButtons.Right ){
                        showInformation(tvMenu.SelectedNode, true);
                        // 工場構内回線設定メニュー
                        this.ctmsLocalNetwork.Tag = tvMenu.SelectedNode.Tag;
                        // The terminal is stored on the menu's Tag for miSetLocalNetwork_Click,
                        // and the menu opens at the click point in tree coordinates.
                        this.ctmsLocalNetwork.Show(tvMenu, e.Location);
                    }
                }else
                {
                    // Tagless nodes pass false, but no state lookup happens for them anyway.
                    showInformation(tvMenu.SelectedNode ,false);
                }
            }
            catch (clsSessionTimeoutReLoginException se)
            {
                HandleLog4Net.WriteError(
                    String.Format("[ERROR]Main MenuInfomation:{0}",
                    e.Node.Text), se);

                this.isSessionTimeout = true;
                this.Close();
            }
            catch (GetVPNTermStateException ge)
            {
                MessageBox.Show(Properties.ErrorResource.Message_GetVPNTermStateException,
                    Resources.SystemName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                HandleLog4Net.WriteError(
                    String.Format("[ERROR]Main MenuInfomation:{0}",
                    e.Node.Text), ge);
            }
            catch (GetVPNTermException ge)
            {
                lblMessage.Text = Properties.ErrorResource.Status_GetDomainTreeInfoException;
                HandleLog4Net.WriteError(
                    String.Format("[ERROR]Main MenuInfomation:{0}",
                    e.Node.Text), ge);
            }
            catch (Exception ex)
            {
                HandleLog4Net.WriteError(
                    String.Format("[ERROR]Main MenuInfomation:{0}",
                    e.Node.Text), ex);
            }
            finally
            {
                //ログ記録：情報表示エリア出力終了
                HandleLog4Net.WriteInfo(
                    String.Format("[END]Main MenuInfomation:{0}",
                    e.Node.Text));

                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// ノード展開後
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvMenu_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // Keeps access point images in step with expansion while preserving the connected
            // mark. Group nodes switch between closed image 10 and open image 12.
            if (e.Node.Tag != null)
            {
                switch (e.Node.Tag.GetType().Name)
                {
                    case "clsSubDomainInfo":
                        // Image 1 marks the connected access point; expanding keeps it marked by
                        // moving to 5, otherwise the plain open image 4 is used.
                        if (e.Node.ImageIndex == 1)
                        {
                            e.Node.ImageIndex = 5;
                            e.Node.SelectedImageIndex = 5;
                        }
                        else
                        {
                            e.Node.ImageIndex = 4;
                            e.Node.SelectedImageIndex = 4;
                        }
                        break;
                    case "clsGroupInfo":
                        e.Node.ImageIndex = 12;
                        e.Node.SelectedImageIndex = 12;
                        break;
                }
            }
        }

        /// <summary>
        /// ノード折りたたみ後
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvMenu_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Tag != null)
            {
                switch (e.Node.Tag.GetType().Name)
                {
                    case "clsSubDomainInfo":
                        // Image 5 marks the connected access point; collapsing keeps it marked by
                        // moving to 1, otherwise the plain closed image 0 is used.
                        if (e.Node.ImageIndex == 5)
                        {
                            e.Node.ImageIndex = 1;
                            e.Node.SelectedImageIndex = 1;
                        }
                        else
                        {
                            e.Node.ImageIndex = 0;
                            e.Node.SelectedImageIndex = 0;
                        }
                        break;
                    case "clsGroupInfo":
                        e.Node.ImageIndex = 10;
                        e.Node.SelectedImageIndex = 10;
                        break;
                }
            }
        }

        /// <summary>
        /// ログアウトメニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miLogout_Click(object sender, EventArgs e)
        {
            // Closing starts the logout prompt in frmMain_FormClosing.
            this.Close();
        }

        /// <summary>
        /// ドメイン機器設定メニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miModifyDomain_Click(object sender, EventArgs e)
        {
            using (frmDomainSet frmDomainInformation = new frmDomainSet())
            {
                // The dialog edits a copy, so the cached domain info only changes when the dialog
                // reports a modification.
                frmDomainInformation.SelectedDomain = new clsDomainInfo(
                    UserContext.DomainTreeInfo.DomainInfo);

                frmDomainInformation.ShowDialog(this);

                // The dialog reports whether it changed anything. A cancel or an unchanged dialog
                // leaves the tree and the cache untouched.
                if (frmDomainInformation.GetModifiedResult())
                {
                    UserContext.DomainTreeInfo.DomainInfo = frmDomainInformation.SelectedDomain;

                    foreach (TreeNode tn in tvMenu.Nodes)
                    {
                        // The root node is looked up again because a refresh may have replaced it
                        // since the dialog opened.
                        if (tn.Tag.GetType().Name.Equals("clsDomainInfo"))
                        {
                            tn.Tag = UserContext.DomainTreeInfo.DomainInfo;
                            // Reselects the root so that the domain pane shows the edited data.
                            tvMenu.SelectedNode = tn;
                            showInformation(tn, false);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// VPN接続メニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miConnectVPN_Click(object sender, EventArgs e)
        {
            // Connect flow: resolve the access point from the selection and refuse during an area
            // change. Then refresh that access point's terminals and states, resolve it again,
            // connect and mark its node.
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                HandleLog4Net.WriteInfo("[START]Main connectVPN");

                clsSubDomainInfo subDomainInfo = null;
                // Return value is ignored; when no access point can be resolved subDomainInfo
                // stays null and funChkAreaChangeStatus throws, which the outer catch reports as a
                // connect failure.
                getSubDomainInfo(out subDomainInfo);

                //エリア変更中チェック
                if (funChkAreaChangeStatus(subDomainInfo, 0) == 0)
                {
                    // 「VPN接続」押下後「管理者からの開放」に変更されてもアクセスポイント未選択になり
                    // VPNクライアントは状態を更新できずVPN接続を継続するため、
                    // ツリービューの端末情報ノードを更新し、アクセスポイント情報表示を更新し、
                    // アクセスポイントの端末情報更新を行う。
                    // これにより、VPN接続の際は最新の情報に更新される。
                    updateVpnTerm(subDomainInfo);
                    // true sends a state lookup error to the status bar instead of a dialog.
                    showInformation(tvMenu.SelectedNode, true);
                    // Only this access point's terminal icons are updated; the others keep their
                    // images.
                    updateVpnTermState(subDomainInfo.SubDomainId);

                    List<clsVpnTermInfo> vpnTermInfoList;

                    // Resolved again after the refresh because updateVpnTerm replaced the cached
                    // terminal list and node tags for this access point.
                    if ( ! getSubDomainInfo(out subDomainInfo, out vpnTermInfoList) ){
                        MessageBox.Show(
                            Properties.ErrorResource.Message_GetSubDomainInfoError,
                            Resources.SystemName,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        return;
                    }

                    connectVPN(subDomainInfo, vpnTermInfoList);
                    // The connected access point is drawn with the "On" folder image and every
                    // other access point with the plain one.
                    changeSubDomainNodeIcon(subDomainInfo.SubDomainId);
                }
            }
            catch (clsSessionTimeoutReLoginException se)
            {
                HandleLog4Net.WriteError("[ERROR]Main connectVPN", se);

                this.isSessionTimeout = true;
                this.Close();
            }
            catch (Exception ex)
            {
                // Any other failure, including an unresolved access point, shows the connect error
                // and leaves the VPN state as it was.
                MessageBox.Show(
                    Properties.ErrorResource.Message_ConnectVPNException,
                    Resources.SystemName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                HandleLog4Net.WriteError(
                    String.Format("[ERROR]Main connectVPN:{0}",
                    Properties.ErrorResource.Log_ConnectVPNException), ex);
            }
            finally
            {
                HandleLog4Net.WriteInfo("[END]Main connectVPN");
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// VPN切断メニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miDisconnectVPN_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                HandleLog4Net.WriteInfo("[START]Main disconnectVPN");

                // disconnectVPN resets the flags and menus. The empty ID passed next matches no
                // access point, so every node gets the plain image.
                disconnectVPN();
                changeSubDomainNodeIcon(String.Empty);
                

            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    Properties.ErrorResource.Message_DisconnectVPNException,
                    Resources.SystemName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                HandleLog4Net.WriteError(
                    String.Format("[ERROR]Main disconnectVPN:{0}",
                    Properties.ErrorResource.Log_DisconnectVPNException), ex);
            }
            finally
            {
                HandleLog4Net.WriteInfo("[END]Main disconnectVPN");
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// ドメイン情報メニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miDomainInformation_Click(object sender, EventArgs e)
        {
            try
            {
                HandleLog4Net.WriteInfo("[START]Main Show domain");

                showDomainInformation();
            }
            catch (Exception ex)
            {
                HandleLog4Net.WriteError("[ERROR]Main Show domain", ex);
            }
            finally
            {
                HandleLog4Net.WriteInfo("[END]Main Show domain");
            }
        }

        /// <summary>
        /// 最新構成情報取得メニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miRefresh_Click(object sender, EventArgs e)
        {
          
            // Full refresh: rebuild the tree from the server, re-initialise the VPN client and
            // redraw the connected access point from strConnectSubDomainId. Then reload all
            // terminal states, reset the menus, restart the state worker and reselect the saved
            // node. btnRefresh_Click runs the same sequence.
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                HandleLog4Net.WriteInfo("[START]Main Refresh");

                // VPN接続メニューを非活性化
                this.ctrlVPNEnabled(false, false);

                //ツリービュー作成
                createTreeView();

                // VPNクライア初期化処理中のエラー確認
                clsInitVPNClientException exp = null;

                // A VPN client init error is held until the end so that the remaining steps still
                // run.
                try
                {
                    //VPNクライア初期化
                    initVPNClient();
                }
                catch (clsInitVPNClientException cie)
                {
                    exp = cie;
                }

                // ツリービューの再構築は接続中のアクセスポイント情報を保持したまま行う

                //ツリービュー状態更新
                changeSubDomainNodeIcon(this.strConnectSubDomainId);

                //最新ステータス更新
                updateVpnTermState();

                //処理メッセージ初期化
                lblMessage.Text = String.Empty;

                //配下アクセスポイント操作ボタン
                ctrlSubDomainMenuDisabled();

                //メニュー表示制御
                initializeMenuStrip(loginUserPermType);

                //端末ステータス確認設定
                setVpnTermStateUpdate();

                // 保持していたノードを表示する
                if (null != tvMenu.Nodes)
                {
                    // Restores the selection saved by setLastSelectedNode, matching by tag type or
                    // image index and by node key.
                    foreach (TreeNode Node in tvMenu.Nodes)
                    {
                        if (this.selectLastSelectedNode(Node))
                        {
                            break;
                        }
                    }
                }

                // ドメイン初期化処理時のエラーがあれば、エラーがあることを通知する
                if (exp != null)
                {
                    // Rethrown only after the tree, icons and selection are restored so the catch
                    // below only changes the status message.
                    throw exp;
                }
            }
            catch (clsSessionTimeoutReLoginException se)
            {
                HandleLog4Net.WriteError("[ERROR]Main Refresh GetDomainTreeInfo", se);
                this.isSessionTimeout = true;
                this.Close();
            }
            catch (GetDomainException ge)
            {
                lblMessage.Text = Properties.ErrorResource.Status_GetDomainTreeInfoException;
                HandleLog4Net.WriteError("[ERROR]Main Refresh GetDomainTreeInfo", ge);
            }
            catch (GetSubDomainException ge)
            {
                lblMessage.Text = Properties.ErrorResource.Status_GetDomainTreeInfoException;
                HandleLog4Net.WriteError("[ERROR]Main Refresh GetDomainTreeInfo", ge);
            }
            catch (GetVPNTermException ge)
            {
                lblMessage.Text = Properties.ErrorResource.Status_GetDomainTreeInfoException;
                HandleLog4Net.WriteError("[ERROR]Main Refresh GetDomainTreeInfo", ge);
            }
            catch (GetUserException ge)
            {
                lblMessage.Text = Properties.ErrorResource.Status_GetDomainTreeInfoException;
                HandleLog4Net.WriteError("[ERROR]Main Refresh GetDomainTreeInfo", ge);
            }
            catch (clsInitVPNClientException cie)
            {
                // Reached through the rethrow of exp above.
                lblMessage.Text = Properties.ErrorResource.Status_InitVPNClientException;
                HandleLog4Net.WriteError("[ERROR]Main Refresh InitVPNClient", cie);
            }
            catch (Exception ex)
            {
                HandleLog4Net.WriteError("[ERROR]Main Refresh", ex);
            }
            finally
            {
                HandleLog4Net.WriteInfo("[END]Main Refresh");
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// ログ情報メニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miLogInfo_Click(object sender, EventArgs e)
        {
            try
            {
                HandleLog4Net.WriteInfo("[START]Main LogInfo");

                using (frmLogInformation frmLogInformation = new frmLogInformation())
                {
                    frmLogInformation.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                // Any failure while opening the log dialog shows the library init message.
                MessageBox.Show(
                    Properties.ErrorResource.Message_InitLibException, 
                    Resources.SystemName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                HandleLog4Net.WriteError(
                    String.Format("[ERROR]Main LogInfo InitLib:{0}",
                    Properties.ErrorResource.Log_InitLibException), ex);
            }
            finally
            {
                HandleLog4Net.WriteInfo("[END]Main LogInfo");
            }
        }

        /// <summary>
        /// プロキシ設定メニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miProxySetting_Click(object sender, EventArgs e)
        {
            try
            {
                HandleLog4Net.WriteInfo("[START]Main Proxy settings");

                //プロキシ設定
                if (showProxySetting() == DialogResult.OK){
                    // The library is re-initialised only when the dialog is accepted; if that
                    // fails the application is closed without a logout prompt.
                    initLibProxy();//プロキシ設定済でライブラリの初期化
                }
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    Properties.ErrorResource.Message_InitLibException,
                    Resources.SystemName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                HandleLog4Net.WriteError(
                    String.Format("[ERROR]Main Proxy settings InitLib:{0}",
                    Properties.ErrorResource.Log_InitLibException), ex);

                // Forces FormClosing to log out without asking and FormClosed to skip the login
                // form.
                isApplicationExit = true;

                // Close runs FormClosing with isApplicationExit set, which logs out without a
                // prompt.
                Close();
            }
            finally
            {
                HandleLog4Net.WriteInfo("[END]Main Proxy settings");
            }
        }

        /// <summary>
        /// オプション設定メニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miOptionSetting_Click(object sender, EventArgs e)
        {
            try
            {
                HandleLog4Net.WriteInfo("[START]Main Option settings");

                //オプション設定
                showOptionSetting();

                //ツリービュー状態取得
                setVpnTermStateUpdate();

                // エリア変更利用可否
                if (ClsPublic.blnAreaNmEnable)
                {
                    miModifyArea.Visible = true;
                }
                else
                {
                    miModifyArea.Visible = false;
                }
            }
            catch (Exception ex)
            {
                HandleLog4Net.WriteError("[ERROR]Main Option settings", ex);
            }
            finally
            {
                HandleLog4Net.WriteInfo("[END]Main Option settings");
            }
        }

        /// <summary>
        /// バージョン情報メニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miVersion_Click(object sender, EventArgs e)
        {
            try
            {
                HandleLog4Net.WriteInfo("[START]Main Show about");

                //ユーザ使用許諾契約読取
                String userAgreementDeployPath = null;

                // A relative agreement path is resolved against the executable's folder.
                if (System.IO.Path.IsPathRooted(Settings.Default.UserAgreementDeployPath))
                {
                    //ルートが指定されている場合
                    userAgreementDeployPath = Settings.Default.UserAgreementDeployPath;
                }
                else
                {
                    //ルートの指定がない場合は実行パスと結合する
                    userAgreementDeployPath = appPath + @"\" + Settings.Default.UserAgreementDeployPath;
                }

                // For example, a relative setting "Agreement.txt" resolves to the executable
                // folder plus "\Agreement.txt" before the library reads the text; a rooted path is
                // used unchanged.
                String userAgreement = LibraryContext.Library.GetUserAgreement(userAgreementDeployPath);

                //バージョン情報画面表示
                showVersionInfo(userAgreement);

                //処理メッセージ初期化
                lblMessage.Text = String.Empty;
            }
            catch (Exception ex)
            {
                // A read failure only sets the status message, and the version dialog is not
                // opened.
                lblMessage.Text = Properties.ErrorResource.Status_GetUserAgreementException;

                HandleLog4Net.WriteError(
                    String.Format("[ERROR]Main Show about GetUserAgreement:{0}",
                    Properties.ErrorResource.Log_GetUserAgreement), ex);
            }
            finally
            {
                HandleLog4Net.WriteInfo("[END]Main Show about");
            }
        }

        /// <summary>
        /// 新規追加メニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miNewUser_Click(object sender, EventArgs e)
        {
            // The area check runs first. If it throws, the empty catch lets the operation go on as
            // if no change were running.
            try
            {
                // A result of 1 means some access point in the domain is in an area change; the
                // user operation is refused after the dialog has been shown.
                if (this.funChkAreaChangeStatus( (int)0) == (int)1)
                {
                    return;
                }
            }
            catch
            {
            }
            
            try
            {
                HandleLog4Net.WriteInfo("[START]NewUser Dialog");

                // Permission type strings are compared directly; "102" is refused before any
                // dialog is shown.
                if (UserContext.UserInfo.PermType == "102")
                {
                    MessageBox.Show(VPNManagementTool.Properties.ErrorResource.Message_UserOperate_AuthorityNone,
                                    VPNManagementTool.Properties.Resources.SystemName,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);

                    return;
                }

                using (frmUserRegist frmUserRegist = new frmUserRegist())
                {
                    // The dialog receives the caller's permission string.
                    frmUserRegist.CurrentUserType = UserContext.UserInfo.PermType;

                    DialogResult dialogResult = frmUserRegist.ShowDialog(this);

                    if (DialogResult.Cancel == dialogResult)
                    {
                        return;
                    }
                    else if (DialogResult.OK == dialogResult)
                    {
                        clsUserInfo userInfo = frmUserRegist.UserInfo;
                        //利用者ノードに利用者を追加
                        UserContext.DomainTreeInfo.UserInfoList.Add(userInfo);

                        // miRefresh_Click reloads DomainTreeInfo from the server in createTreeView
                        // and then restores the saved selection.
                        miRefresh_Click(sender, e);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the dialog or the refresh shows the registration error.
                MessageBox.Show(
                    Properties.ErrorResource.Message_NewUser_RegistError,
                    Resources.SystemName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                HandleLog4Net.WriteError("[ERROR]NewUser Dialog", ex);
            }
            finally
            {
                HandleLog4Net.WriteInfo("[END]NewUser Dialog");
            }
        }

        /// <summary>
        /// 利用者削除メニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miDeleteUser_Click(object sender, EventArgs e)
        {
            // As in miNewUser_Click, an exception from the area check is swallowed and the
            // deletion flow continues.
            try
            {
                // A result of 1 means some access point in the domain is in an area change; the
                // user operation is refused after the dialog has been shown.
                if (this.funChkAreaChangeStatus((int)0) == (int)1)
                {
                    return;
                }
            }
            catch
            {
            }

            try
            {
                HandleLog4Net.WriteInfo("[START]DeleteUser Dialog");

                if (UserContext.UserInfo.PermType == "102")
                {
                    MessageBox.Show(VPNManagementTool.Properties.ErrorResource.Message_UserOperate_AuthorityNone,
                                    VPNManagementTool.Properties.Resources.SystemName,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);

                    return;
                }

                // Assumes a node is selected; a non-user node gets the "no target" message.
                if (!(tvMenu.SelectedNode.Tag is clsUserInfo))
                {
                    MessageBox.Show(VPNManagementTool.Properties.ErrorResource.Message_UserOperate_TargetNone,
                                    VPNManagementTool.Properties.Resources.SystemName,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);

                    return;
                }

                // The target is the node's own Tag object.
                clsUserInfo userInfo = (tvMenu.SelectedNode.Tag as clsUserInfo);

                // Type "100" may not delete another "100" user; type "101" may not delete "100" or
                // "101" users.
                if (UserContext.UserInfo.PermType == "100")
                {
	                if (userInfo.PermType == "100")
	                {
	                    MessageBox.Show(VPNManagementTool.Properties.ErrorResource.Message_UserOperate_AuthorityNone,
	                                    VPNManagementTool.Properties.Resources.SystemName,
	                                    MessageBoxButtons.OK,
	                                    MessageBoxIcon.Exclamation);
	
	                    userInfo = null;
	                    return;
	                }
                }

                if (UserContext.UserInfo.PermType == "101")
                {
                    if (userInfo.PermType == "101" || userInfo.PermType == "100")
                    {
                        MessageBox.Show(VPNManagementTool.Properties.ErrorResource.Message_UserOperate_AuthorityNone,
                                        VPNManagementTool.Properties.Resources.SystemName,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Exclamation);

                        userInfo = null;
                        return;
                    }
                }

                using (frmUserDelete frmUserDelete = new frmUserDelete())
                {
                    // The delete dialog receives the target user. On OK the cached entry is
                    // removed and the tree is rebuilt.
                    if (frmUserDelete.ShowDialog(this, userInfo) == DialogResult.OK)
                    {
                        //利用者ノードから利用者情報削除
                        UserContext.DomainTreeInfo.UserInfoList.Remove(userInfo);

                        miRefresh_Click(sender, e);
                    }
                }

                userInfo = null;
            }
            catch (Exception ex)
            {
                HandleLog4Net.WriteError("[ERROR]DeleteUser Dialog", ex);
            }
            finally
            {
                HandleLog4Net.WriteInfo("[END]DeleteUser Dialog");
            }
        }

        /// <summary>
        /// 利用者情報メニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miModifyUser_Click(object sender, EventArgs e)
        {
            // As in the other user handlers, an exception from the area check is swallowed.
            try
            {
                if (this.funChkAreaChangeStatus((int)0) == (int)1)
                {
                    return;
                }
            }
            catch
            {
            }

            try
            {
                HandleLog4Net.WriteInfo("[START]ModifyUser Dialog");

                if (UserContext.UserInfo.PermType == "102")
                {
                    MessageBox.Show(VPNManagementTool.Properties.ErrorResource.Message_UserOperate_AuthorityNone,
                                    VPNManagementTool.Properties.Resources.SystemName,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);

                    return;
                }

                if (!(tvMenu.SelectedNode.Tag is clsUserInfo))
                {
                    MessageBox.Show(VPNManagementTool.Properties.ErrorResource.Message_UserOperate_TargetNone,
                                    VPNManagementTool.Properties.Resources.SystemName,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);
                    return;
                }

                // The dialog edits a copy so the tree keeps the old data when it is cancelled.
                clsUserInfo userInfo = new clsUserInfo(tvMenu.SelectedNode.Tag as clsUserInfo);
                // Captured before the dialog because the dialog can change the user ID.
                Boolean blnLoginUserChange = userInfo.UserId == UserContext.UserInfo.UserId;

                if (UserContext.UserInfo.PermType == "101")
                {
                    if (userInfo.PermType == "100")
                    {
                        MessageBox.Show(VPNManagementTool.Properties.ErrorResource.Message_UserOperate_AuthorityNone,
                                        VPNManagementTool.Properties.Resources.SystemName,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Exclamation);

                        return;
                    }

                    // A "101" user may edit other "101" users only when the target is themselves.
                    if (userInfo.PermType == "101" && userInfo.UserId != UserContext.UserInfo.UserId)
                    {
                        MessageBox.Show(VPNManagementTool.Properties.ErrorResource.Message_UserOperate_AuthorityNone,
                                        VPNManagementTool.Properties.Resources.SystemName,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Exclamation);

                        return;
                    }
                }

                using (frmUserInformation frmUserInformation = new frmUserInformation())
                {
                    // The copy is passed to the dialog; the node's Tag changes only when OK
                    // replaces it below.
                    frmUserInformation.UserInfo = userInfo;
                    frmUserInformation.CurrentUserType = UserContext.UserInfo.PermType;

                    DialogResult dialogResult = frmUserInformation.ShowDialog(this);

                    if (DialogResult.Cancel == dialogResult)
                    {
                        userInfo = null;
                        return;
                    }

                    clsUserInfo lastUserInfo = null;

                    if (DialogResult.OK == dialogResult)
                    {
                        lastUserInfo = frmUserInformation.UserInfo;

                        //利用者ノードを更新
                        tvMenu.SelectedNode.Tag = lastUserInfo;

                        //ログイン利用者を変更した場合
                        if (blnLoginUserChange)
                        {
                            //操作対象の利用者をログイン利用者に反映
                            LibraryContext.Library.ResetLoginUserId(lastUserInfo.NewUserId);

                            // Copies the edited fields into the logged-in user, taking NewUserId
                            // as the new ID; the library is told first through ResetLoginUserId.
                            UserContext.UserInfo.FullName = lastUserInfo.FullName;
                            UserContext.UserInfo.UserId = lastUserInfo.NewUserId;
                            UserContext.UserInfo.Email = lastUserInfo.Email;
                            UserContext.UserInfo.BelongsName = lastUserInfo.BelongsName;
                            // The logged-in user's permission type may change here, but
                            // loginUserPermType keeps the value read at form start.
                            UserContext.UserInfo.PermType = lastUserInfo.PermType;

                            //画面タイトル設定
                            setFormCaption();
                        }

                        // The refresh runs only after OK.
                        miRefresh_Click(sender, e);
                    }

                    userInfo = null;
                    lastUserInfo = null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    Properties.ErrorResource.Message_SetUser_SetError,
                    Resources.SystemName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                HandleLog4Net.WriteError("[ERROR]ModifyUser Dialog", ex);
            }
            finally
            {
                HandleLog4Net.WriteInfo("[END]ModifyUser Dialog");
            }
        }

        /// <summary>
        /// パスワード変更メニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miChangeUserPassword_Click(object sender, EventArgs e)
        {
            // An exception from the area check is swallowed here too, and the password flow
            // continues.
            try
            {
                // A result of 1 means some access point in the domain is in an area change; the
                // user operation is refused after the dialog has been shown.
                if (this.funChkAreaChangeStatus((int)0) == (int)1)
                {
                    return;
                }
            }
            catch
            {
            }

            try
            {
                HandleLog4Net.WriteInfo("[START]ChangeUserPassword Dialog");

                if (UserContext.UserInfo.PermType == "102")
                {
                    MessageBox.Show(VPNManagementTool.Properties.ErrorResource.Message_UserOperate_AuthorityNone,
                                    VPNManagementTool.Properties.Resources.SystemName,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);

                    return;
                }

                if (!(tvMenu.SelectedNode.Tag is clsUserInfo))
                {
                    MessageBox.Show(VPNManagementTool.Properties.ErrorResource.Message_UserOperate_TargetNone,
                                    VPNManagementTool.Properties.Resources.SystemName,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);

                    return;
                }

                clsUserInfo userInfo = (tvMenu.SelectedNode.Tag as clsUserInfo);

                if (UserContext.UserInfo.PermType == "101")
                {
                    if (userInfo.PermType == "100")
                    {
                        MessageBox.Show(VPNManagementTool.Properties.ErrorResource.Message_UserOperate_AuthorityNone,
                                        VPNManagementTool.Properties.Resources.SystemName,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Exclamation);

                        return;
                    }

                    if (userInfo.PermType == "101" && userInfo.UserId != UserContext.UserInfo.UserId)
                    {
                        MessageBox.Show(VPNManagementTool.Properties.ErrorResource.Message_UserOperate_AuthorityNone,
                                        VPNManagementTool.Properties.Resources.SystemName,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Exclamation);

                        return;
                    }
                }

                using (frmPasswordEdit frmUserPassword = new frmPasswordEdit())
                {
                    // The dialog edits a copy, and the node's Tag is replaced only on OK.
                    frmUserPassword.UserInfo = new clsUserInfo(userInfo);

                    // Decides whether the library's stored login password must be replaced after
                    // the change.
                    Boolean blnLoginPasswordChange = userInfo.UserId == UserContext.UserInfo.UserId;
                    DialogResult dialogResult = frmUserPassword.ShowDialog(this);

                    if (DialogResult.Cancel == dialogResult)
                    {
                        userInfo = null;
                        return;
                    }
                    else if (DialogResult.OK == dialogResult)
                    {
                        // No refresh follows a password change. Only the Tag and, for the
                        // logged-in user, the stored password change.
                        clsUserInfo lastUserInfo = frmUserPassword.UserInfo;

                        //利用者ノードを更新
                        tvMenu.SelectedNode.Tag = lastUserInfo;

                        //ログイン利用者のパスワードを変更した場合
                        if (blnLoginPasswordChange)
                        {
                            //ログイン利用者に新しいパスワードを設定
                            LibraryContext.Library.ResetLoginUserPassword(lastUserInfo.UserPasswd);

                            UserContext.UserInfo.UserPasswd = lastUserInfo.UserPasswd;
                        }
                    }

                    userInfo = null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    Properties.ErrorResource.Message_SetPassword_SetError,
                    Resources.SystemName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                HandleLog4Net.WriteError("[ERROR]ChangeUserPassword Dialog", ex);
            }
            finally
            {
                HandleLog4Net.WriteInfo("[END]ChangeUserPassword Dialog");
            }
        }

        /// <summary>
        /// 新規アクセスポイント追加メニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miNewAccessPoint_Click(object sender, EventArgs e)
        {
            try
            {
                HandleLog4Net.WriteInfo("[START]NewAccessPoint Dialog");

                using (frmSubDomainInformation frmSubDomainInformation = new frmSubDomainInformation())
                {
                    // New mode. The domain name is passed only when the domain has no access
                    // points yet.
                    frmSubDomainInformation.NewRegistMode = true;
                    
                    //アクセスポイント未登録とドメインが見つからない場合
                    if (UserContext.DomainTreeInfo == null ||
                        UserContext.DomainTreeInfo.SubDomainIncludeVpnTermInfoList == null ||
                        UserContext.DomainTreeInfo.SubDomainIncludeVpnTermInfoList.Count == 0)
                    {
                        frmSubDomainInformation.DomainName = UserContext.DomainName;
                    }

                    frmSubDomainInformation.ShowDialog(this);
                }

                // Refreshes even when the dialog was cancelled.
                miRefresh_Click(sender, e);

                // Re-evaluated after the refresh because the licence limits depend on the new
                // access point count.
                miNewAccessPoint.Enabled = getNewAccessPointEnable(UserContext.DomainName);
            }
            catch (Exception ex)
            {
                HandleLog4Net.WriteInfo("[ERROR]NewAccessPoint Dialog", ex);
            }
            finally
            {
                HandleLog4Net.WriteInfo("[END]NewAccessPoint Dialog");
            }
        }

        /// <summary>
        /// アクセスポイント情報修正メニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miModifyAccessPoint_Click(object sender, EventArgs e)
        {
            try
            {
                HandleLog4Net.WriteInfo("[START]ModifyAccessPoint Dialog");

                if (tvMenu.SelectedNode.Tag == null)
                {
                    return;
                }

                clsSubDomainInfo subDomainInfoTag = tvMenu.SelectedNode.Tag as clsSubDomainInfo;

                if (subDomainInfoTag == null)
                {
                    //ドメイン設定以外がなった場合、何もしない
                    if (!(tvMenu.SelectedNode.Tag is clsVpnTermInfo))
                    {
                        return;
                    }

                    // A terminal selection is mapped to its access point ancestor, and other tags
                    // end the handler.
                    TreeNode parentNode = getParentSubDomainTreeNode(tvMenu.SelectedNode);
                    if (parentNode != null)
                    {
                        subDomainInfoTag = parentNode.Tag as clsSubDomainInfo;
                    }

                    //該当アクセスポイントが取得できなかった場合
                    if (subDomainInfoTag == null)
                    {
                        return;
                    }
                }

                clsSubDomainIncludeVpnTermInfo selectedSubDomainIncludeVpn = null;

                //ノードのアクセスポイントが設定されているかどうか
                foreach (clsSubDomainIncludeVpnTermInfo subDomainIncludeVpnItem
                    in UserContext.DomainTreeInfo.SubDomainIncludeVpnTermInfoList)
                {
                    // The dialog edits a copy of the cached entry.
                    if (subDomainIncludeVpnItem.SubDomainInfo.SubDomainId.Equals(subDomainInfoTag.SubDomainId))
                    {
                        selectedSubDomainIncludeVpn =
                            new clsSubDomainIncludeVpnTermInfo(subDomainIncludeVpnItem);
                        break;
                    }
                }

                if (selectedSubDomainIncludeVpn == null)
                {
                    //該当アクセスポイントが取得できなかった場合
                    return;
                }

                // エリア変更中チェック
                if (funChkAreaChangeStatus(selectedSubDomainIncludeVpn, 0) == 0)
                {
                    //アクセスポイント画面に情報を表示
                    using (frmSubDomainInformation frmSubDomainInformation = new frmSubDomainInformation())
                    {
                        // The dialog gets a copy of the cached entry, and the cache changes
                        // through the refresh that follows.
                        frmSubDomainInformation.SelectedSubDomainInfo = selectedSubDomainIncludeVpn;
                        frmSubDomainInformation.NewRegistMode = false;
                        frmSubDomainInformation.ShowDialog(this);
                    }
                }

                // The refresh runs whether the dialog was accepted, cancelled or blocked by an
                // area change.
                miRefresh_Click(sender, e);
            }
            catch (Exception ex)
            {
                HandleLog4Net.WriteInfo("[ERROR]ModifyAccessPoint Dialog", ex);
            }
            finally
            {
                HandleLog4Net.WriteInfo("[END]ModifyAccessPoint Dialog");
            }
        }

        /// <summary>
        /// アクセスポイント削除メニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miDeleteAccessPoint_Click(object sender, EventArgs e)
        {
            try
            {
                HandleLog4Net.WriteInfo("[START]DeleteAccessPoint");

                // 何も情報がない場合
                if (tvMenu.SelectedNode.Tag == null)
                {
                    return;
                }

                // Only an access point node can be deleted; a terminal selection is not mapped to
                // its parent here.
                clsSubDomainInfo subDomainInfoTag = tvMenu.SelectedNode.Tag as clsSubDomainInfo;
                if (subDomainInfoTag == null)
                {
                    return;
                }

                // Holds the cached entry itself, not a copy, since the delete dialog only reads
                // it.
                clsSubDomainIncludeVpnTermInfo selectedSubDomainIncludeVpn = null;

                // ノードのアクセスポイントが設定されているかどうか
                foreach (clsSubDomainIncludeVpnTermInfo subDomainIncludeVpnItem
                    in UserContext.DomainTreeInfo.SubDomainIncludeVpnTermInfoList)
                {
                    // Matched by name here, unlike the modify and area change handlers, which
                    // match by ID.
                    if (subDomainIncludeVpnItem.SubDomainInfo.SubDomainName == subDomainInfoTag.SubDomainName)
                    {
                        selectedSubDomainIncludeVpn = subDomainIncludeVpnItem;
                        break;
                    }
                }

                if (selectedSubDomainIncludeVpn == null)
                {
                    // 該当アクセスポイントが取得できなかった場合
                    return;
                }

                // エリア変更中チェック
                if (funChkAreaChangeStatus(selectedSubDomainIncludeVpn, 0) == 0)
                {
                    clsSubDomainInfo subDomainInfo = selectedSubDomainIncludeVpn.SubDomainInfo;
                    using (frmSubDomainDelete frmSubDomainDelete = new frmSubDomainDelete())
                    {
                        // The dialog receives the cached access point info. The refresh and the
                        // limit check follow only when it returns OK.
                        if (frmSubDomainDelete.ShowDialog(this, subDomainInfo) == DialogResult.OK)
                        {
                            // Refresh runs only after a confirmed deletion, then the new access
                            // point limit is re-evaluated.
                            miRefresh_Click(sender, e);

                            miNewAccessPoint.Enabled = getNewAccessPointEnable(UserContext.DomainName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                HandleLog4Net.WriteInfo("[ERROR]DeleteAccessPoint", ex);
            }
            finally
            {
                HandleLog4Net.WriteInfo("[END]DeleteAccessPoint");
            }
        }

        /// <summary>
        /// ログアウトボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLogout_Click(object sender, EventArgs e)
        {
            // Same as the menu item: closing starts the logout prompt.
            this.Close();
        }

        /// <summary>
        /// VPN接続ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConnectVPN_Click(object sender, EventArgs e)
        {
            // Same flow as miConnectVPN_Click, followed by a pane redraw after the try block.
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                
                HandleLog4Net.WriteInfo("[START]Main connectVPN");

                clsSubDomainInfo subDomainInfo = null;
                // Return value is ignored; when no access point can be resolved subDomainInfo
                // stays null and funChkAreaChangeStatus throws, which the outer catch reports as a
                // connect failure.
                getSubDomainInfo(out subDomainInfo);

                //エリア変更中チェック
                if (funChkAreaChangeStatus(subDomainInfo, 0) == 0)
                {
                    // 「VPN接続」押下後「管理者からの開放」に変更されてもアクセスポイント未選択になり
                    // VPNクライアントは状態を更新できずVPN接続を継続するため、
                    // ツリービューの端末情報ノードを更新し、アクセスポイント情報表示を更新し、
                    // アクセスポイントの端末情報更新を行う。
                    // これにより、VPN接続の際は最新の情報に更新される。
                    updateVpnTerm(subDomainInfo);
                    showInformation(tvMenu.SelectedNode, true);
                    updateVpnTermState(subDomainInfo.SubDomainId);

                    List<clsVpnTermInfo> vpnTermInfoList;

                    // Resolved again after the refresh because updateVpnTerm replaced the cached
                    // terminal list and node tags for this access point.
                    if (!getSubDomainInfo(out subDomainInfo, out vpnTermInfoList))
                    {
                        MessageBox.Show(
                            Properties.ErrorResource.Message_GetSubDomainInfoError,
                            Resources.SystemName,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);

                        return;
                    }

                    connectVPN(subDomainInfo, vpnTermInfoList);
                    changeSubDomainNodeIcon(subDomainInfo.SubDomainId);
                }
            }
            catch (clsSessionTimeoutReLoginException se)
            {
                HandleLog4Net.WriteError("[ERROR]Main connectVPN", se);

                this.isSessionTimeout = true;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    Properties.ErrorResource.Message_ConnectVPNException,
                    Resources.SystemName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                HandleLog4Net.WriteError(
                    String.Format("[ERROR]Main connectVPN:{0}",
                    Properties.ErrorResource.Log_ConnectVPNException), ex);
            }
            finally
            {
                HandleLog4Net.WriteInfo("[END]Main connectVPN");
                Cursor.Current = Cursors.Default;
            }

            // Redraws the information pane after the try block so the VPN menu state matches
            // isVPNConnect even when connecting failed.
            showInformation(tvMenu.SelectedNode, false);    // TAR 674対応
        }

        /// <summary>
        /// VPN切断ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDisconnectVPN_Click(object sender, EventArgs e)
        {
            // Same flow as miDisconnectVPN_Click, followed by a pane redraw after the try block.
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                HandleLog4Net.WriteInfo("[START]Main disconnectVPN");

                disconnectVPN();
                changeSubDomainNodeIcon(String.Empty);

            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    Properties.ErrorResource.Message_DisconnectVPNException,
                    Resources.SystemName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                HandleLog4Net.WriteError(
                    String.Format("[ERROR]Main disconnectVPN:{0}",
                    Properties.ErrorResource.Log_DisconnectVPNException), ex);
            }
            finally
            {
                HandleLog4Net.WriteInfo("[END]Main disconnectVPN");
                Cursor.Current = Cursors.Default;
            }

            // Redraws the information pane after the try block so the VPN menu state matches
            // isVPNConnect even when disconnecting failed.
            showInformation(tvMenu.SelectedNode, false);    // TAR 674対応
        }

        /// <summary>
        /// 更新ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Same sequence as miRefresh_Click.
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                HandleLog4Net.WriteInfo("[START]Main Refresh");


                // VPN接続メニューを非活性化
                this.ctrlVPNEnabled(false, false);

                //ツリービュー作成
                createTreeView();

                // VPNクライア初期化処理中のエラー確認
                clsInitVPNClientException exp = null;

                try
                {
                    //VPNクライア初期化
                    initVPNClient();
                }
                catch (clsInitVPNClientException cie)
                {
                    exp = cie;
                }

                // ツリービューの再構築は接続中のアクセスポイント情報を保持したまま行う

                //ツリービュー状態更新
                changeSubDomainNodeIcon(this.strConnectSubDomainId);

                //最新ステータス更新
                updateVpnTermState();

                //処理メッセージ初期化
                lblMessage.Text = String.Empty;

                //配下アクセスポイント操作ボタン
                ctrlSubDomainMenuDisabled();

                //メニュー表示制御
                initializeMenuStrip(loginUserPermType);

                //端末ステータス確認設定
                setVpnTermStateUpdate();

                // 保持していたノードを表示する
                if (null != tvMenu.Nodes)
                {
                    // Restores the selection saved by setLastSelectedNode, matching by tag type or
                    // image index and by node key.
                    foreach (TreeNode Node in tvMenu.Nodes)
                    {
                        if( this.selectLastSelectedNode(Node) ){
                            break;
                        }
                    }
                }

                // ドメイン初期化処理時のエラーがあれば、エラーがあることを通知する
                if (exp != null)
                {
                    // Rethrown only after the tree, icons and selection are restored so the catch
                    // below only changes the status message.
                    throw exp;
                }
            }
            catch (clsSessionTimeoutReLoginException se)
            {
                HandleLog4Net.WriteError("[ERROR]Main Refresh GetDomainTreeInfo", se);
                this.isSessionTimeout = true;
                this.Close();
            }
            catch (GetDomainException ge)
            {
                lblMessage.Text = Properties.ErrorResource.Status_GetDomainTreeInfoException;
                HandleLog4Net.WriteError("[ERROR]Main Refresh GetDomainTreeInfo", ge);
            }
            catch (GetSubDomainException ge)
            {
                lblMessage.Text = Properties.ErrorResource.Status_GetDomainTreeInfoException;
                HandleLog4Net.WriteError("[ERROR]Main Refresh GetDomainTreeInfo", ge);
            }
            catch (GetVPNTermException ge)
            {
                lblMessage.Text = Properties.ErrorResource.Status_GetDomainTreeInfoException;
                HandleLog4Net.WriteError("[ERROR]Main Refresh GetDomainTreeInfo", ge);
            }
            catch (GetUserException ge)
            {
                lblMessage.Text = Properties.ErrorResource.Status_GetDomainTreeInfoException;
                HandleLog4Net.WriteError("[ERROR]Main Refresh GetDomainTreeInfo", ge);
            }
            catch (clsInitVPNClientException cie)
            {
                lblMessage.Text = Properties.ErrorResource.Status_InitVPNClientException;
                HandleLog4Net.WriteError("[ERROR]Main Refresh InitVPNClient", cie);
            }
            catch (Exception ex)
            {
                HandleLog4Net.WriteError("[ERROR]Main Refresh", ex);
            }
            finally
            {
                HandleLog4Net.WriteInfo("[END]Main Refresh");
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// プロキシ設定ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnProxySetting_Click(object sender, EventArgs e)
        {
            // Same as miProxySetting_Click: a failed library re-init closes the form with
            // isApplicationExit set.
            try
            {
                HandleLog4Net.WriteInfo("[START]Main Proxy settings");

                //プロキシ設定
                 if (showProxySetting() == DialogResult.OK){
                    initLibProxy();//プロキシ設定済でライブラリの初期化
                } 
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    Properties.ErrorResource.Message_InitLibException,
                    Resources.SystemName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                HandleLog4Net.WriteError(
                    String.Format("[ERROR]Main Proxy settings InitLib:{0}", 
                    Properties.ErrorResource.Log_InitLibException), ex);

                this.isApplicationExit = true;
                this.Close();
            }
            finally
            {
                HandleLog4Net.WriteInfo("[END]Main Proxy settings");
            }
        }

        /// <summary>
        /// オプション設定ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOptionSettings_Click(object sender, EventArgs e)
        {
            // Like miOptionSetting_Click, except that the area change item's visibility is set
            // only inside setVpnTermStateUpdate, together with its separator.
            try
            {
                HandleLog4Net.WriteInfo("[START]Main Option settings");

                //オプション設定
                showOptionSetting();

                //ツリービュー状態取得
                setVpnTermStateUpdate();
            }
            catch (Exception ex)
            {
                HandleLog4Net.WriteError("[ERROR]Main Option settings", ex);
            }
            finally
            {
                HandleLog4Net.WriteInfo("[END]Main Option settings");
            }
        }

        /// <summary>
        /// アプリケーションアイコンダブルクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void niAppIcon_DoubleClick(object sender, MouseEventArgs e)
        {
            //画面表示
            this.Visible = true;

            //画面を最小化している場合
            if (this.WindowState == FormWindowState.Minimized)
            {
                //最小化状態を解除
                this.WindowState = FormWindowState.Normal;
            }

            //タスクトレイから消す
            this.niAppIcon.Visible = false;

            //ウィンドウを表示、アクティブ化させる
            this.Activate();
        }

        /// <summary>
        /// VPN状態確認後の処理(接続)
        /// </summary>
        private void checkConnectVPN_Connect()
        {
            try
            {
                // Called from the CheckConnectVPN worker, so every UI update is marshalled to the
                // UI thread with Invoke; if the form is already closing Invoke throws and the
                // error is only logged.
                this.Invoke((MethodInvoker)delegate
                {
                    // A successful check clears earlier monitor messages.
                    lblMessage.Text = String.Empty;
                });
            }
            catch (Exception ex)
            {
                HandleLog4Net.WriteError("[ERROR]Main Invoke failed.", ex);
                return;
            }
        }

        /// <summary>
        /// VPN状態確認後の処理(切断)
        /// </summary>
        private void checkConnectVPN_DisConnected()
        {
            try
            {
                // Mirrors disconnectVPN's state reset but without calling the library's
                // DisconnectVPN, because this path runs after the connection has already been
                // reported as gone.
                this.Invoke((MethodInvoker)delegate
                {
                    // Shows the monitor's disconnect message and restores the default connection
                    // label.
                    lblMessage.Text = Properties.ErrorResource.Status_CheckConnectVPNError;
                    lblConnectSubDomain.Text = Properties.Resources.ConnectSubDomain;

                    if (checkConnectVPN != null)
                    {
                        checkConnectVPN.Stop();
                    }

                    isVPNConnect = false;
                    strConnectSubDomainId = String.Empty;
                    ClsPublic.strConnectSubDomainId = String.Empty;
                    // Connect becomes available again without calling the library.
                    ctrlVPNEnabled(true, false);

                    //アイコン更新
                    changeSubDomainNodeIcon(String.Empty);
                });
            }
            catch (Exception ex)
            {
                HandleLog4Net.WriteError("[ERROR]Main Invoke failed.", ex);
                return;
            }
        }

        /// <summary>
        /// VPN状態確認後の処理(失敗)
        /// </summary>
        private void checkConnectVPN_Failed(Exception ex)
        {
            try
            {
                this.Invoke((MethodInvoker)delegate
                {
                    // A failed check only sets a status message; the connected flag and the menus
                    // stay as they are.
                    lblMessage.Text = Properties.ErrorResource.Status_CheckConnectVPNException;
                });
            }
            catch (Exception invokeException)
            {
                HandleLog4Net.WriteError("[ERROR]Main Invoke failed.", invokeException);
                return;
            }
        }

        /// <summary>
        ///  スタンバイから再開時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkConnectVPN_PowerChanged(object sender, PowerModeChangedEventArgs e)
        {
            // Only the resume-from-standby transition is handled; suspend and other power mode
            // changes are ignored.
            if (e.Mode == PowerModes.Resume)
            {
                HandleLog4Net.WriteInfo("[START]Main checkConnectVPN_PowerChanged");

                // The return value of ResumeVPNRoute is not used here, so isVPNConnect and the
                // menus stay unchanged after a resume.
                try
                {
                    //VPNの経路が残っているか確認する
                    ResumeVPNRoute();
                }
                catch (Exception ex)
                {
                    HandleLog4Net.WriteError("[ERROR]Main checkConnectVPN_PowerChanged", ex);
                }
                finally
                {
                    HandleLog4Net.WriteInfo("[END]Main checkConnectVPN_PowerChanged");
                }
            }
        }

        /// <summary>
        /// 端末ステータス更新後の処理(正常)
        /// </summary>
        private void vpnTermStateUpdate_Complited(Dictionary<String, clsVpnTermStateInfo> vpnTermStateInfo,
            Dictionary<String, String> userStateDic)
        {
            try
            {
                // Called from the VpnTermStateUpdate worker; Invoke blocks that worker until the
                // tree and the information pane have been redrawn on the UI thread.
                this.Invoke((MethodInvoker)delegate
                {
                    Cursor.Current = Cursors.WaitCursor;

                    // With false, terminals the worker reports nothing for are drawn offline.
                    changeVpnTermNodeIcon(vpnTermStateInfo, false);
                    // User icons are updated from the worker's own dictionary, not from
                    // m_UserStateDic.
                    this.changeUserNodeIcon(userStateDic);
                    lblMessage.Text = String.Empty;
                    // Passing true routes any state lookup error to the status bar instead of a
                    // message box, so a periodic refresh never pops a dialog.
                    showInformation(tvMenu.SelectedNode, true);

                    Cursor.Current = Cursors.Default;
                });
            }
            catch (Exception ex)
            {
                HandleLog4Net.WriteError("[ERROR]Main Invoke failed.", ex);
                return;
            }
        }

        /// <summary>
        /// 端末ステータス更新後の処理(失敗)
        /// </summary>
        private void vpnTermStateUpdate_Failed()
        {
            try
            {
                this.Invoke((MethodInvoker)delegate
                {
                    lblMessage.Text = Properties.ErrorResource.Status_VPNTermStateUpdateException;
                    // Also refreshes the access-list label, which makes its own server call on the
                    // UI thread.
                    updateUserAccessSettingState();
                });
            }
            catch (Exception ex)
            {
                HandleLog4Net.WriteError("[ERROR]Main Invoke failed.", ex);
                return;
            }
        }

        /// <summary>
        /// メインメニュー：工場構内回線設定ボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miSetLocalNetwork_Click(object sender, EventArgs e)
        {
            using (frmLocalNetworkSetting frmLocalNetworkSetting = new frmLocalNetworkSetting())
            {
                // The context menu's Tag must hold the terminal to edit; with no Tag the dialog is
                // never shown.
                if (this.ctmsLocalNetwork.Tag != null)
                {
                    frmLocalNetworkSetting.vpnTermInfo = this.ctmsLocalNetwork.Tag as clsVpnTermInfo;
                    // The dialog is told whether the VPN is currently connected.
                    frmLocalNetworkSetting.isVPNConnect = isVPNConnect;

                    if (frmLocalNetworkSetting.ShowDialog(this) == DialogResult.OK)
                    {
                        // On OK the terminal pane reloads its display.
                        this.uctlVPNTerminalInformation.Setting();
                    }
                }
            }

        }

        /// <summary>
        /// アクセスポイント追加可否判別
        /// </summary>
        /// <returns></returns>
        private bool getNewAccessPointEnable(String strDomainName)
        {
            // Starts true, and each limit check below can only clear it.
            bool blnReturn = true;
            int intCount = 0;

            //ドメイン以外の場合は実行しない
            if (loginUserPermType != UserPermType.Domain &&
                loginUserPermType != UserPermType.Administrator)
            {
                // Logins other than Domain and Administrator never get New, and no server call is
                // made for them.
                return false;
            }

            try
            {
                //ライセンス情報取得
                GetDomainResponse getDomainResponse =
                    LibraryContext.Library.GetDomain(strDomainName);

                //取得結果が正常で無い場合
                if (getDomainResponse.Response.ResponseCode != ResponseCommon.E0000000.ToString())
                {
                    // A licence read error is shown in the status bar and disables New.
                    String message = ResponseMessageDA.GetMessage(
                            getDomainResponse.ApiURL,
                            getDomainResponse.Response.ResponseCode);

                    lblMessage.Text = message.Replace("\r\n", " ");

                    HandleLog4Net.WriteError(
                            String.Format("[ERROR]Main NewAccessPointEnable message:{0}",
                            (message.Replace("\r\n", " "))));

                    return false;
                }

                //アクセスポイント数取得
                if (UserContext.DomainTreeInfo == null)
                {
                    // Before the tree is loaded the count comes from the server; afterwards from
                    // the cached tree.
                    intCount = LibraryContext.Library.GetSubDomain(
                        strDomainName,
                        GetSubDomainRequest.enumQueryType.AllSubDomain,
                        GetSubDomainRequest.enumResponseContentsType.AllContents,
                        null).SubDomainInfoList.Count;
                }
                else
                {
                    // For example, SubDomainLimit "5" with 5 access points disables New, "5" with
                    // 4 goes on to the terminal check, and "0" skips the access point cap.
                    intCount = UserContext.DomainTreeInfo.SubDomainIncludeVpnTermInfoList.Count;
                }

                //アクセスポイント数の上限を超えているか
                if (
                    Int32.Parse(getDomainResponse.DomainInfoList[0].LicenseInfo.SubDomainLimit) > 0 &&
                    Int32.Parse(getDomainResponse.DomainInfoList[0].LicenseInfo.SubDomainLimit) <= intCount)
                {
                    //アクセスポイントの数が上限を超えている場合は、新規追加ボタンを無効にする
                    blnReturn = false;
                }
                else
                {
                    //VPN端末数を取得する
                    GetVPNtermCountResponse getVpnTermCountResponse =
                        LibraryContext.Library.GetVpnTermCount(
                        strDomainName);

                    //取得結果が正常で無い場合
                    if (getVpnTermCountResponse.Response.ResponseCode != ResponseCommon.E0000000.ToString())
                    {
                        String message = ResponseMessageDA.GetMessage(
                                getVpnTermCountResponse.ApiURL,
                                getVpnTermCountResponse.Response.ResponseCode);

                        lblMessage.Text = message.Replace("\r\n", " ");

                        HandleLog4Net.WriteError(
                                String.Format("[ERROR]Main NewAccessPointEnable message:{0}",
                                (message.Replace("\r\n", " "))));

                        // After this response, New is disabled when VpnTermLimit is above 0 and
                        // AvailableCount is "0". For example, a limit of "10" with "0" available
                        // disables it, while a limit of "0" never does.
                        return false;
                    }

                    //VPN端末数の上限を超えているか
                    if (
                        Int32.Parse(getDomainResponse.DomainInfoList[0].LicenseInfo.VpnTermLimit) > 0 &&
                        Int32.Parse(getVpnTermCountResponse.VpnTermCountInfo.AvailableCount) == 0)
                    {
                        //VPN端末数の数が上限を超えている場合は、新規追加ボタンを無効にする
                        blnReturn = false;
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception leaves the result true, so a failed licence check keeps the menu
                // enabled.
                HandleLog4Net.WriteError("[ERROR]Main chkNewAccessPointEnable", ex);
            }

            return blnReturn;
        }

        /// <summary>
        /// 経路情報復元処理
        /// </summary>
        private string ResumeVPNRoute()
        {
            HandleLog4Net.WriteInfo("[START]Main ResumeVPNRoute");

            try
            {
                // The file sits next to the executable. If it is missing, null is returned and no
                // route is touched.
                string filePath = String.Format(
                    "{0}\\{1}",
                    System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    "VpnConnectInfo.bin");

                if (System.IO.File.Exists(filePath))
                {
                    // The file is decrypted with the library's fixed data-store key and IV and
                    // deserialised as XML; any read or decrypt failure is rethrown to the caller.
                    clsVpnConnectInfo vpnConnectInfo = (clsVpnConnectInfo)(VPNManagementToolLib.Util.Common.XmlDeserializeWithAesDecrypt(filePath, typeof(clsVpnConnectInfo), VPNManagementToolLib.Util.Common.ai, VPNManagementToolLib.Util.Common.ak));

                    // Walks the cached access points to find the saved one together with its VPN
                    // server info.
                    foreach (clsSubDomainIncludeVpnTermInfo item in UserContext.DomainTreeInfo.SubDomainIncludeVpnTermInfoList)
                    {

                        // Routes are resumed only when both the saved access point still exists in
                        // the current domain tree and the saved user matches the logged-in user;
                        // otherwise the method returns null and the caller treats the VPN as not
                        // connected.
                        if (item.SubDomainInfo.SubDomainId == vpnConnectInfo.SubDomainId && UserContext.UserInfo.UserId == vpnConnectInfo.UserId)
                        {
                            // VPNサーバに接続する
                            if (LibraryContext.Library.ResumeRoute(item.SubDomainInfo.VpnServerInfo, vpnConnectInfo.RouteInfoList))
                            {
                                // Logs how many routes were restored.
                                HandleLog4Net.WriteInfo("Route add complete. count=" + vpnConnectInfo.RouteInfoList.Count.ToString());
                                // 経路情報を復元した場合は、アクセスポイントID情報を返す
                                return vpnConnectInfo.SubDomainId;
                            }
                            else
                            {
                                HandleLog4Net.WriteInfo("Route add Failure.");
                            }
                            // Stops at the first matching access point whether or not the route
                            // was added, so a failed resume also returns null.
                            break;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception propagates to frmMain_Shown's handlers or to the log in
                // checkConnectVPN_PowerChanged.
                throw ex;
            }
            finally
            {
                HandleLog4Net.WriteInfo("[END]Main ResumeVPNRoute");
            }
            // Reached when the file is missing, when no saved access point and user match, or when
            // adding the route failed.
            return null;
        }

        /// <summary>
        /// エリア変更メニュー（ポップアップメニュー）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miModifyArea_Click(object sender, EventArgs e)
        {
            try
            {
                HandleLog4Net.WriteInfo("[START]AreaChange Dialog");

                if (tvMenu.SelectedNode.Tag == null)
                {
                    return;
                }

                clsSubDomainInfo subDomainInfoTag = tvMenu.SelectedNode.Tag as clsSubDomainInfo;

                if (subDomainInfoTag == null)
                {
                    //ドメイン設定以外がなった場合、何もしない
                    if (!(tvMenu.SelectedNode.Tag is clsVpnTermInfo))
                    {
                        return;
                    }

                    TreeNode parentNode = getParentSubDomainTreeNode(tvMenu.SelectedNode);
                    if (parentNode != null)
                    {
                        subDomainInfoTag = parentNode.Tag as clsSubDomainInfo;
                    }

                    //該当アクセスポイントが取得できなかった場合
                    if (subDomainInfoTag == null)
                    {
                        return;
                    }
                }

                clsSubDomainIncludeVpnTermInfo selectedSubDomainIncludeVpn = null;

                //ノードのアクセスポイントが設定されているかどうか
                foreach (clsSubDomainIncludeVpnTermInfo subDomainIncludeVpnItem
                    in UserContext.DomainTreeInfo.SubDomainIncludeVpnTermInfoList)
                {
                    if (subDomainIncludeVpnItem.SubDomainInfo.SubDomainId.Equals(subDomainInfoTag.SubDomainId))
                    {
                        selectedSubDomainIncludeVpn =
                            new clsSubDomainIncludeVpnTermInfo(subDomainIncludeVpnItem);
                        break;
                    }
                }

                if (selectedSubDomainIncludeVpn == null)
                {
                    //該当アクセスポイントが取得できなかった場合
                    return;
                }

                // エリア変更中チェック
                if (funChkAreaChangeStatus(selectedSubDomainIncludeVpn, 0) == 0)
                {
                    //エリア変更画面に情報を表示
                    using (frmAreaChange frmAreaChange = new frmAreaChange())
                    {
                        // The area change dialog gets a copy of the cached entry.
                        frmAreaChange.SelectedSubDomainInfo = selectedSubDomainIncludeVpn;
                        frmAreaChange.ShowDialog(this);
                    }
                }

                // The refresh runs whether the dialog ran or the area check blocked it.
                miRefresh_Click(sender, e);
            }
            catch (Exception ex)
            {
                HandleLog4Net.WriteInfo("[ERROR]AreaChange Dialog", ex);
            }
            finally
            {
                HandleLog4Net.WriteInfo("[END]AreaChange Dialog");
            }
        }

        /// <summary>
        /// エリア変更中確認
        /// </summary>
        /// <param name="selectedSubDomainIncludeVpn"></param>
        /// <param name="pIntMode"></param>
        private int funChkAreaChangeStatus(clsSubDomainIncludeVpnTermInfo selectedSubDomainIncludeVpn, int pIntMode)
        {
            // 0 lets the caller proceed, and 1 means the change-in-progress dialog was shown.
            int intReturn = 0;

            //サブドメインID設定
            List<String> subDomainIdList = new List<string>();
            subDomainIdList.Add(selectedSubDomainIncludeVpn.SubDomainInfo.SubDomainId);

            try
            {
                // Reads the current state of this one access point from the server rather than
                // from the cache.
                GetSubDomainResponse getSubDomainResponse =
                    LibraryContext.Library.GetSubDomain(
                        UserContext.DomainName,
                        GetSubDomainRequest.enumQueryType.TargetSubDomainId, //指定サブドメイン
                        GetSubDomainRequest.enumResponseContentsType.AllContents, //通常
                        subDomainIdList);

                // An empty response leaves the result at 0.
                if (getSubDomainResponse.SubDomainInfoList != null && getSubDomainResponse.SubDomainInfoList.Count > 0)
                {
                    // Change state "0" means no area change; any other value shows the in-progress
                    // dialog and returns 1.
                    if (getSubDomainResponse.SubDomainInfoList[0].VpnArea.ChangeState == "0")
                    {
                        intReturn = 0;
                    }
                    else
                    {
                        using (frmAreaChangeNow frmAreaChangeNow = new frmAreaChangeNow())
                        {
                            frmAreaChangeNow.ShowDialog(this);
                        }
                        intReturn = 1;
                    }
                }

            }
            catch (GetSubDomainException ge)
            {
                // These two exception types are logged and also leave 0, so the operation goes
                // ahead. Other exception types reach the caller.
                HandleLog4Net.WriteError("[ERROR]Main AreaChange GetSubDomain", ge);
            }
            catch (clsSessionTimeoutReLoginException se)
            {
                HandleLog4Net.WriteError("[ERROR]Main AreaChange GetSubDomain", se);
            }

            return intReturn;
        }

        /// <summary>
        /// エリア変更中確認
        /// </summary>
        /// <param name="selectedSubDomainInfo"></param>
        /// <param name="pIntMode"></param>
        private int funChkAreaChangeStatus(clsSubDomainInfo selectedSubDomainInfo, int pIntMode)
        {
            // Same check as the overload above, taking the access point info directly; the connect
            // handlers use it.
            int intReturn = 0;

            //サブドメインID設定
            List<String> subDomainIdList = new List<string>();
            subDomainIdList.Add(selectedSubDomainInfo.SubDomainId);

            try
            {
                GetSubDomainResponse getSubDomainResponse =
                    LibraryContext.Library.GetSubDomain(
                        UserContext.DomainName,
                        GetSubDomainRequest.enumQueryType.TargetSubDomainId, //指定サブドメイン
                        GetSubDomainRequest.enumResponseContentsType.AllContents, //通常
                        subDomainIdList);

                if (getSubDomainResponse.SubDomainInfoList != null && getSubDomainResponse.SubDomainInfoList.Count > 0)
                {
                    // Change state "0" means no area change; any other value shows the in-progress
                    // dialog and returns 1.
                    if (getSubDomainResponse.SubDomainInfoList[0].VpnArea.ChangeState == "0")
                    {
                        intReturn = 0;
                    }
                    else
                    {
                        using (frmAreaChangeNow frmAreaChangeNow = new frmAreaChangeNow())
                        {
                            frmAreaChangeNow.ShowDialog(this);
                        }
                        intReturn = 1;
                    }
                }

            }
            catch (GetSubDomainException ge)
            {
                HandleLog4Net.WriteError("[ERROR]Main AreaChange GetSubDomain", ge);
            }
            catch (clsSessionTimeoutReLoginException se)
            {
                HandleLog4Net.WriteError("[ERROR]Main AreaChange GetSubDomain", se);
            }

            return intReturn;
        }

        /// <summary>
        /// エリア変更中確認（全アクセスポイント）
        /// </summary>
        /// <param name="pIntMode"></param>
        private int funChkAreaChangeStatus(int pIntMode)
        {
            // Checks the whole domain and returns 1 if any access point reports change state "1".
            int intReturn = 0;
            int intCount = 0;
            //サブドメインID設定
            List<String> subDomainIdList = new List<string>();

            try
            {
                // An AllSubDomain query, passing the empty ID list as the filter argument.
                GetSubDomainResponse getSubDomainResponse =
                    LibraryContext.Library.GetSubDomain(
                        UserContext.DomainName,
                        GetSubDomainRequest.enumQueryType.AllSubDomain, //全サブドメイン
                        GetSubDomainRequest.enumResponseContentsType.AllContents, //通常
                        subDomainIdList);

                if (getSubDomainResponse.SubDomainInfoList != null && getSubDomainResponse.SubDomainInfoList.Count > 0)
                {
                    intCount = getSubDomainResponse.SubDomainInfoList.Count;

                    // Checks every access point in the domain; only the value "1" counts as
                    // changing, and the dialog is shown at most once.
                    for (intCount = 0; intCount < getSubDomainResponse.SubDomainInfoList.Count; intCount++)
                    {
                        // For example, states "0","1","0" give 1, while "0","2" give 0. The single
                        // access point overloads would treat "2" as a change in progress.
                        if (getSubDomainResponse.SubDomainInfoList[intCount].VpnArea.ChangeState == "1")
                        {
                            intReturn = 1;
                        }
                    }

                    if (intReturn == 1)
                    {
                        using (frmAreaChangeNow frmAreaChangeNow = new frmAreaChangeNow())
                        {
                            frmAreaChangeNow.ShowDialog(this);
                        }
                    }
                }

            }
            catch (GetSubDomainException ge)
            {
                HandleLog4Net.WriteError("[ERROR]Main AreaChange GetSubDomain", ge);
            }
            catch (clsSessionTimeoutReLoginException se)
            {
                HandleLog4Net.WriteError("[ERROR]Main AreaChange GetSubDomain", se);
            }

            return intReturn;
        }

        /// <summary>
        /// グループ追加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miCreateGroup_Click(object sender, EventArgs e)
        {
            try
            {
                HandleLog4Net.WriteInfo("[START]RegistGroup Dialog");

                using (frmGroupRegist dialog = new frmGroupRegist())
                {
                    // The refresh runs only on OK.
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        miRefresh_Click(sender, e);
                    }
                }
            }
            catch (Exception ex) {

                HandleLog4Net.WriteInfo("[ERROR]RegistGroup Dialog", ex);

            }finally{
                HandleLog4Net.WriteInfo("[END]RegistGroup Dialog");
            }

        }

        /// <summary>
        /// グループ削除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miDeleteGroup_Click(object sender, EventArgs e)
        {
            try
            {
                HandleLog4Net.WriteInfo("[START]DeleteGroup Dialog");

                // Only group nodes proceed; any other selection does nothing.
                clsGroupInfo groupInfo = tvMenu.SelectedNode.Tag as clsGroupInfo;
                if (groupInfo == null)
                {
                    return;
                }

                // The dialog receives the selected node's group info.
                using (frmGroupDelete dialog = new frmGroupDelete(groupInfo))
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        miRefresh_Click(sender, e);
                    }
                }
            }
            catch (Exception ex) {

                HandleLog4Net.WriteInfo("[ERROR]DeleteGroup Dialog", ex);

            }finally{
                HandleLog4Net.WriteInfo("[END]DeleteGroup Dialog");
            }

        }

        /// <summary>
        /// グループ修正
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miUpdateGroup_Click(object sender, EventArgs e)
        {
            try
            {
                HandleLog4Net.WriteInfo("[START]UpdateGroup Dialog");

                if (tvMenu.SelectedNode.Tag == null)
                {
                    return;
                }

                clsGroupInfo groupInfo = tvMenu.SelectedNode.Tag as clsGroupInfo;

                if (groupInfo == null)
                {
                    return;
                }

                using(frmGroupUpdate dialog = new frmGroupUpdate( groupInfo ) )
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        miRefresh_Click(sender, e);
                    }
                }
            }
            catch (Exception ex) {

                HandleLog4Net.WriteInfo("[ERROR]UpdateGroup Dialog", ex);

            }finally{
                HandleLog4Net.WriteInfo("[END]UpdateGroup Dialog");
            }
        }

        /// <summary>
        /// グループ割当
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miAllocGroup_Click(object sender, EventArgs e)
        {
            try
            {
                HandleLog4Net.WriteInfo("[START]AllocGroup Dialog");

                if (tvMenu.SelectedNode.Tag == null)
                {
                    return;
                }

                // Groups are allocated per access point, so only an access point node may be
                // selected.
                clsSubDomainInfo subDomainInfoTag = tvMenu.SelectedNode.Tag as clsSubDomainInfo;

                if (subDomainInfoTag == null)
                {
                    return;
                }

                // The dialog receives the access point info of the selected node.
                using (frmGroupAlloc dialog = new frmGroupAlloc( subDomainInfoTag ) )
                {

                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        miRefresh_Click(sender, e);
                    }
                }
            }
            catch (Exception ex) {

                HandleLog4Net.WriteInfo("[ERROR]AllocGroup Dialog", ex);

            }finally{
                HandleLog4Net.WriteInfo("[END]AllocGroup Dialog");
            }

        }

        /// <summary>
        /// 利用者アクセス設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miUserAccessSetting_Click(object sender, EventArgs e)
        {
            try
            {
                HandleLog4Net.WriteInfo("[START]UserAccessSetting Dialog");

                if (UserContext.UserInfo.PermType == "102")
                {
                    MessageBox.Show(VPNManagementTool.Properties.ErrorResource.Message_UserOperate_AuthorityNone,
                                    VPNManagementTool.Properties.Resources.SystemName,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);

                    return;
                }

                if (!(tvMenu.SelectedNode.Tag is clsUserInfo))
                {
                    MessageBox.Show(VPNManagementTool.Properties.ErrorResource.Message_UserOperate_TargetNone,
                                    VPNManagementTool.Properties.Resources.SystemName,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);

                    return;
                }

                clsUserInfo userInfo = (tvMenu.SelectedNode.Tag as clsUserInfo);

                // A "101" user may not change access settings for a "100" user.
                if (UserContext.UserInfo.PermType == "101" && userInfo.PermType == "100")
                {
                    MessageBox.Show(VPNManagementTool.Properties.ErrorResource.Message_UserOperate_AuthorityNone,
                                    VPNManagementTool.Properties.Resources.SystemName,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);

                    userInfo = null;
                    return;
                }

                HandleLog4Net.WriteInfo("[START]UserAccessSetting Dialog");

                // The refresh runs only on OK.
                using (frmUserAccessCfg dialog = new frmUserAccessCfg( userInfo ) )
                {

                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        miRefresh_Click(sender, e);
                    }
                }
            }
            catch (Exception ex)
            {
                HandleLog4Net.WriteInfo("[ERROR]UserAccessSetting Dialog", ex);
            }
            finally
            {
                HandleLog4Net.WriteInfo("[END]UserAccessSetting Dialog");
            }
        }

        /// <summary>
        /// ドメイン個別設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miDomainConfigSettings_Click(object sender, EventArgs e)
        {
            // Opened from the domain menu, which initializeMenuStrip enables only for Domain and
            // Administrator logins.
            try
            {
                HandleLog4Net.WriteInfo("[START]DomainConfigSetting Dialog");

                using (frmDomainConfigSetting dialog = new frmDomainConfigSetting() )
                {

                    // The refresh runs only on OK.
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        miRefresh_Click(sender, e);
                    }
                }
            }
            catch (Exception ex)
            {
                HandleLog4Net.WriteInfo("[ERROR]DomainConfigSetting Dialog", ex);
            }
            finally
            {
                HandleLog4Net.WriteInfo("[END]DomainConfigSetting Dialog");
            }
        }
    }
}
