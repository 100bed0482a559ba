namespace VPNManagementTool.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ErrorResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ErrorResource() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VPNManagementTool.Properties.ErrorResource", typeof(ErrorResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースに対し、
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Log_ConnectVPNException {
            get {
                return ResourceManager.GetString("Log_ConnectVPNException", resourceCulture);
            }
        }
        
        internal static string Log_DisconnectVPNException {
            get {
                return ResourceManager.GetString("Log_DisconnectVPNException", resourceCulture);
            }
        }
        
        internal static string Log_Error_Application {
            get {
                return ResourceManager.GetString("Log_Error_Application", resourceCulture);
            }
        }
        
        internal static string Log_Error_MutexCheck {
            get {
                return ResourceManager.GetString("Log_Error_MutexCheck", resourceCulture);
            }
        }
        
        internal static string Log_GetDomainTreeInfoException {
            get {
                return ResourceManager.GetString("Log_GetDomainTreeInfoException", resourceCulture);
            }
        }
        
        internal static string Log_GetUserAgreement {
            get {
                return ResourceManager.GetString("Log_GetUserAgreement", resourceCulture);
            }
        }
        
        internal static string Log_GetVPNTermStateError {
            get {
                return ResourceManager.GetString("Log_GetVPNTermStateError", resourceCulture);
            }
        }
        
        internal static string Log_GetVPNTermStateException {
            get {
                return ResourceManager.GetString("Log_GetVPNTermStateException", resourceCulture);
            }
        }
        
        internal static string Log_InitLibException {
            get {
                return ResourceManager.GetString("Log_InitLibException", resourceCulture);
            }
        }
        
        internal static string Log_InitVPNClientException {
            get {
                return ResourceManager.GetString("Log_InitVPNClientException", resourceCulture);
            }
        }
        
        internal static string Log_UserLoginError {
            get {
                return ResourceManager.GetString("Log_UserLoginError", resourceCulture);
            }
        }
        
        internal static string Log_UserLoginException {
            get {
                return ResourceManager.GetString("Log_UserLoginException", resourceCulture);
            }
        }
        
        internal static string Log_UserLogoutError {
            get {
                return ResourceManager.GetString("Log_UserLogoutError", resourceCulture);
            }
        }
        
        internal static string Log_UserLogoutException {
            get {
                return ResourceManager.GetString("Log_UserLogoutException", resourceCulture);
            }
        }
        
        internal static string Message_ConnectVPNException {
            get {
                return ResourceManager.GetString("Message_ConnectVPNException", resourceCulture);
            }
        }
        
        internal static string Message_CSVOutput_WriteError {
            get {
                return ResourceManager.GetString("Message_CSVOutput_WriteError", resourceCulture);
            }
        }
        
        internal static string Message_DeleteUser_DeleteError {
            get {
                return ResourceManager.GetString("Message_DeleteUser_DeleteError", resourceCulture);
            }
        }
        
        internal static string Message_DisconnectVPNException {
            get {
                return ResourceManager.GetString("Message_DisconnectVPNException", resourceCulture);
            }
        }
        
        internal static string Message_Domain_Token_Min {
            get {
                return ResourceManager.GetString("Message_Domain_Token_Min", resourceCulture);
            }
        }
        
        internal static string Message_Empty_DomainName {
            get {
                return ResourceManager.GetString("Message_Empty_DomainName", resourceCulture);
            }
        }
        
        internal static string Message_Empty_HostName {
            get {
                return ResourceManager.GetString("Message_Empty_HostName", resourceCulture);
            }
        }
        
        internal static string Message_Empty_LocalNetworkAddress {
            get {
                return ResourceManager.GetString("Message_Empty_LocalNetworkAddress", resourceCulture);
            }
        }
        
        internal static string Message_Empty_LocalNetworkSubnetMask {
            get {
                return ResourceManager.GetString("Message_Empty_LocalNetworkSubnetMask", resourceCulture);
            }
        }
        
        internal static string Message_Empty_Password {
            get {
                return ResourceManager.GetString("Message_Empty_Password", resourceCulture);
            }
        }
        
        internal static string Message_Empty_PortNo {
            get {
                return ResourceManager.GetString("Message_Empty_PortNo", resourceCulture);
            }
        }
        
        internal static string Message_Empty_SubDomainName {
            get {
                return ResourceManager.GetString("Message_Empty_SubDomainName", resourceCulture);
            }
        }
        
        internal static string Message_Empty_UserID {
            get {
                return ResourceManager.GetString("Message_Empty_UserID", resourceCulture);
            }
        }
        
        internal static string Message_Empty_VPNTermIpAddress_Min {
            get {
                return ResourceManager.GetString("Message_Empty_VPNTermIpAddress_Min", resourceCulture);
            }
        }
        
        internal static string Message_Empty_VPNTermSubnetMask_Min {
            get {
                return ResourceManager.GetString("Message_Empty_VPNTermSubnetMask_Min", resourceCulture);
            }
        }
        
        internal static string Message_Error_Application {
            get {
                return ResourceManager.GetString("Message_Error_Application", resourceCulture);
            }
        }
        
        internal static string Message_Error_MutexCheck {
            get {
                return ResourceManager.GetString("Message_Error_MutexCheck", resourceCulture);
            }
        }
        
        internal static string Message_GetSubDomainInfoError {
            get {
                return ResourceManager.GetString("Message_GetSubDomainInfoError", resourceCulture);
            }
        }
        
        internal static string Message_GetVPNTermStateError {
            get {
                return ResourceManager.GetString("Message_GetVPNTermStateError", resourceCulture);
            }
        }
        
        internal static string Message_GetVPNTermStateException {
            get {
                return ResourceManager.GetString("Message_GetVPNTermStateException", resourceCulture);
            }
        }
        
        internal static string Message_Group_TreeLooped {
            get {
                return ResourceManager.GetString("Message_Group_TreeLooped", resourceCulture);
            }
        }
        
        internal static string Message_InitLibException {
            get {
                return ResourceManager.GetString("Message_InitLibException", resourceCulture);
            }
        }
        
        internal static string Message_LogInfo_GetError {
            get {
                return ResourceManager.GetString("Message_LogInfo_GetError", resourceCulture);
            }
        }
        
        internal static string Message_NewDomain_Cities_Min {
            get {
                return ResourceManager.GetString("Message_NewDomain_Cities_Min", resourceCulture);
            }
        }
        
        internal static string Message_NewDomain_Company_Min {
            get {
                return ResourceManager.GetString("Message_NewDomain_Company_Min", resourceCulture);
            }
        }
        
        internal static string Message_NewDomain_CompanyAndOrDepartment_Max {
            get {
                return ResourceManager.GetString("Message_NewDomain_CompanyAndOrDepartment_Max", resourceCulture);
            }
        }
        
        internal static string Message_NewDomain_Country_Min {
            get {
                return ResourceManager.GetString("Message_NewDomain_Country_Min", resourceCulture);
            }
        }
        
        internal static string Message_NewDomain_DomainName_Max {
            get {
                return ResourceManager.GetString("Message_NewDomain_DomainName_Max", resourceCulture);
            }
        }
        
        internal static string Message_NewDomain_DomainName_Min {
            get {
                return ResourceManager.GetString("Message_NewDomain_DomainName_Min", resourceCulture);
            }
        }
        
        internal static string Message_NewDomain_Emai_Max {
            get {
                return ResourceManager.GetString("Message_NewDomain_Emai_Max", resourceCulture);
            }
        }
        
        internal static string Message_NewDomain_Emai_Min {
            get {
                return ResourceManager.GetString("Message_NewDomain_Emai_Min", resourceCulture);
            }
        }
        
        internal static string Message_NewDomain_Emai_Mismatch {
            get {
                return ResourceManager.GetString("Message_NewDomain_Emai_Mismatch", resourceCulture);
            }
        }
        
        internal static string Message_NewDomain_Emai2_Max {
            get {
                return ResourceManager.GetString("Message_NewDomain_Emai2_Max", resourceCulture);
            }
        }
        
        internal static string Message_NewDomain_Emai2_Min {
            get {
                return ResourceManager.GetString("Message_NewDomain_Emai2_Min", resourceCulture);
            }
        }
        
        internal static string Message_NewDomain_FirstName_Max {
            get {
                return ResourceManager.GetString("Message_NewDomain_FirstName_Max", resourceCulture);
            }
        }
        
        internal static string Message_NewDomain_FirstName_Min {
            get {
                return ResourceManager.GetString("Message_NewDomain_FirstName_Min", resourceCulture);
            }
        }
        
        internal static string Message_NewDomain_LastName_Max {
            get {
                return ResourceManager.GetString("Message_NewDomain_LastName_Max", resourceCulture);
            }
        }
        
        internal static string Message_NewDomain_LastName_Min {
            get {
                return ResourceManager.GetString("Message_NewDomain_LastName_Min", resourceCulture);
            }
        }
        
        internal static string Message_NewDomain_Password_Max {
            get {
                return ResourceManager.GetString("Message_NewDomain_Password_Max", resourceCulture);
            }
        }
        
        internal static string Message_NewDomain_Password_Min {
            get {
                return ResourceManager.GetString("Message_NewDomain_Password_Min", resourceCulture);
            }
        }
        
        internal static string Message_NewDomain_Password_Mismatch {
            get {
                return ResourceManager.GetString("Message_NewDomain_Password_Mismatch", resourceCulture);
            }
        }
        
        internal static string Message_NewDomain_Password2_Max {
            get {
                return ResourceManager.GetString("Message_NewDomain_Password2_Max", resourceCulture);
            }
        }
        
        internal static string Message_NewDomain_Password2_Min {
            get {
                return ResourceManager.GetString("Message_NewDomain_Password2_Min", resourceCulture);
            }
        }
        
        internal static string Message_NewDomain_Prefectures_Min {
            get {
                return ResourceManager.GetString("Message_NewDomain_Prefectures_Min", resourceCulture);
            }
        }
        
        internal static string Message_NewDomain_RegistError {
            get {
                return ResourceManager.GetString("Message_NewDomain_RegistError", resourceCulture);
            }
        }
        
        internal static string Message_NewDomain_TelNo_Min {
            get {
                return ResourceManager.GetString("Message_NewDomain_TelNo_Min", resourceCulture);
            }
        }
        
        internal static string Message_NewDomain_UserID_Max {
            get {
                return ResourceManager.GetString("Message_NewDomain_UserID_Max", resourceCulture);
            }
        }
        
        internal static string Message_NewDomain_UserID_Min {
            get {
                return ResourceManager.GetString("Message_NewDomain_UserID_Min", resourceCulture);
            }
        }
        
        internal static string Message_NewDomain_UserID_NotUseChara {
            get {
                return ResourceManager.GetString("Message_NewDomain_UserID_NotUseChara", resourceCulture);
            }
        }
        
        internal static string Message_NewGroup_AllocItemSelectError {
            get {
                return ResourceManager.GetString("Message_NewGroup_AllocItemSelectError", resourceCulture);
            }
        }
        
        internal static string Message_NewGroup_AllocVpnItemSelectError {
            get {
                return ResourceManager.GetString("Message_NewGroup_AllocVpnItemSelectError", resourceCulture);
            }
        }
        
        internal static string Message_NewGroup_DeleteError {
            get {
                return ResourceManager.GetString("Message_NewGroup_DeleteError", resourceCulture);
            }
        }
        
        internal static string Message_NewGroup_DeleteTargetError {
            get {
                return ResourceManager.GetString("Message_NewGroup_DeleteTargetError", resourceCulture);
            }
        }
        
        internal static string Message_NewGroup_NameError {
            get {
                return ResourceManager.GetString("Message_NewGroup_NameError", resourceCulture);
            }
        }
        
        internal static string Message_NewGroup_RegistError {
            get {
                return ResourceManager.GetString("Message_NewGroup_RegistError", resourceCulture);
            }
        }
        
        internal static string Message_NewGroup_RegistItemSelectError {
            get {
                return ResourceManager.GetString("Message_NewGroup_RegistItemSelectError", resourceCulture);
            }
        }
        
        internal static string Message_NewGroup_RegistTargetError {
            get {
                return ResourceManager.GetString("Message_NewGroup_RegistTargetError", resourceCulture);
            }
        }
        
        internal static string Message_NewGroup_UpdateError {
            get {
                return ResourceManager.GetString("Message_NewGroup_UpdateError", resourceCulture);
            }
        }
        
        internal static string Message_NewGroup_UpdateItemSelectError {
            get {
                return ResourceManager.GetString("Message_NewGroup_UpdateItemSelectError", resourceCulture);
            }
        }
        
        internal static string Message_NewGroup_UpdateTargetError {
            get {
                return ResourceManager.GetString("Message_NewGroup_UpdateTargetError", resourceCulture);
            }
        }
        
        internal static string Message_NewSubDomain_DHCPAllocatedNumber_Min {
            get {
                return ResourceManager.GetString("Message_NewSubDomain_DHCPAllocatedNumber_Min", resourceCulture);
            }
        }
        
        internal static string Message_NewSubDomain_DHCPStartAddress_Min {
            get {
                return ResourceManager.GetString("Message_NewSubDomain_DHCPStartAddress_Min", resourceCulture);
            }
        }
        
        internal static string Message_NewSubDomain_Invalid_AllocateIPAddress {
            get {
                return ResourceManager.GetString("Message_NewSubDomain_Invalid_AllocateIPAddress", resourceCulture);
            }
        }
        
        internal static string Message_NewSubDomain_Invalid_TerminalCount {
            get {
                return ResourceManager.GetString("Message_NewSubDomain_Invalid_TerminalCount", resourceCulture);
            }
        }
        
        internal static string Message_NewSubDomain_IPAddress_Min {
            get {
                return ResourceManager.GetString("Message_NewSubDomain_IPAddress_Min", resourceCulture);
            }
        }
        
        internal static string Message_NewSubDomain_NoVPNTerminal {
            get {
                return ResourceManager.GetString("Message_NewSubDomain_NoVPNTerminal", resourceCulture);
            }
        }
        
        internal static string Message_NewSubDomain_RegistAllocTerminalError {
            get {
                return ResourceManager.GetString("Message_NewSubDomain_RegistAllocTerminalError", resourceCulture);
            }
        }
        
        internal static string Message_NewSubDomain_RegistError {
            get {
                return ResourceManager.GetString("Message_NewSubDomain_RegistError", resourceCulture);
            }
        }
        
        internal static string Message_NewSubDomain_SubDomainName_Max {
            get {
                return ResourceManager.GetString("Message_NewSubDomain_SubDomainName_Max", resourceCulture);
            }
        }
        
        internal static string Message_NewSubDomain_SubDomainName_Min {
            get {
                return ResourceManager.GetString("Message_NewSubDomain_SubDomainName_Min", resourceCulture);
            }
        }
        
        internal static string Message_NewSubDomain_SubnetMask_Min {
            get {
                return ResourceManager.GetString("Message_NewSubDomain_SubnetMask_Min", resourceCulture);
            }
        }
        
        internal static string Message_NewSubDomain_TerminalCount_Max {
            get {
                return ResourceManager.GetString("Message_NewSubDomain_TerminalCount_Max", resourceCulture);
            }
        }
        
        internal static string Message_NewSubDomain_TerminalCount_Min {
            get {
                return ResourceManager.GetString("Message_NewSubDomain_TerminalCount_Min", resourceCulture);
            }
        }
        
        internal static string Message_NewUser_CompanyAndOrDepartment_Max {
            get {
                return ResourceManager.GetString("Message_NewUser_CompanyAndOrDepartment_Max", resourceCulture);
            }
        }
        
        internal static string Message_NewUser_Email_Max {
            get {
                return ResourceManager.GetString("Message_NewUser_Email_Max", resourceCulture);
            }
        }
        
        internal static string Message_NewUser_FirstName_Max {
            get {
                return ResourceManager.GetString("Message_NewUser_FirstName_Max", resourceCulture);
            }
        }
        
        internal static string Message_NewUser_FirstName_Min {
            get {
                return ResourceManager.GetString("Message_NewUser_FirstName_Min", resourceCulture);
            }
        }
        
        internal static string Message_NewUser_LastName_Max {
            get {
                return ResourceManager.GetString("Message_NewUser_LastName_Max", resourceCulture);
            }
        }
        
        internal static string Message_NewUser_LastName_Min {
            get {
                return ResourceManager.GetString("Message_NewUser_LastName_Min", resourceCulture);
            }
        }
        
        internal static string Message_NewUser_Password_Max {
            get {
                return ResourceManager.GetString("Message_NewUser_Password_Max", resourceCulture);
            }
        }
        
        internal static string Message_NewUser_Password_Min {
            get {
                return ResourceManager.GetString("Message_NewUser_Password_Min", resourceCulture);
            }
        }
        
        internal static string Message_NewUser_RegistError {
            get {
                return ResourceManager.GetString("Message_NewUser_RegistError", resourceCulture);
            }
        }
        
        internal static string Message_NewUser_UserID_Max {
            get {
                return ResourceManager.GetString("Message_NewUser_UserID_Max", resourceCulture);
            }
        }
        
        internal static string Message_NewUser_UserID_Min {
            get {
                return ResourceManager.GetString("Message_NewUser_UserID_Min", resourceCulture);
            }
        }
        
        internal static string Message_NewUserAccessCfg_SettingError {
            get {
                return ResourceManager.GetString("Message_NewUserAccessCfg_SettingError", resourceCulture);
            }
        }
        
        internal static string Message_SaveLocalNetworkError {
            get {
                return ResourceManager.GetString("Message_SaveLocalNetworkError", resourceCulture);
            }
        }
        
        internal static string Message_SetDomain_SetError {
            get {
                return ResourceManager.GetString("Message_SetDomain_SetError", resourceCulture);
            }
        }
        
        internal static string Message_SetPassword_ConfirmError {
            get {
                return ResourceManager.GetString("Message_SetPassword_ConfirmError", resourceCulture);
            }
        }
        
        internal static string Message_SetPassword_SetError {
            get {
                return ResourceManager.GetString("Message_SetPassword_SetError", resourceCulture);
            }
        }
        
        internal static string Message_SetSubDomain_RegistError {
            get {
                return ResourceManager.GetString("Message_SetSubDomain_RegistError", resourceCulture);
            }
        }
        
        internal static string Message_SetUser_SetError {
            get {
                return ResourceManager.GetString("Message_SetUser_SetError", resourceCulture);
            }
        }
        
        internal static string Message_ShowResponse {
            get {
                return ResourceManager.GetString("Message_ShowResponse", resourceCulture);
            }
        }
        
        internal static string Message_SubDomain_DeleteError {
            get {
                return ResourceManager.GetString("Message_SubDomain_DeleteError", resourceCulture);
            }
        }
        
        internal static string Message_SubDomain_NoVPNTerminalName {
            get {
                return ResourceManager.GetString("Message_SubDomain_NoVPNTerminalName", resourceCulture);
            }
        }
        
        internal static string Message_SubDomain_TerminalCount_GetError {
            get {
                return ResourceManager.GetString("Message_SubDomain_TerminalCount_GetError", resourceCulture);
            }
        }
        
        internal static string Message_UpdateGroup_ChildTarget {
            get {
                return ResourceManager.GetString("Message_UpdateGroup_ChildTarget", resourceCulture);
            }
        }
        
        internal static string Message_User_Email_Mismatch {
            get {
                return ResourceManager.GetString("Message_User_Email_Mismatch", resourceCulture);
            }
        }
        
        internal static string Message_UserIDError_NotUseChara {
            get {
                return ResourceManager.GetString("Message_UserIDError_NotUseChara", resourceCulture);
            }
        }
        
        internal static string Message_UserIDError_Overlap {
            get {
                return ResourceManager.GetString("Message_UserIDError_Overlap", resourceCulture);
            }
        }
        
        internal static string Message_UserIDError_UsedNodeID {
            get {
                return ResourceManager.GetString("Message_UserIDError_UsedNodeID", resourceCulture);
            }
        }
        
        internal static string Message_UserLoginError {
            get {
                return ResourceManager.GetString("Message_UserLoginError", resourceCulture);
            }
        }
        
        internal static string Message_UserLoginException {
            get {
                return ResourceManager.GetString("Message_UserLoginException", resourceCulture);
            }
        }
        
        internal static string Message_UserLoginoutError {
            get {
                return ResourceManager.GetString("Message_UserLoginoutError", resourceCulture);
            }
        }
        
        internal static string Message_UserLoginoutException {
            get {
                return ResourceManager.GetString("Message_UserLoginoutException", resourceCulture);
            }
        }
        
        internal static string Message_UserOperate_AuthorityNone {
            get {
                return ResourceManager.GetString("Message_UserOperate_AuthorityNone", resourceCulture);
            }
        }
        
        internal static string Message_UserOperate_TargetNone {
            get {
                return ResourceManager.GetString("Message_UserOperate_TargetNone", resourceCulture);
            }
        }
        
        internal static string Message_Value_DomainName {
            get {
                return ResourceManager.GetString("Message_Value_DomainName", resourceCulture);
            }
        }
        
        internal static string Message_Value_HostName {
            get {
                return ResourceManager.GetString("Message_Value_HostName", resourceCulture);
            }
        }
        
        internal static string Message_Value_IPAddress {
            get {
                return ResourceManager.GetString("Message_Value_IPAddress", resourceCulture);
            }
        }
        
        internal static string Message_Value_Password {
            get {
                return ResourceManager.GetString("Message_Value_Password", resourceCulture);
            }
        }
        
        internal static string Message_Value_PortNo {
            get {
                return ResourceManager.GetString("Message_Value_PortNo", resourceCulture);
            }
        }
        
        internal static string Message_Value_SubnetMask {
            get {
                return ResourceManager.GetString("Message_Value_SubnetMask", resourceCulture);
            }
        }
        
        internal static string Message_Value_UserID {
            get {
                return ResourceManager.GetString("Message_Value_UserID", resourceCulture);
            }
        }
        
        internal static string Message_VPNTerminal_DeleteError {
            get {
                return ResourceManager.GetString("Message_VPNTerminal_DeleteError", resourceCulture);
            }
        }
        
        internal static string Message_VPNTerminal_RegistError {
            get {
                return ResourceManager.GetString("Message_VPNTerminal_RegistError", resourceCulture);
            }
        }
        
        internal static string Message_VPNTerminal_SetError {
            get {
                return ResourceManager.GetString("Message_VPNTerminal_SetError", resourceCulture);
            }
        }
        
        internal static string Status_CheckConnectVPNError {
            get {
                return ResourceManager.GetString("Status_CheckConnectVPNError", resourceCulture);
            }
        }
        
        internal static string Status_CheckConnectVPNException {
            get {
                return ResourceManager.GetString("Status_CheckConnectVPNException", resourceCulture);
            }
        }
        
        internal static string Status_GetDomainTreeInfoException {
            get {
                return ResourceManager.GetString("Status_GetDomainTreeInfoException", resourceCulture);
            }
        }
        
        internal static string Status_GetUserAgreementException {
            get {
                return ResourceManager.GetString("Status_GetUserAgreementException", resourceCulture);
            }
        }
        
        internal static string Status_InitVPNClientException {
            get {
                return ResourceManager.GetString("Status_InitVPNClientException", resourceCulture);
            }
        }
        
        internal static string Status_VPNTermStateUpdateException {
            get {
                return ResourceManager.GetString("Status_VPNTermStateUpdateException", resourceCulture);
            }
        }
    }
}
