/*
 * Turns sub-domain, group and VPN terminal data fetched through LibraryContext.Library into
 * display structures: indented GroupItem rows (treeListView), indexed GridDataItem rows whose
 * positions are written back into caller-supplied SubDomDataItem objects (treeListGrid), and
 * WinForms TreeNode hierarchies (getTreeNodeDic). Both row builders get each group's depth and
 * child links from getClassfyGroupList, then emit each top-level group followed by its descendants
 * depth-first. setAccessCtrlInfo stores the user's access rules in static fields that
 * getTreeNodeDic, userAccessCtrlChk and selectAccessVpnTermInfo read later; until it runs, those
 * methods act as unrestricted. On a failed API call most methods log it and return a partly built
 * or empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VPNManagementToolLib.DataModel.Auth;
using VPNManagementToolLib.Util;
using VPNManagementTool.Context;
using VPNManagementTool.EnumDatas.Types;
using VPNManagementToolLib.DataAccess;

namespace VPNManagementTool
{
    /// <summary>
    /// Every method is static, and the private m_ fields keep their values between calls, so the
    /// order in which callers invoke setAccessCtrlInfo and the builders affects what the builders
    /// return.
    /// </summary>
    class ClsGroupCommon
    {
        /// <summary>
        /// treeView ON OFF Checkbox
        /// </summary>
        public const int SUBDOMAIN_KIND = 0;
        /// <summary>
        /// These Kind values match the documented GridDataItem.Kind codes: 0 for sub-domain, 1 for
        /// group and 2 for VPN terminal.
        /// </summary>
        public const int GROUP_KIND = 1;
        public const int VPNTERM_KIND = 2;
        /// <summary>
        /// treeListGrid assigns OFF_CHECKBOX to every row it creates, so GridDataItem.OnOff starts
        /// false for separators, headings, groups and terminals alike.
        /// </summary>
        public const bool ON_CHECKBOX = true;
        public const bool OFF_CHECKBOX = false;

        /// <summary>
        /// Group情報格納用
        /// </summary>
        private static GetGroupResponse m_getGroupResponseAPI;

        /// <summary>
        /// User情報格納用
        /// </summary>
        private static GetUserStateResponse m_getUserStateResponseAPI;

        /// <summary>
        /// アクセス制限設定情報格納用
        /// </summary>
        private static GetAccessCfgResponse m_getAccessCfgResponseAPI;

        /// <summary>
        /// サブドメインIDごとのグループ番号とVPN端末IDのアクセス制限情報（賃貸宅用）
        /// </summary>
        private static Dictionary<string, SubDomAccessData> m_subDomAccessData;

        /// <summary>
        /// ユーザアクセス制限有無
        /// </summary>
        private static bool m_UserAccessCfg;

        /// <summary>
        /// Group 配下の各Group情報を保持する Class を List で戻します
        /// Group階層情報を含む
        /// </summary>
        /// <param name="groupInfoList">GroupList</param>
        /// <returns>グループの階層を含む情報</returns>
        private static List<clsGroupLevel> getClassfyGroupList(List<clsGroupInfo> groupInfoList)
        {
            // Two passes. The first copies each group into a clsGroupLevel with an empty child
            // list and keeps the input order. The second walks up from each group to set
            // LayerLevelNo and, as a side effect, fills the parents' ChildGroupList. A group is
            // linked to its parent during its own walk, and again during any descendant's walk, so
            // child lists are complete only after the second pass ends.
            List<clsGroupLevel> ret = new List<clsGroupLevel>();
            foreach (clsGroupInfo groupInfo in groupInfoList)
            {
                clsGroupLevel groupLevel = new clsGroupLevel();
                groupLevel.ParentGroupNo = groupInfo.ParentGroupNo;
                groupLevel.GroupNo = groupInfo.GroupNo;
                groupLevel.GroupName = groupInfo.GroupName;
                groupLevel.SubDomainId = groupInfo.SubDomainId;
                // ChildGroupList must be non-null before the second pass, because getGroupLevel
                // adds to the parents' lists and getNewCalssfyGroupList reads Count on every group
                // it visits.
                groupLevel.ChildGroupList = new List<clsGroupLevel>();

                ret.Add(groupLevel);
            }

            // どのGroupからやっても良い クラス度数取得用
            foreach (clsGroupLevel groupLevel in ret)
            {
                int level = 0;

                // ループ防止のための呼び出し済みGroupリスト
                List<string> treeGroupNoList = new List<string>();
                // The start group is put in the visited list first, so a parent chain that comes
                // back to it is reported as a loop. For example, with A under C, C under B and B
                // under A, the walk from A stops when it reaches a group whose parent is A.
                treeGroupNoList.Add(groupLevel.GroupNo);

                // Level is the number of ancestors found by walking up ParentGroupNo links, so a
                // top-level group gets 0. For example, with A at the top, B under A and C under B,
                // C gets 2, B gets 1 and A gets 0. A group whose parent number matches no group in
                // this list also stays at 0 and is treated as top-level.
                level = getGroupLevel(level, groupLevel.ParentGroupNo, groupLevel, ret, treeGroupNoList);

                groupLevel.LayerLevelNo = level;
            }

            return ret;
        }

        /// <summary>
        /// 該当Group配下の Group 数（クラス度数）を求める
        /// 親を捜しながら度数取得
        /// </summary>
        /// <param name="level"></param>
        /// <param name="parentGroup"></param>
        /// <param name="groupLevel"></param>
        /// <param name="groupLevelList"></param>
        /// <returns>グループの階層番号</returns>
        private static int getGroupLevel(int level, string parentGroupNo, clsGroupLevel groupLevel, List<clsGroupLevel> groupLevelList, List<string> treeGroupNoList)
        {
            // Each call finds the group named by parentGroupNo, counts one level, links the
            // current group into that parent's children, and then recurses from the parent. The
            // result is the number of parents found. For example, with C under B under A, the call
            // for C finds B (level 1) and recurses for B, which finds A (level 2). A's
            // ParentGroupNo is null, so the walk stops and returns 2.
            string nowGroupNo = groupLevel.GroupNo;

            // A null parentGroupNo returns level unchanged. A number that matches no GroupNo in
            // the list also leaves it unchanged, because the loop below never enters its body.
            if (parentGroupNo != null)
            {
                foreach (clsGroupLevel pGroupLevel in groupLevelList)
                {
                    if (parentGroupNo == pGroupLevel.GroupNo)
                    {
                        level++;

                        // 同じGroup参照防止（重複登録防止）
                        if (pGroupLevel.ChildGroupList.FindIndex(x => x.GroupNo == nowGroupNo) < 0)
                        {
                            pGroupLevel.ChildGroupList.Add(groupLevel);
                        }

                        // 親の親がいない＝最上位
                        if (pGroupLevel.ParentGroupNo == null)
                        {
                            break;
                        }

                        // 親が先祖にいる＝ループ（ツリー異常）
                        if (treeGroupNoList.Exists(n => n == pGroupLevel.ParentGroupNo))
                        {
                            MessageBox.Show(VPNManagementTool.Properties.ErrorResource.Message_Group_TreeLooped + " : " + groupLevel.GroupName, VPNManagementTool.Properties.Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                        }

                        // The recursive call passes pGroupLevel, so the parent (not the original
                        // group) becomes the child linked in the next step.
                        treeGroupNoList.Add(nowGroupNo);
                        level = getGroupLevel(level, pGroupLevel.ParentGroupNo, pGroupLevel, groupLevelList, treeGroupNoList);
                    }
                }
            }

            return level;

        }

        /// <summary>
        /// 子Groupが親の下位に来るためのリストを作る
        /// </summary>
        /// <param name="childGroupNo">子GroupNo</param>
        /// <param name="newCalssfyGroupList">新リスト</param>
        private static void getNewCalssfyGroupList(clsGroupLevel childGroupNo, List<clsGroupLevel> newCalssfyGroupList)
        {
            // Appends the group and then, recursively, each child subtree in ChildGroupList order,
            // which gives a depth-first pre-order. For example, A with children B and D, where B
            // has child C, yields A, B, C, D.
            newCalssfyGroupList.Add(childGroupNo);

            if (childGroupNo.ChildGroupList.Count > 0)
            {
                foreach (clsGroupLevel child in childGroupNo.ChildGroupList)
                {
                    getNewCalssfyGroupList(child, newCalssfyGroupList);
                }
            }

        }

        /// <summary>
        /// サブドメインIDからサブドメイン名を取得
        /// </summary>
        /// <param name="subDomainId">サブドメインID</param>
        /// <returns>サブドメイン名</returns>
        private static string getSubDomainName(string subDomainId)
        {
            // Queries a single sub-domain by ID and returns the name from the first entry of the
            // response list. On any failed call the result stays an empty string. treeListGrid
            // calls this once for each heading row.
            string subDomainName = "";

            List<string> subDomainIdList = new List<string>();
            subDomainIdList.Add(subDomainId);
            GetSubDomainResponse getSubDomInfo = LibraryContext.Library.GetSubDomain(UserContext.DomainName,
                                                                                     GetSubDomainRequest.enumQueryType.TargetSubDomainId,
                                                                                     GetSubDomainRequest.enumResponseContentsType.AllContents,
                                                                                     subDomainIdList);
            // A call counts as successful only when its response code equals
            // ResponseCommon.E0000000 as a string. Every other code goes to the else branch, and
            // the same test is used after each API call in this class.
            if (getSubDomInfo.Response.ResponseCode == ResponseCommon.E0000000.ToString())
            {
                subDomainName = getSubDomInfo.SubDomainInfoList[0].SubDomainName;
            }
            else
            {
                string message = ResponseMessageDA.GetMessage(getSubDomInfo.ApiURL, getSubDomInfo.Response.ResponseCode);
                // Codes listed in clsResponse.WARN_RESPONSE_CODE_LIST are only logged as warnings.
                // Any other failure is shown in a modal message box and logged as an error. Line
                // breaks in the message are replaced with spaces so that each log entry stays on
                // one line.
                if (getSubDomInfo.Response != null && clsResponse.WARN_RESPONSE_CODE_LIST.Contains(getSubDomInfo.Response.ResponseCode))
                {
                    HandleLog4Net.WriteWarn(string.Format("[WARNING]ClsGroupCommon GetSubDomain message:{0}", message.Replace("\r\n", " ")));
                }
                else
                {
                    MessageBox.Show(message, VPNManagementTool.Properties.Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    HandleLog4Net.WriteError(string.Format("[ERROR]ClsGroupCommon GetSubDomain message:{0}", message.Replace("\r\n", " ")));
                }
            }

            return subDomainName;
        }

        #region 共通処理

        /// <summary>
        /// 指定の機能のList表示項目作成
        /// </summary>
        /// <param name="domainName">ドメイン名</param>
        /// <param name="inSubDomainId">サブドメインID 未指定時:null</param>
        /// <param name="vpnTermDic">VPN端末情報をグループキーでつなげたList　呼び出し側で作成</param>
        /// <returns>表示項目のリスト</returns>
        public static List<GroupItem> treeListView(string domainName, 
                                                   string inSubDomainId,
                                                   Dictionary<string, List<VpnTermData>> vpnTermDic)
        {
            // Each listed sub-domain gets an empty separator (all but the first), a heading, and
            // then its groups in hierarchy order, each group followed by its terminals from
            // vpnTermDic. Only sub-domains returned by getSubDomainInfoList are listed. Groups
            // whose SubDomainId is not in that list get no rows. An inSubDomainId that is not in
            // the list yields an empty result even when GetGroup succeeds.
            List<GroupItem> listRetList = new List<GroupItem>();

            Dictionary<string, string> inSubDomainIdDic = new Dictionary<string, string>();

            // サブドメイン一覧
            List<clsGroupSubDomainInfo> subDomainInfoList = getSubDomainInfoList(domainName);
            foreach (clsGroupSubDomainInfo subDom in subDomainInfoList)
            {
                // A null inSubDomainId means every sub-domain. Duplicate IDs keep the first name
                // seen.
                if (inSubDomainId == null)
                {
                    // すべてのサブドメインを登録
                    if (!inSubDomainIdDic.ContainsKey(subDom.SubDomainId))
                    {
                        inSubDomainIdDic[subDom.SubDomainId] = subDom.SubDomainName;
                    }
                }
                else if (subDom.SubDomainId == inSubDomainId)
                {
                    if (!inSubDomainIdDic.ContainsKey(subDom.SubDomainId))
                    {
                        // 対象のサブドメインだけを登録
                        inSubDomainIdDic[subDom.SubDomainId] = subDom.SubDomainName;
                    }
                }
            }

            // 一覧
            if (inSubDomainId == null)
            {
                // サブドメイン未指定 全件対象
                m_getGroupResponseAPI  = LibraryContext.Library.GetGroup(domainName, 
                                                                        GetGroupRequest.enumQueryType.AllSubDomain,
                                                                        null);
            }
            else
            {
                // サブドメイン単位検索
                clsSubDomainInfo subDomInfo = new clsSubDomainInfo();
                subDomInfo.SubDomainId = inSubDomainId;
                // A null inSubDomainId asks GetGroup for the groups of all sub-domains. Otherwise
                // the request carries only the given ID, so a single call covers the whole list in
                // both cases.
                m_getGroupResponseAPI  = LibraryContext.Library.GetGroup(domainName, 
                                                                        GetGroupRequest.enumQueryType.TargetSubDomainId,
                                                                        subDomInfo);
            }

            // On success, GroupInfoList is split by SubDomainId below. On failure nothing has been
            // added to listRetList yet, so the empty list is returned after the message.
            if (m_getGroupResponseAPI.Response.ResponseCode == ResponseCommon.E0000000.ToString())
            {
                GroupItem listItem;

                // Groups are bucketed by sub-domain so that each sub-domain's hierarchy is
                // resolved only among its own groups.
                Dictionary<string, List<clsGroupInfo>> subDomGroupInfoListDic = new Dictionary<string, List<clsGroupInfo>>();
                foreach (clsGroupInfo grpInfo in m_getGroupResponseAPI.GroupInfoList)
                {
                    string groupSubDomainId = grpInfo.SubDomainId;
                    // Add New
                    if (subDomGroupInfoListDic.ContainsKey(groupSubDomainId))
                    {
                        subDomGroupInfoListDic[groupSubDomainId].Add(grpInfo);
                    }
                    else
                    {
                        List<clsGroupInfo> wkListNewSubDom = new List<clsGroupInfo>();
                        wkListNewSubDom.Add(grpInfo);
                        subDomGroupInfoListDic[groupSubDomainId] = wkListNewSubDom;
                    }
                }

                // Rows follow the enumeration of inSubDomainIdDic, which is built from the
                // sub-domain list and not from the group response. The group dictionary is only
                // looked up by each listed ID.
                foreach (KeyValuePair<string, string> item in inSubDomainIdDic)
                {
                    string subDomainId = item.Key;

                    // The first sub-domain gets no separator. Every later one is preceded by an
                    // empty row with null group and sub-domain IDs.
                    if (listRetList.Count != 0)
                    {
                        // サブドメイン区切り
                        listItem = new GroupItem("", null, null, 0, null);
                        listRetList.Add(listItem);
                    }

                    // サブドメイン見出し
                    listItem = new GroupItem(inSubDomainIdDic[subDomainId], null, subDomainId, 0, null);
                    listRetList.Add(listItem);

                    // A sub-domain with no groups still shows its heading, but gets no group or
                    // terminal rows. Terminals not under a group are not listed by this method.
                    if (subDomGroupInfoListDic.ContainsKey(subDomainId))
                    {
                        // Levels are computed only among this sub-domain's groups. A ParentGroupNo
                        // that names a group of another sub-domain matches nothing here, so that
                        // child is treated as level 0 and starts its own subtree.
                        List<clsGroupLevel> calssfyGroupList = getClassfyGroupList(subDomGroupInfoListDic[subDomainId]);

                        List<clsGroupLevel> newCalssfyGroupList = new List<clsGroupLevel>();
                        // 同レベル表示createのため一旦処理
                        foreach (clsGroupLevel groupLevel in calssfyGroupList)
                        {
                            // Only level-0 groups start a subtree; every other group is reached
                            // through its ancestors' ChildGroupList. A group whose ancestor chain
                            // never reaches a level-0 group, as when the chain loops, therefore
                            // gets no row.
                            if (groupLevel.LayerLevelNo == 0)
                            {
                                // 該当レベル追加
                                newCalssfyGroupList.Add(groupLevel);
                                if (groupLevel.ChildGroupList.Count > 0)
                                {
                                    // 子を全部作るべ
                                    foreach (clsGroupLevel child in groupLevel.ChildGroupList)
                                    {
                                        getNewCalssfyGroupList(child, newCalssfyGroupList);
                                    }
                                }
                            }
                        }

                        // List用データ作成
                        foreach (clsGroupLevel groupLevel in newCalssfyGroupList)
                        {
                            // The indent is 4 spaces per level plus 1. For example, level 0 gives
                            // 1 space and level 2 gives 9.
                            string space = new string(' ', (4 * groupLevel.LayerLevelNo) + 1);

                            // Group rows store their own number as TargetGroupNo and their depth
                            // as ClassfyLevel, and pass a null ActiveId.
                            listItem = new GroupItem(space + "⌵" + groupLevel.GroupName, groupLevel.GroupNo, subDomainId, groupLevel.LayerLevelNo, null);
                            // Group rows are marked with IsGroup and ParentGroupNo. Terminal rows
                            // keep IsGroup false and carry the ActiveId instead, so callers can
                            // tell the two apart.
                            listItem.ParentGroupNo = groupLevel.ParentGroupNo;
                            listItem.IsGroup = true;       // 判断用
                            listRetList.Add(listItem);

                            // Group配下のVPN端末
                            if (vpnTermDic != null && groupLevel.GroupNo != null && vpnTermDic.ContainsKey(groupLevel.GroupNo))
                            {
                                foreach (VpnTermData vpnTermData in vpnTermDic[groupLevel.GroupNo])
                                {
                                    // Terminal rows are indented 4 more spaces than their group
                                    // row, so they line up with the group's name after the marker.
                                    listItem = new GroupItem(space + "    " + vpnTermData.TermName, groupLevel.GroupNo, subDomainId, groupLevel.LayerLevelNo, vpnTermData.ActiveId);
                                    listRetList.Add(listItem);
                                }
                            }
                        } // listRetList 作成
                    }
                } // サブドメイン
            }
            else
            {
                string message = ResponseMessageDA.GetMessage(m_getGroupResponseAPI.ApiURL, m_getGroupResponseAPI.Response.ResponseCode);
                if (m_getGroupResponseAPI.Response != null && clsResponse.WARN_RESPONSE_CODE_LIST.Contains(m_getGroupResponseAPI.Response.ResponseCode))
                {
                    HandleLog4Net.WriteWarn(string.Format("[WARNING]ClsGroupCommon GetGroup message:{0}", message.Replace("\r\n", " ")));
                }
                else
                {
                    MessageBox.Show(message, VPNManagementTool.Properties.Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    HandleLog4Net.WriteError(string.Format("[ERROR]ClsGroupCommon GetGroup message:{0}", message.Replace("\r\n", " ")));
                }
            }

            return listRetList;
        }

        /// <summary>
        /// サブドメインマスタ情報リスト取得
        /// </summary>
        /// <param name="domainName">サブドメイン</param>
        /// <returns>サブドメイン情報リスト</returns>
        public static List<clsGroupSubDomainInfo> getSubDomainInfoList(string domainName)
        {
            // Fetches every sub-domain of the domain and copies each ID and name, keeping the
            // response order and any duplicates. treeListView and treeListGrid drop duplicate IDs
            // themselves. On failure the list is empty.
            List<clsGroupSubDomainInfo> subDomainInfoList = new List<clsGroupSubDomainInfo>();

            GetSubDomainResponse getSubDomainResponseAPI = LibraryContext.Library.GetSubDomain(domainName,
                                                                                               GetSubDomainRequest.enumQueryType.AllSubDomain,
                                                                                               GetSubDomainRequest.enumResponseContentsType.AllContents,
                                                                                               null);

            if (getSubDomainResponseAPI.Response.ResponseCode == ResponseCommon.E0000000.ToString())
            {
                // 通常処理
                foreach (clsSubDomainInfo wkInfo in getSubDomainResponseAPI.SubDomainInfoList)
                {
                    clsGroupSubDomainInfo subDomInfo = new clsGroupSubDomainInfo(wkInfo.SubDomainId, wkInfo.SubDomainName);

                    subDomainInfoList.Add(subDomInfo);
                }
            }
            else
            {
                string message = ResponseMessageDA.GetMessage(getSubDomainResponseAPI.ApiURL, getSubDomainResponseAPI.Response.ResponseCode);
                if (getSubDomainResponseAPI.Response != null && clsResponse.WARN_RESPONSE_CODE_LIST.Contains(getSubDomainResponseAPI.Response.ResponseCode))
                {
                    HandleLog4Net.WriteWarn(string.Format("[WARNING]ClsGroupCommon GetSubDomain message:{0}", message.Replace("\r\n", " ")));
                }
                else
                {
                    MessageBox.Show(message, VPNManagementTool.Properties.Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    HandleLog4Net.WriteError(string.Format("[ERROR]ClsGroupCommon GetSubDomain message:{0}", message.Replace("\r\n", " ")));
                }
            }

            return subDomainInfoList;
        }

        /// <summary>
        /// VPN端末マスタ情報リスト取得
        /// </summary>
        /// <param name="domainName">ドメイン</param>
        /// <param name="subDomainId">サブドメインID</param>
        /// <returns>VPN端末情報リスト</returns>
        public static List<clsGroupVpnTermInfo> getVtermInfoList(string domainName, string subDomainId)
        {
            // Requests the terminals of one sub-domain and keeps only ActiveId, TermName and
            // GroupNo of each, in response order. On failure the list is empty.
            List<clsGroupVpnTermInfo> vpnTermInfoList = new List<clsGroupVpnTermInfo>();

            GetVPNTermResponse getVpnTermResponseAPI = LibraryContext.Library.GetVPNTerm(domainName,
                                                                                         GetVPNTermRequest.enumQueryType.TargetSubDomainId,
                                                                                         subDomainId,
                                                                                         null);

            if (getVpnTermResponseAPI.Response.ResponseCode == ResponseCommon.E0000000.ToString())
            {
                // 通常処理
                foreach (clsVpnTermInfo wkInfo in getVpnTermResponseAPI.VpnTermInfoList)
                {
                    clsGroupVpnTermInfo groupVpnTermInfo = new clsGroupVpnTermInfo(wkInfo.ActiveId, wkInfo.TermName, wkInfo.GroupNo);

                    vpnTermInfoList.Add(groupVpnTermInfo);
                }
            }
            else
            {
                string message = ResponseMessageDA.GetMessage(getVpnTermResponseAPI.ApiURL, getVpnTermResponseAPI.Response.ResponseCode);
                if (getVpnTermResponseAPI.Response != null && clsResponse.WARN_RESPONSE_CODE_LIST.Contains(getVpnTermResponseAPI.Response.ResponseCode))
                {
                    HandleLog4Net.WriteWarn(string.Format("[WARNING]ClsGroupCommon GetVPNTerm message:{0}", message.Replace("\r\n", " ")));
                }
                else
                {
                    MessageBox.Show(message, VPNManagementTool.Properties.Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    HandleLog4Net.WriteError(string.Format("[ERROR]ClsGroupCommon GetVPNTerm message:{0}", message.Replace("\r\n", " ")));
                }
            }

            return vpnTermInfoList;
        }

        /// <summary>
        /// ユーザー情報マスタ情報リストの取得（VPN接続中のみ）
        /// </summary>
        /// <param name="domainName">ドメイン</param>
        /// <returns>VPN端末情報リスト</returns>
        public static Dictionary<string, string> getUserStateNodeDic(string domainName)
        {
            // Returns a map from user ID to VpnState that holds only users whose VpnState is the
            // string "1", so every value is "1" and callers can test connection by key alone. A
            // user listed twice keeps one entry. A failure here is only logged and never shown in
            // a message box, and it gives an empty map.
            Dictionary<string, string> retList = new Dictionary<string, string>();

            m_getUserStateResponseAPI = LibraryContext.Library.GetUserState(domainName,
                                                                             GetUserStateRequest.enumQueryType.AllUser,
                                                                             null);

            if (m_getUserStateResponseAPI.Response.ResponseCode == ResponseCommon.E0000000.ToString())
            {
                // A successful response with a null UserInfoList also gives an empty map.
                if (m_getUserStateResponseAPI.UserInfoList != null)
                {
                    foreach (clsUserStateInfo userState in m_getUserStateResponseAPI.UserInfoList)
                    {
                        if (userState.VpnState == "1")
                        {
                            // 接続中のユーザのみ
                            if (!retList.ContainsKey(userState.UserId))
                            {
                                retList[userState.UserId] = userState.VpnState;
                            }
                        }
                    }
                }
            }
            else
            {
                // The warning log records only the response code. The error branch below looks up
                // the message text for the code and logs that instead.
                if (m_getUserStateResponseAPI.Response != null && clsResponse.WARN_RESPONSE_CODE_LIST.Contains(m_getUserStateResponseAPI.Response.ResponseCode))
                {

                    // Ver2.2.1.6 警告メッセージ処理
                    HandleLog4Net.WriteWarn(string.Format("[WARNING]ClsGroupCommon GetUserState (VPN State) Response code is Warning.({0})", m_getUserStateResponseAPI.Response.ResponseCode));
                }
                else
                {
                    string message = ResponseMessageDA.GetMessage(m_getUserStateResponseAPI.ApiURL, m_getUserStateResponseAPI.Response.ResponseCode);

                    HandleLog4Net.WriteError(string.Format("[ERROR]ClsGroupCommon GetUserState message:{0}", message.Replace("\r\n", " ")));
                }
            }

            return retList;
        }

        /// <summary>
        /// 指定の機能のTree表示項目作成
        /// </summary>
        /// <param name="domainName">ドメイン名</param>
        /// <param name="inSubDomainId">サブドメインID</param>
        /// <param name="vpnTermInfoList">VPN端末の一覧</param>
        /// <param name="rootNodeList">ルートノードのリスト(返却用)</param>
        /// <returns>表示項目のリストとGroup情報</returns>
        public static Dictionary<string, TreeNode> getTreeNodeDic(string domainName,
                                                                   string inSubDomainId,
                                                                   List<clsVpnTermInfo> vpnTermInfoList,
                                                                   List<TreeNode> rootNodeList)
        {
            // 戻り値
            Dictionary<string, TreeNode> retTreeNodeDic = new Dictionary<string, TreeNode>();

            // ユーザアクセス権限判定
            if (!m_UserAccessCfg)
            {
                // アクセス権限ユーザーでない

                // グループ情報
                clsSubDomainInfo subDomInfo = new clsSubDomainInfo();
                // m_UserAccessCfg is false until setAccessCtrlInfo returns true, so this branch
                // also runs when access settings were never loaded. Every group of the sub-domain
                // then becomes a node.
                subDomInfo.SubDomainId = inSubDomainId;
                m_getGroupResponseAPI  = LibraryContext.Library.GetGroup(domainName, 
                                                                        GetGroupRequest.enumQueryType.TargetSubDomainId,
                                                                        subDomInfo);

                // サブドメイン単位検索
                if (m_getGroupResponseAPI.Response.ResponseCode == ResponseCommon.E0000000.ToString())
                {
                    // Nodes are all created first and linked in a second pass, because a child can
                    // come before its parent in the response. The lookup of the parent on linking
                    // assumes the parent is in the same response; a missing parent number throws
                    // KeyNotFoundException.
                    foreach (clsGroupInfo groupInfo in m_getGroupResponseAPI.GroupInfoList)
                    {
                        string groupNo = groupInfo.GroupNo;

                        // Every group node in this method uses image index 10 and every terminal
                        // node uses 8, for both the normal and the selected image. Tag keeps the
                        // response object so that callers can read the group or terminal data back
                        // from a node.
                        TreeNode node = new TreeNode(groupInfo.GroupName, 10, 10);
                        node.Tag = groupInfo;

                        // A repeated GroupNo in the response replaces the earlier node in the
                        // dictionary, so only the last one is linked below.
                        retTreeNodeDic[groupNo] = node;
                    }

                    // Ver2.7.3.1 Nodeの付け替え（TreeViewのオーナーに入れるとエラー）
                    foreach(clsGroupInfo groupInfo in m_getGroupResponseAPI.GroupInfoList)
                    {
                        string parentGroupNo = groupInfo.ParentGroupNo;
                        string groupNo = groupInfo.GroupNo;

                        // Every node exists after the first pass, so this lookup always succeeds;
                        // only the parent lookup below depends on the response.
                        TreeNode node = retTreeNodeDic[groupNo];
                        // A null or empty ParentGroupNo means a top-level group.
                        if (parentGroupNo  != null && parentGroupNo != "")
                        {
                            retTreeNodeDic[parentGroupNo].Nodes.Add(node);
                        }
                        else
                        {
                            // Roots are appended to whatever the caller's list already holds; the
                            // list is not cleared here.
                            rootNodeList.Add(node);
                        }
                    }
                }
                else
                {
                    string message = ResponseMessageDA.GetMessage(m_getGroupResponseAPI.ApiURL, m_getGroupResponseAPI.Response.ResponseCode);
                    if (m_getGroupResponseAPI.Response != null && clsResponse.WARN_RESPONSE_CODE_LIST.Contains(m_getGroupResponseAPI.Response.ResponseCode))
                    {
                        HandleLog4Net.WriteWarn(string.Format("[WARNING]ClsGroupCommon GetGroup message:{0}", message.Replace("\r\n", " ")));
                    }
                    else
                    {
                        MessageBox.Show(message, VPNManagementTool.Properties.Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        HandleLog4Net.WriteError(string.Format("[ERROR]ClsGroupCommon GetGroup message:{0}", message.Replace("\r\n", " ")));
                    }
                }
            }
            else
            {
                //------------------------------------------------------
                // ユーザアクセス制限対象
                //------------------------------------------------------
                clsSubDomainInfo inSubDomain = new clsSubDomainInfo();
                // With restriction on, a group or terminal is shown only if this sub-domain's
                // entry in m_subDomAccessData permits it. Unpermitted ancestor groups are also
                // shown where they are needed to connect permitted ones to a root.
                // m_subDomAccessData is non-null here because setAccessCtrlInfo assigns it before
                // it sets m_UserAccessCfg. inSubDomainId must not be null, since it is used as a
                // dictionary key.
                inSubDomain.SubDomainId = inSubDomainId;

                // A restricted user with no entry for this sub-domain gets an empty dictionary,
                // and nothing is added to rootNodeList.
                if (m_subDomAccessData.ContainsKey(inSubDomainId))
                {
                    SubDomAccessData accessData = m_subDomAccessData[inSubDomainId];

                    // group格納テーブル
                    Dictionary<string, clsGroupInfo> GroupDic = new Dictionary<string, clsGroupInfo>();

                    // NodeDic
                    Dictionary<string, TreeNode> allNodeList = new Dictionary<string, TreeNode>(); //木構築上の最上位

                    // rootNode
                    List<TreeNode> newRootList = new List<TreeNode>();

                    // Groupを再構築
                    HashSet<string> treeAddGroupNoSet = new HashSet<string>();

                    // GroupInfo取得
                    m_getGroupResponseAPI  = LibraryContext.Library.GetGroup(domainName, 
                                                                            GetGroupRequest.enumQueryType.TargetSubDomainId,
                                                                            inSubDomain);

                    if (m_getGroupResponseAPI.Response.ResponseCode == ResponseCommon.E0000000.ToString())
                    {
                        // Nodes are created only for permitted groups, but GroupDic keeps every
                        // group of the sub-domain. Later steps need unpermitted ancestors to build
                        // the path to the root.
                        foreach (clsGroupInfo grpInfo in m_getGroupResponseAPI.GroupInfoList)
                        {
                            bool addGroupFlg = false;
                            string validGroupNo = grpInfo.GroupNo;

                            // ユーザアクセスチェック
                            if (m_UserAccessCfg)
                            {
                                if (accessData.GroupNoDic.ContainsKey(validGroupNo))
                                {
                                    addGroupFlg = true;
                                }
                            }
                            else
                            {
                                addGroupFlg = true;
                            }

                            if (addGroupFlg)
                            {
                                TreeNode node = new TreeNode(grpInfo.GroupName, 10, 10);
                                node.Tag = grpInfo;

                                // If the response repeats a GroupNo, the first node created for it
                                // is kept.
                                if (!retTreeNodeDic.ContainsKey(validGroupNo))
                                {
                                    retTreeNodeDic[validGroupNo] = node;
                                }

                            }

                            if (!GroupDic.ContainsKey(validGroupNo))
                            {
                                // GroupDic likewise keeps the first clsGroupInfo for a repeated
                                // GroupNo, and it is the only source used later to create nodes
                                // for unpermitted ancestors.
                                GroupDic[validGroupNo] = grpInfo;
                            }
                        }

                        // 親とつなげてroot格納
                        // 処理中に辞書へ追加されるため複製して走査する
                        Dictionary<string, TreeNode> sort_list = new Dictionary<string, TreeNode>(retTreeNodeDic);

                        // The walk from each permitted group attaches it to its parent and goes on
                        // up to a top-level group, which is recorded in allNodeList. When a parent
                        // is not permitted, its node is created from GroupDic on the way.
                        foreach (KeyValuePair<string, TreeNode> item in sort_list)
                        {
                            string strGroupNo = item.Key;
                            List<string> treeGroupNoList = new List<string>();
                            treeGroupNoList.Add(strGroupNo);
                            // Each walk starts with its own visited list, while treeAddGroupNoSet
                            // is shared across walks. That way a group attached to its parent by
                            // an earlier walk is not attached again.
                            addGroupTreeBack(strGroupNo, GroupDic, retTreeNodeDic, allNodeList, treeGroupNoList, treeAddGroupNoSet);
                        }

                    }
                    else
                    {
                        string message = ResponseMessageDA.GetMessage(m_getGroupResponseAPI.ApiURL, m_getGroupResponseAPI.Response.ResponseCode);
                        if (m_getGroupResponseAPI.Response != null && clsResponse.WARN_RESPONSE_CODE_LIST.Contains(m_getGroupResponseAPI.Response.ResponseCode))
                        {
                            HandleLog4Net.WriteWarn(string.Format("[WARNING]ClsGroupCommon GetGroup message:{0}", message.Replace("\r\n", " ")));
                        }
                        else
                        {
                            MessageBox.Show(message, VPNManagementTool.Properties.Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            HandleLog4Net.WriteError(string.Format("[ERROR]ClsGroupCommon GetGroup message:{0}", message.Replace("\r\n", " ")));
                        }
                        // On a failed GetGroup the method returns here. retTreeNodeDic is still
                        // empty, rootNodeList is unchanged, and no terminals are processed.
                        return retTreeNodeDic;
                    }

                    //GroupNo配下の処理
                    foreach (clsVpnTermInfo item in vpnTermInfoList)
                    {
                        // Each terminal has one of four outcomes. A permitted terminal with a
                        // group goes under its group's node, and that group is walked up to a
                        // root. A permitted terminal without a group becomes a root of its own. An
                        // unpermitted terminal is still shown when its group is permitted. Any
                        // other terminal is left out.
                        string validActiveId = item.ActiveId;

                        bool addTermFlg = false;
                        // ユーザアクセスチェック
                        if (m_UserAccessCfg)
                        {
                            if (accessData.ActiveIdDic.ContainsKey(validActiveId))
                            {
                                addTermFlg = true;
                            }
                        }
                        else
                        {
                            addTermFlg = true;
                        }

                        if (addTermFlg)
                        {

                            string strGroupNo = item.GroupNo;
                            // A null GroupNo becomes an empty string, so null and "" both mean "no
                            // group" in the test below.
                            if (strGroupNo == null)
                            {
                                strGroupNo = "";
                            }

                            if (strGroupNo != "")
                            {

                                TreeNode node = new TreeNode(item.TermName, 8, 8);
                                node.Tag = item;
                                TreeNode back;
                                // The group number must exist in GroupDic, so a terminal referring
                                // to a group outside this sub-domain's response throws
                                // KeyNotFoundException.
                                clsGroupInfo info = GroupDic[strGroupNo];
                                if (!retTreeNodeDic.ContainsKey(strGroupNo))
                                {

                                    back = new TreeNode(info.GroupName, 10, 10);
                                    back.Tag = info;
                                    retTreeNodeDic[strGroupNo] = back;
                                }
                                else
                                {
                                    back = retTreeNodeDic[strGroupNo];
                                }
                                // The terminal is attached before the walk. A group node created
                                // just above for a terminal in an unpermitted group is then
                                // connected to the tree by the walk that follows.
                                back.Nodes.Add(node);

                                // 親とつなげてroot格納
                                List<string> treeGroupNoList = new List<string>();
                                treeGroupNoList.Add(strGroupNo);

                                // For a permitted group this walk only passes groups already
                                // linked by the earlier pass. It matters when the group node was
                                // created just above, because that group had no node and so was
                                // never walked.
                                addGroupTreeBack(strGroupNo, GroupDic, retTreeNodeDic, allNodeList, treeGroupNoList, treeAddGroupNoSet);
                            }
                            else
                            {
                                TreeNode node = new TreeNode(item.TermName, 8, 8);
                                node.Tag = item;

                                // Permitted terminals without a group are collected apart and are
                                // appended to rootNodeList after all group roots.
                                newRootList.Add(node);
                            }

                        }
                        else
                        {
                            string strGroupNo = item.GroupNo;
                            if (strGroupNo == null)
                            {
                                strGroupNo = "";
                            }

                            // アクセス権限のあるGroup配下の端末
                            if (accessData.GroupNoDic.ContainsKey(strGroupNo))
                            {
                                TreeNode node = new TreeNode(item.TermName, 8, 8);
                                node.Tag = item;
                                TreeNode back;
                                if (!retTreeNodeDic.ContainsKey(strGroupNo))
                                {
                                    clsGroupInfo info = GroupDic[strGroupNo];
                                    back = new TreeNode(info.GroupName, 10, 10);
                                    back.Tag = info;
                                    retTreeNodeDic[strGroupNo] = back;
                                }
                                else
                                {
                                    back = retTreeNodeDic[strGroupNo];
                                }
                                back.Nodes.Add(node);
                            }
                        }
                    }
                    //rootListの再構成
                    foreach (KeyValuePair<string, TreeNode> item in allNodeList)
                    {
                        // Root order is the group roots in allNodeList's enumeration order,
                        // followed by the ungrouped terminals in vpnTermInfoList order.
                        rootNodeList.Add(item.Value);
                    }
                    foreach (TreeNode item in newRootList)
                    {
                        rootNodeList.Add(item);
                    }
                }
            }

            return retTreeNodeDic;
        }

        /// <summary>
        ///  Tree表示項目の親追加
        /// </summary>
        /// <param name="groupNo">GroupNo</param>
        /// <param name="groupInfoDic">GroupInfo情報</param>
        /// <param name="retTreeNodeDic">所属と階層を含むデータ</param>
        /// <param name="rootNodeDic">Root（親）階層ノードDic</param>
        /// <param name="treeGroupNoList">チェック済みGroupNoリスト</param>
        /// <param name="treeAddGroupNoSet">親に登録済みのGroupNo</param>
        private static void addGroupTreeBack(string groupNo,
                                             Dictionary<string, clsGroupInfo> groupInfoDic,
                                             Dictionary<string, TreeNode> retTreeNodeDic,
                                             Dictionary<string, TreeNode> rootNodeDic,
                                             List<string> treeGroupNoList,
                                             HashSet<string> treeAddGroupNoSet)
        {
            // groupInfoDic and retTreeNodeDic must already hold groupNo, so callers create the
            // start node first. Example: permitted C under unpermitted B under unpermitted A. The
            // walk from C creates B's node, adds C to it and marks C. From B it creates A's node,
            // adds B and marks B. A has no parent, so A's node becomes a root. A later walk from
            // permitted D under B only adds D to B's node.
            clsGroupInfo groupInfo = groupInfoDic[groupNo];
            string parentGroup = groupInfo.ParentGroupNo;
            TreeNode back = retTreeNodeDic[groupNo];
            if (parentGroup != null && parentGroup != "")
            {
                // ループ防止
                if (treeGroupNoList.Exists(n => n == parentGroup))
                {
                    // ツリー内ループエラー
                    MessageBox.Show(VPNManagementTool.Properties.ErrorResource.Message_Group_TreeLooped + " : " + groupInfo.GroupName, VPNManagementTool.Properties.Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Version 2.7.3.1 同一親での重複登録登録を防止
                if (!treeAddGroupNoSet.Contains(groupNo))
                {
                    TreeNode backNode;
                    if (!retTreeNodeDic.ContainsKey(parentGroup))
                    {
                        // A parent with no node yet is one that is not permitted and has not been
                        // created by an earlier walk. groupInfoDic must hold it, or this lookup
                        // throws KeyNotFoundException.
                        groupInfo = groupInfoDic[parentGroup];
                        backNode = new TreeNode(groupInfo.GroupName,  
                                                             10, 
                                                             10);  //FolderImg
                        backNode.Tag = groupInfo;
                        retTreeNodeDic[parentGroup] = backNode;

                        backNode.Nodes.Add(back);
                    }
                    else
                    {
                        backNode = retTreeNodeDic[parentGroup];
                        backNode.Nodes.Add(back);
                    }
                    

                    treeAddGroupNoSet.Add(groupNo);
                }

                // The walk continues upward even if this group was already attached. That way
                // roots are still found and loops are still detected from every starting group.
                treeGroupNoList.Add(parentGroup);

                addGroupTreeBack(parentGroup, groupInfoDic, retTreeNodeDic, rootNodeDic, treeGroupNoList, treeAddGroupNoSet);
            }
            else
            {
                // 親がいないならroot格納
                if (!rootNodeDic.ContainsKey(groupNo))
                {

                    rootNodeDic[groupNo] = back;
                }

            }

        }

        /// <summary>
        /// ユーザアクセス権設定保存
        /// </summary>
        /// <param name="domainName">ドメイン</param>
        /// <param name="userId">ユーザID</param>
        /// <returns>アクセス権限設定ON TRUE:OFFFALSE</returns>
        public static bool setAccessCtrlInfo(string domainName, string userId)
        {
            // m_subDomAccessData is replaced with a fresh dictionary on every call, so rules from
            // an earlier call are dropped even when the request fails. The result is stored in
            // m_UserAccessCfg on every path, which switches getTreeNodeDic and
            // selectAccessVpnTermInfo between restricted and unrestricted behavior.
            bool accessCfgFlg = false;

            clsUserInfo userInfo = new clsUserInfo();
            userInfo.UserId = userId;

            // ユーザアクセス権部品

            m_subDomAccessData = new Dictionary<string, SubDomAccessData>();
            m_getAccessCfgResponseAPI = LibraryContext.Library.GetAccessCfg(domainName, userInfo);
            if (m_getAccessCfgResponseAPI.Response.ResponseCode == ResponseCommon.E0000000.ToString())
            {
                // Only the string "1" turns restriction on. With any other value the
                // per-sub-domain rules below are still stored, but m_UserAccessCfg stays false,
                // and only userAccessCtrlChk consults them.
                if (m_getAccessCfgResponseAPI.VpnTermAccessCfg == "1")
                {
                    // ユーザアクセス権限設定ONのユーザ
                    accessCfgFlg = true;
                }

                if (m_getAccessCfgResponseAPI.SubDomainInfoList != null)
                {
                    foreach (clsAccessSubDomainInfo subDomInfo in m_getAccessCfgResponseAPI.SubDomainInfoList)
                    {
                        // Each sub-domain gets its own sets of permitted group numbers and
                        // ActiveIds, and both start empty. A sub-domain that is listed with no
                        // groups and no terminals therefore permits nothing.
                        SubDomAccessData subDomAccessData = new SubDomAccessData();
                        subDomAccessData.GroupNoDic = new Dictionary<string, string>();
                        subDomAccessData.ActiveIdDic = new Dictionary<string, string>();

                        string accSubDomId = subDomInfo.SubDomainId;
                        // Duplicate group numbers or ActiveIds are kept once. Only key presence is
                        // used; the stored "1" is not read anywhere.
                        foreach (clsGroupInfo groupInfo in subDomInfo.GroupInfoList)
                        {
                            if (!subDomAccessData.GroupNoDic.ContainsKey(groupInfo.GroupNo))
                            {
                                // アクセス権限GroupNoのみが取得される
                                subDomAccessData.GroupNoDic[groupInfo.GroupNo] = "1";
                            }
                        }

                        foreach (clsVpnTermInfo termInfo in subDomInfo.VpnTermInfoList)
                        {
                            if (!subDomAccessData.ActiveIdDic.ContainsKey(termInfo.ActiveId))
                            {
                                // アクセス権限ActiveIdのみが取得される
                                subDomAccessData.ActiveIdDic[termInfo.ActiveId] = "1";
                            }
                        }

                        // A sub-domain appearing twice in the response keeps the data of the last
                        // occurrence.
                        m_subDomAccessData[accSubDomId] = subDomAccessData;
                    }
                }

            }
            else
            {
                string message = ResponseMessageDA.GetMessage(m_getAccessCfgResponseAPI.ApiURL, m_getAccessCfgResponseAPI.Response.ResponseCode);
                // A warning code leaves accessCfgFlg false, so the user is treated as
                // unrestricted. Any other failure sets it true with no rules stored.
                // getTreeNodeDic then returns an empty tree, and selectAccessVpnTermInfo returns
                // an empty list for a non-null input.
                if (clsResponse.WARN_RESPONSE_CODE_LIST.Contains(m_getAccessCfgResponseAPI.Response.ResponseCode))
                {
                    HandleLog4Net.WriteWarn(string.Format("[WARNING]ClsGroupCommon GetAccessCfg message:{0}", message.Replace("\r\n", " ")));
                }
                else
                {
                    MessageBox.Show(message, VPNManagementTool.Properties.Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    HandleLog4Net.WriteError(string.Format("[ERROR]ClsGroupCommon GetAccessCfg message:{0}", message.Replace("\r\n", " ")));
                    // 取得できない場合はアクセス制限ありとして扱う
                    accessCfgFlg = true;
                }
            }

            m_UserAccessCfg = accessCfgFlg;

            return accessCfgFlg;
        }

        /// <summary>
        /// サブドメインのグループNoで絞り込む判定
        /// </summary>
        /// <param name="subDomainId">該当端末のサブドメインID</param>
        /// <param name="vpnTermInfo">あるべき端末</param>
        /// <returns>取得OKならTrue</returns>
        public static bool userAccessCtrlChk(string subDomainId, clsVpnTermInfo vpnTermInfo)
        {
            // There are three cases. With no rules loaded (m_subDomAccessData null) every terminal
            // passes. A sub-domain with no entry lets none pass. Otherwise a terminal passes if
            // its GroupNo is a permitted group or its ActiveId is a permitted terminal. For
            // example, if only ActiveId "T5" is listed, a terminal "T5" in unlisted group "G2"
            // fails the first test and passes the second.
            bool hitFlg = false;

            if (m_subDomAccessData != null)
            {
                if (m_subDomAccessData.ContainsKey(subDomainId))
                {
                    // ユーザアクセス判定のチェック
                    SubDomAccessData subDomainData = m_subDomAccessData[subDomainId];
                    // A null or empty GroupNo skips the group test and leaves only the ActiveId
                    // test; the null check also keeps ContainsKey from receiving a null key.
                    if (vpnTermInfo.GroupNo != null && vpnTermInfo.GroupNo != "" && subDomainData.GroupNoDic.ContainsKey(vpnTermInfo.GroupNo))
                    {
                        hitFlg = true;
                    }

                    // VPN端末IDの存在チェック
                    if (!hitFlg && subDomainData.ActiveIdDic.ContainsKey(vpnTermInfo.ActiveId) )
                    {
                        hitFlg = true;
                    }
                }
            }
            else
            {
                hitFlg = true;
            }

            return hitFlg;
        }

        /// <summary>
        /// サブドメインの使用アクセス権チェック
        /// Version 2.7.3.1 賃貸宅施設登録対応
        /// </summary>
        /// <param name="subDomainId">該当端末のサブドメインID</param>
        /// <param name="vpnTermInfoList">vpn端末リスト</param>
        /// <returns>選択済み端末リスト</returns>
        public static List<clsVpnTermInfo> selectAccessVpnTermInfo(string subDomainId, List<clsVpnTermInfo> vpnTermInfoList)
        {
            // When restriction is off or the list is null, the argument itself is returned, so the
            // caller gets the same list instance. Only the restricted path builds a new list,
            // which keeps the input order.
            if (m_UserAccessCfg && vpnTermInfoList != null)
            {
                // ユーザアクセス判定対象あり

                List<clsVpnTermInfo> getTermInfoList = new List<clsVpnTermInfo>();

                foreach (clsVpnTermInfo vpnTermInfo in vpnTermInfoList)
                {
                    if (userAccessCtrlChk(subDomainId, vpnTermInfo))
                    {
                        // Groupのアクセス権限、VPN端末IDのいずれかがある
                        getTermInfoList.Add(vpnTermInfo);
                    }
                }

                return getTermInfoList;
            }
            else
            {
                // ユーザアクセス判定なし
                return vpnTermInfoList;
            }

        }

        /// <summary>
        /// GridViewのTreeデータ取得
        /// </summary>
        /// <param name="domainName">ドメイン名</param>
        /// <param name="inSubDomainId">サブドメインID 未指定時:null</param>
        /// <returns>表示項目のリストとGroup情報</returns>
        public static List<GridDataItem> treeListGrid(string domainName, 
                                                      string inSubDomainId,
                                                      Dictionary<string, SubDomDataItem> subDomItemDic)
        {
            // Builds the same hierarchy as treeListView as GridDataItem rows and records where
            // each row lands. For each sub-domain, TopIndex and NumData go into the caller's
            // SubDomDataItem, group positions and levels into GroupGidexDic, and terminal
            // positions into VpnTermGindexDic and each VpnTermData.ItemIndex. Unlike treeListView,
            // terminals without a group are listed too.
            List<GridDataItem> gridRetList = new List<GridDataItem>();

            Dictionary<string, string> inSubDomainIdDic = new Dictionary<string, string>();

            // サブドメイン一覧
            List<clsGroupSubDomainInfo> subDomainInfoList = getSubDomainInfoList(domainName);
            foreach (clsGroupSubDomainInfo subDom in subDomainInfoList)
            {
                if (inSubDomainId == null)
                {
                    // すべてのサブドメインを登録
                    if (!inSubDomainIdDic.ContainsKey(subDom.SubDomainId))
                    {
                        inSubDomainIdDic[subDom.SubDomainId] = subDom.SubDomainName;
                    }
                }
                else if (subDom.SubDomainId == inSubDomainId)
                {
                    if (!inSubDomainIdDic.ContainsKey(subDom.SubDomainId))
                    {
                        // 対象のサブドメインだけを登録
                        inSubDomainIdDic[subDom.SubDomainId] = subDom.SubDomainName;
                    }
                }
            }

            // 一覧
            if (inSubDomainId == null)
            {
                // サブドメイン未指定 全件対象
                m_getGroupResponseAPI  = LibraryContext.Library.GetGroup(domainName, 
                                                                        GetGroupRequest.enumQueryType.AllSubDomain,
                                                                        null);
            }
            else
            {
                // サブドメイン単位検索
                clsSubDomainInfo subDomInfo = new clsSubDomainInfo();
                subDomInfo.SubDomainId = inSubDomainId;
                m_getGroupResponseAPI  = LibraryContext.Library.GetGroup(domainName, 
                                                                        GetGroupRequest.enumQueryType.TargetSubDomainId,
                                                                        subDomInfo);
            }

            if (m_getGroupResponseAPI.Response.ResponseCode == ResponseCommon.E0000000.ToString())
            {
                Dictionary<string,  List<clsGroupInfo>> subDomGroupInfoListDic = new Dictionary<string,  List<clsGroupInfo>>();
                foreach (clsGroupInfo grpInfo in  m_getGroupResponseAPI.GroupInfoList)
                {
                    string groupSubDomainId = grpInfo.SubDomainId;
                    // Add New
                    if (subDomGroupInfoListDic.ContainsKey(groupSubDomainId))
                    {
                        subDomGroupInfoListDic[groupSubDomainId].Add(grpInfo);
                    }
                    else
                    {
                        List<clsGroupInfo> wkListNewSubDom= new List<clsGroupInfo>();
                        wkListNewSubDom.Add(grpInfo);
                        subDomGroupInfoListDic[groupSubDomainId] = wkListNewSubDom;
                    }
                }

                // topIndex runs across all sub-domains and always equals the position of the next
                // row in gridRetList, so stored indexes can be used directly as grid row numbers.
                // numData counts only the current sub-domain's rows and is reset after each one.
                int topIndex = 0;
                int numData = 0;
                // Sub-domains are processed in inSubDomainIdDic's enumeration order, and only
                // those in the sub-domain list get rows, as in treeListView.
                foreach (KeyValuePair<string, string> item in inSubDomainIdDic)
                {
                    // Grid用情報追加
                    string subDomainId = item.Key;
                    // subDomItemDic needs an entry for every listed sub-domain, or this lookup
                    // throws KeyNotFoundException. GroupGidexDic must be non-null when the
                    // sub-domain has groups, and VpnTermGindexDic when it has terminals to list.
                    SubDomDataItem subDomItem = subDomItemDic[subDomainId];
                    Dictionary<string, List<VpnTermData>> subDomTermDataDic = subDomItem.VpnTermDic;
                    Dictionary<string, int> subDomTermGidexDic = subDomItem.VpnTermGindexDic;
                    // TopIndex is taken before the separator row, so for every sub-domain after
                    // the first, TopIndex points at the empty separator rather than the heading.
                    // For example, if the first sub-domain has 1 heading, 2 groups and 3
                    // terminals, the second one gets TopIndex 6, its separator is at 6 and its
                    // heading is at 7.
                    subDomItem.TopIndex = topIndex;
                    if (subDomGroupInfoListDic.ContainsKey(subDomainId))
                    {
                        List<clsGroupLevel> calssfyGroupList = getClassfyGroupList(subDomGroupInfoListDic[subDomainId]);
                        List<clsGroupLevel> newCalssfyGroupList = new List<clsGroupLevel>();

                        Dictionary<string, GroupIndexAndLevel> subDomGroupGidexDic = subDomItem.GroupGidexDic;

                        // 同レベル表示createのため一旦処理
                        foreach (clsGroupLevel groupLevel in calssfyGroupList)
                        {
                            if (groupLevel.LayerLevelNo == 0)
                            {
                                // 該当レベル追加
                                newCalssfyGroupList.Add(groupLevel);
                                if (groupLevel.ChildGroupList.Count > 0)
                                {
                                    // 子を全部作るべ
                                    foreach (clsGroupLevel child in groupLevel.ChildGroupList)
                                    {
                                        getNewCalssfyGroupList(child, newCalssfyGroupList);
                                    }
                                }
                            }
                        }

                        // サブドメイン表示 2番目以降
                        if (gridRetList.Count != 0)
                        {
                            // サブドメイン見出し
                            GridDataItem subDomainHead = new GridDataItem();
                            subDomainHead.Name = "";
                            subDomainHead.Kind = SUBDOMAIN_KIND;
                            subDomainHead.IdNoData = subDomainId;
                            subDomainHead.OnOff = OFF_CHECKBOX;
                            subDomainHead.SubDomainId = subDomainId;
                            subDomainHead.ToolTipName = subDomainHead.Name;
                            gridRetList.Add(subDomainHead);
                            ++topIndex;
                            ++numData;
                        }

                        // サブドメイン見出し
                        GridDataItem subHead = new GridDataItem();
                        // This makes one request per sub-domain heading. On failure the heading
                        // name is empty.
                        subHead.Name = getSubDomainName(subDomainId);
                        subHead.Kind = SUBDOMAIN_KIND;
                        subHead.IdNoData = subDomainId;
                        subHead.OnOff = OFF_CHECKBOX;
                        subHead.SubDomainId = subDomainId;
                        subHead.ToolTipName = subHead.Name;
                        gridRetList.Add(subHead);
                        ++topIndex;
                        ++numData;

                        // GROUP折りたたみ表示含み
                        // Tree用データ作成
                        foreach (clsGroupLevel groupLevel in newCalssfyGroupList)
                        {
                            // The indent is the same as in treeListView. The tooltip gets the bare
                            // group name, without indent or marker.
                            string space = new string(' ', (4 * groupLevel.LayerLevelNo) + 1);

                            //ツリー用の情報(行全体をFolder用アイコン表示)
                            GridDataItem gridTreeInfo = new GridDataItem();
                            gridTreeInfo.Name = space + "⌵" + groupLevel.GroupName;
                            gridTreeInfo.Kind = GROUP_KIND;
                            gridTreeInfo.IdNoData = groupLevel.GroupNo;
                            gridTreeInfo.OnOff = OFF_CHECKBOX;
                            gridTreeInfo.SubDomainId = subDomainId;
                            gridTreeInfo.ToolTipName = groupLevel.GroupName;

                            gridRetList.Add(gridTreeInfo);

                            // IndexとLevel登録
                            GroupIndexAndLevel index = new GroupIndexAndLevel();
                            index.Index = topIndex;
                            index.Level = groupLevel.LayerLevelNo;
                            // Group index entries are stored in a dictionary supplied by the
                            // caller and are never cleared here. A later assignment to the same
                            // GroupNo overwrites the earlier one.
                            subDomGroupGidexDic[groupLevel.GroupNo] = index;
                            ++topIndex;
                            ++numData;

                            // Terminal rows are added right after their group row, so a group's
                            // terminals come before its child groups in the grid.
                            if (subDomTermDataDic != null)
                            {
                                // VpnTermData取得
                                if (groupLevel.GroupNo != null && subDomTermDataDic.ContainsKey(groupLevel.GroupNo))
                                {
                                    foreach (VpnTermData vpnTermData in subDomTermDataDic[groupLevel.GroupNo])
                                    {
                                        gridTreeInfo = new GridDataItem();
                                        gridTreeInfo.Name = space + "    " + vpnTermData.TermName;
                                        gridTreeInfo.Kind = VPNTERM_KIND;
                                        gridTreeInfo.IdNoData = vpnTermData.ActiveId;
                                        gridTreeInfo.OnOff = OFF_CHECKBOX;
                                        gridTreeInfo.SubDomainId = subDomainId;
                                        gridTreeInfo.ToolTipName = vpnTermData.TermName;

                                        gridRetList.Add(gridTreeInfo);
                                        // The row index is written to both the VpnTermData object
                                        // and VpnTermGindexDic. An ActiveId that appears under two
                                        // groups keeps the later index in the dictionary.
                                        vpnTermData.ItemIndex = topIndex;
                                        subDomTermGidexDic[vpnTermData.ActiveId] = topIndex;
                                        ++topIndex;
                                        ++numData;
                                    }
                                }
                            }
                        } // gridRetList 作成
                    }
                    else
                    {
                        // サブドメイン表示 2番目以降
                        if (gridRetList.Count != 0)
                        {
                            // サブドメイン見出し
                            GridDataItem subDomainHead = new GridDataItem();
                            subDomainHead.Name = "";
                            subDomainHead.Kind = SUBDOMAIN_KIND;
                            subDomainHead.IdNoData = subDomainId;
                            subDomainHead.OnOff = OFF_CHECKBOX;
                            subDomainHead.SubDomainId = subDomainId;
                            subDomainHead.ToolTipName = subDomainHead.Name;
                            gridRetList.Add(subDomainHead);
                            ++topIndex;
                            ++numData;
                        }
                        // サブドメインのみ
                        // サブドメイン見出し
                        GridDataItem subHead = new GridDataItem();
                        // A sub-domain with no groups still gets its separator and heading, and
                        // its ungrouped terminals follow directly below.
                        subHead.Name = getSubDomainName(subDomainId);
                        subHead.Kind = SUBDOMAIN_KIND;
                        subHead.IdNoData = subDomainId;
                        subHead.OnOff = OFF_CHECKBOX;
                        subHead.SubDomainId = subDomainId;
                        subHead.ToolTipName = subHead.Name;
                        gridRetList.Add(subHead);
                        ++topIndex;
                        ++numData;
                    }

                    // Group配下端末

                    if (subDomTermDataDic != null)
                    {
                        // VPN端末情報取得
                        if (subDomTermDataDic.ContainsKey(""))
                        {

                            // Group配下の処理
                            foreach (VpnTermData termData in subDomTermDataDic[""])
                            {
                                // 端末情報をGrid表示項目に変換
                                GridDataItem gridTreeInfo = new GridDataItem();
                                // Terminals under the empty-string key have no group. They come
                                // last in the sub-domain and are indented by two spaces, with no
                                // group row above them.
                                gridTreeInfo.Name = "  " + termData.TermName;   // 半角空白2文字
                                gridTreeInfo.Kind = VPNTERM_KIND;
                                gridTreeInfo.IdNoData = termData.ActiveId;
                                gridTreeInfo.OnOff = OFF_CHECKBOX;
                                gridTreeInfo.SubDomainId = subDomainId;
                                gridTreeInfo.ToolTipName = termData.TermName;
                                gridRetList.Add(gridTreeInfo);
                                termData.ItemIndex = topIndex;
                                subDomTermGidexDic[termData.ActiveId] = topIndex;
                                ++topIndex;
                                ++numData;
                            }
                        }
                    }

                    // NumData counts every row added for this sub-domain, including the separator.
                    // For example, a second sub-domain with separator, heading, one group, two
                    // terminals in it and one ungrouped terminal gets NumData 6, and its rows run
                    // from TopIndex to TopIndex + 5.
                    subDomItem.NumData = numData;
                    numData = 0;
                } // サブドメイン
            }

            return gridRetList;

        }

        /// <summary>
        /// ユーザーマスタに登録されているVPN接続状態を表すアクセス制限設定状態を取得する
        /// </summary>
        /// <returns>アクセス制限設定状態（未設定 or 設定済み）</returns>
        public static clsUserStateInfo.enumAccessCfgState getuserAccessSettingState(string domainName, string userId, out bool hasError)
        {
            // Starts from Complete and checks every returned entry, so the last entry that matches
            // Regist or Error decides the result. With no matching entry, or on a failed call,
            // Complete is returned. hasError is true for any failed call, including warning codes,
            // and false otherwise.
            clsUserStateInfo.enumAccessCfgState retbl = clsUserStateInfo.enumAccessCfgState.Complete;

            List<clsUserInfo> userInfoList = new List<clsUserInfo>();

            clsUserInfo userInfo = new clsUserInfo();
            userInfo.UserId = userId;

            userInfoList.Add(userInfo);

            hasError = false;
            m_getUserStateResponseAPI = LibraryContext.Library.GetUserState(domainName, GetUserStateRequest.enumQueryType.AccessStateUserId, userInfoList);

            if (m_getUserStateResponseAPI.Response.ResponseCode == ResponseCommon.E0000000.ToString())
            {
                if (m_getUserStateResponseAPI.UserInfoList != null)
                {
                    foreach (clsUserStateInfo item in m_getUserStateResponseAPI.UserInfoList)
                    {
                        // The access-setting state is compared against VpnState using the enum's
                        // numeric value as a string. Values other than SETTED and NOSETTING leave
                        // the current result unchanged.
                        if (item.VpnState == ((int)clsUserStateInfo.enumAccessCfgState.Regist).ToString())
                        {
                            //アクセス制限設定状態 1:設定済み

                            retbl = clsUserStateInfo.enumAccessCfgState.Regist;
                        }
                        else if (item.VpnState == ((int)clsUserStateInfo.enumAccessCfgState.Error).ToString())
                        {
                            //アクセス制限設定状態 99:設定対象外
                            retbl = clsUserStateInfo.enumAccessCfgState.Error;
                        }
                    }
                }
                hasError = false;
            }
            else
            {
                hasError = true;

                if (m_getUserStateResponseAPI.Response != null && clsResponse.WARN_RESPONSE_CODE_LIST.Contains(m_getUserStateResponseAPI.Response.ResponseCode))
                {
                    // Ver2.2.1.6 警告メッセージ処理
                    HandleLog4Net.WriteWarn(string.Format("[WARNING]ClsGroupCommon GetUserState (Access setting state) Response code is Warning.({0})", m_getUserStateResponseAPI.Response.ResponseCode));
                }
                else
                {
                    string message = "";
                    message = ResponseMessageDA.GetMessage(m_getUserStateResponseAPI.ApiURL, m_getUserStateResponseAPI.Response.ResponseCode);

                    HandleLog4Net.WriteError(string.Format("[ERROR]ClsGroupCommon GetUserState message:{0}", message.Replace("\r\n", " ")));
                }
            }

            return retbl;
        }

        #endregion


        /// <summary>
        /// グループ情報に階層を持たせるclass
        /// </summary>
        public class clsGroupLevel : clsGroupInfo
        {
            /// <summary>
            /// 階層番号
            /// </summary>
            public int LayerLevelNo { get; set; }

            /// <summary>
            /// 下位グループの情報
            /// </summary>
            public List<clsGroupLevel> ChildGroupList { get; set; }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public clsGroupLevel()
            { }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="groupLevel">GroupLevel</param>
            public clsGroupLevel(clsGroupLevel groupLevel)
            {
                // Only LayerLevelNo and the ChildGroupList reference are taken, so both objects
                // share one child list. The inherited group fields are not set by this
                // constructor, and a null argument leaves ChildGroupList null.
                if (groupLevel != null)
                {
                    this.LayerLevelNo = groupLevel.LayerLevelNo;
                    this.ChildGroupList = groupLevel.ChildGroupList;
                }
            }
        }

        /// <summary>
        /// サブドメイン
        /// </summary>
        public class clsGroupSubDomainInfo
        {
            /// <summary>
            /// サブドメインID
            /// </summary>
            public string SubDomainId { get; set; }

            // サブドメイン名
            public string SubDomainName { get; set; }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public clsGroupSubDomainInfo() { }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="subDomainId">サブドメインID</param>
            /// <param name="subDomainName">サブドメイン名</param>
            public clsGroupSubDomainInfo(string subDomainId, string subDomainName)
            {
                // getSubDomainInfoList fills these from the sub-domain response, and treeListView
                // and treeListGrid read the ID and name to build headings.
                this.SubDomainId = subDomainId;
                this.SubDomainName = subDomainName;
            }
        }

        /// <summary>
        /// VPN端末
        /// </summary>
        public class clsGroupVpnTermInfo
        {
            /// <summary>
            /// VPN端末ID
            /// </summary>
            public string ActiveId { get; set; }

            /// <summary>
            /// VPN端末名称
            /// </summary>
            public string TermName { get; set; }

            /// <summary>
            /// グループ番号
            /// </summary>
            public string GroupNo { get; set; }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public clsGroupVpnTermInfo()
            {
              
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="activeId">VPN端末ID</param>
            /// <param name="termName">VPN端末名称</param>
            /// <param name="groupNo">グループ番号</param>
            public clsGroupVpnTermInfo(string activeId, string termName, string groupNo)
            {
                // getVtermInfoList builds these, and GroupNo is stored exactly as the response
                // gives it, null included.
                this.ActiveId = activeId;
                this.TermName = termName;
                this.GroupNo = groupNo;
            }

        }

        /// <summary>
        /// デバイスの状態を格納
        /// 一覧に対して項目追加で対応
        /// </summary>
        public class GroupItem
        {
            /// <summary>
            /// 項目に表示される情報名
            /// ドメイン名一覧用に 
            /// ToString()はproperty持つから却下
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// 自分の行き先Group
            /// </summary>
            public string TargetGroupNo { get; set; }

            /// <summary>
            /// 自分の親Group
            /// </summary>
            public string ParentGroupNo { get; set; }

            /// <summary>
            /// サブドメインID
            /// </summary>
            public string SubDomainId { get; set; }

            /// <summary>
            /// 度数
            /// </summary>
            public int ClassfyLevel { get; set; }

            /// <summary>
            /// VPN端末ID
            /// </summary>
            public string ActiveId { get; set; }

            /// <summary>
            /// 1=この項目は、Groupクラス
            /// </summary>
            public bool IsGroup { get; set; }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public GroupItem()
            {
                // IsGroup stays false unless a caller sets it; treeListView sets it only on group
                // rows.
                this.IsGroup = false;
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="name">名称</param>
            /// <param name="targetGroupNo">自分の行き先GroupNo</param>
            /// <param name="subDomainNoId">サブドメインID</param>
            /// <param name="classfyLevel">クラス度数</param>
            /// <param name="activeId">VPN端末ID</param>
            public GroupItem(string name, string targetGroupNo, 
                              string subDomainNoId, int classfyLevel, string activeId)
            {
                // ParentGroupNo is not a constructor argument. treeListView sets it afterwards on
                // group rows only, so heading, separator and terminal rows leave it null.
                this.Name = name;
                this.TargetGroupNo = targetGroupNo;
                this.SubDomainId = subDomainNoId;
                this.ClassfyLevel = classfyLevel;
                this.ActiveId = activeId;
                this.IsGroup = false;
            }
        }

        /// <summary>
        /// VPN端末データ格納
        /// </summary>
        public class VpnTermData
        {
            /// <summary>
            /// 端末名称
            /// </summary>
            public string TermName { get; set; }

            /// <summary>
            /// VPN端末ID
            /// </summary>
            public string ActiveId { get; set; }

            /// <summary>
            /// 親グループNo
            /// </summary>
            public string ParentGroupNo { get; set; }

            /// <summary>
            /// Grid Item Index
            /// 定義ファイル読込時に付加
            /// </summary>
            public int ItemIndex { get; set; }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public VpnTermData() { }


            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="activeId">VPN端末ID</param>
            /// <param name="parentGroupNo">親グループNo</param>
            /// <param name="termName">端末名称</param>
            /// <param name="itemIndex">Grid Item Index</param>
            public VpnTermData(string activeId, string parentGroupNo, string termName, int itemIndex)
            {
                // The itemIndex given here is replaced by treeListGrid with the row's actual grid
                // position when the terminal is listed.
                this.TermName = termName;
                this.ActiveId = activeId;
                this.ParentGroupNo = parentGroupNo;
                this.ItemIndex = itemIndex;
            }
        }

        /// <summary>
        /// Tree表示項目格納
        /// </summary>
        public class GridDataItem
        {
            /// <summary>
            /// 項目に表示される情報名
            /// ドメイン名一覧用に 
            /// ToString()はproperty持つから却下
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// マウスオーバー名称
            /// </summary>
            public string ToolTipName { get; set; }

            /// <summary>
            /// 種別　サブドメイン0  グループ1   VPN端末2
            /// </summary>
            public int Kind {get; set;}

            /// <summary>
            /// GroupNo or ActiveId
            /// </summary>
            public string IdNoData { get; set; }

            /// <summary>
            /// チェックボックスに
            /// trueで表示
            /// falseで非表示
            /// </summary>
            public bool OnOff { get; set; }

            /// <summary>
            /// サブドメインID
            /// </summary>
            public string SubDomainId { get; set; }

            /// <summary>
            /// 読み取り専用だったらtrue、編集可能ならfalse
            /// </summary>
            public bool ReadOnly { get; set; }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public GridDataItem()
            {
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="name">項目に表示される情報名</param>
            /// <param name="kind">種別</param>
            /// <param name="idNoData">GroupNo or ActiveId</param>
            /// <param name="onOff">ON or OFF</param>
            /// <param name="subDomainId">サブドメイン</param>
            public GridDataItem(string name, int kind, string idNoData, bool onOff, string subDomainId)
            {
                // This constructor copies name into ToolTipName. treeListGrid uses the
                // parameterless constructor instead and sets ToolTipName itself, to the name
                // without indent or marker.
                this.Name = name;
                this.Kind = kind;
                this.IdNoData = idNoData;
                this.OnOff = onOff;
                this.SubDomainId = subDomainId;
                this.ToolTipName = name;
            }
        }

        /// <summary>
        /// This holds a group row's position in gridRetList and its hierarchy level, as filled in
        /// by treeListGrid.
        /// </summary>
        public class GroupIndexAndLevel
        {
            /// <summary>
            /// Grid Item An Index of The Group Node
            /// </summary>
            public int Index { get; set; }

            /// <summary>
            /// Layer Level No
            /// </summary>
            public int Level { get; set; }
        }

        /// <summary>
        /// サブドメイン Grid Datagrid制御用
        /// </summary>
        public class SubDomDataItem
        {
            /// <summary>
            /// 先頭のindex
            /// </summary>
            public int TopIndex { get; set; }

            /// <summary>
            /// データ個数
            /// </summary>
            public int NumData { get; set; }

            /// <summary>
            /// VPN端末情報リスト
            /// key:VpnTermData.ParentGroupNo cannot be nulll
            /// </summary>
            public Dictionary<string, List<VpnTermData>> VpnTermDic { get; set; }

            /// <summary>
            /// Group情報リスト
            /// key:clsGroupInfo.GroupNo
            /// </summary>
            public Dictionary<string, GroupIndexAndLevel> GroupGidexDic { get; set; }

            /// <summary>
            /// VPN端末Index辞書
            /// Key:VpnTermData.ActiveId 
            /// </summary>
            public Dictionary<string, int> VpnTermGindexDic { get; set; }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public SubDomDataItem()
            {
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="topIndex">先頭index</param>
            /// <param name="numData">データ個数</param>
            /// <param name="vpnTermDic">VPN端末情報リスト</param>
            /// <param name="groupGridIndexDic">Group情報リスト</param>
            /// <param name="vpnTermGindexDic">VPN端末Index辞書</param>
            public SubDomDataItem(int topIndex, 
                                  int numData, 
                                  Dictionary<string, List<VpnTermData>> vpnTermDic, 
                                  Dictionary<string, GroupIndexAndLevel> groupGridIndexDic,
                                  Dictionary<string, int> vpnTermGindexDic)
            {
                // The dictionaries are kept as references. treeListGrid adds entries to
                // GroupGidexDic and VpnTermGindexDic and overwrites TopIndex and NumData, while it
                // only reads VpnTermDic.
                this.TopIndex = topIndex;
                this.NumData = numData;
                this.VpnTermDic = vpnTermDic;
                this.GroupGidexDic = groupGridIndexDic;
                this.VpnTermGindexDic = vpnTermGindexDic;
            }
        }

        /// <summary>
        /// サブドメイン単位のアクセス制限情報
        /// </summary>
        public class SubDomAccessData
        {
            /// <summary>
            /// アクセス制限のグループ（GroupNo）の集合
            /// </summary>
            public Dictionary<string, string> GroupNoDic { get; set; }
            /// <summary>
            /// アクセス制限のVPN端末ID（ActiveId）の集合
            /// </summary>
            public Dictionary<string, string> ActiveIdDic { get; set; }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public SubDomAccessData() { }


            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="groupNoDic">アクセス制限のグループ（GroupNo）の集合</param>
            /// <param name="activeIdDic">アクセス制限のVPN端末ID（ActiveId）の集合</param>
            public SubDomAccessData(Dictionary<string, string> groupNoDic, Dictionary<string, string> activeIdDic)
            {
                // The two dictionaries are stored as given, and setAccessCtrlInfo fills them after
                // construction through the properties.
                this.GroupNoDic = groupNoDic;
                this.ActiveIdDic = activeIdDic;
            }
        }
    }
}
