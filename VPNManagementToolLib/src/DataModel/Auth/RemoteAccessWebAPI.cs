/*
 * XML message classes for a remote-access management API, one request and one response class per
 * operation. Every class uses the root element RemoteAccess and carries a version attribute set to
 * 1.0. Request classes create their nested session, domain and detail objects in the constructor,
 * so callers can fill in fields straight away. Response classes hold a clsResponse block and the
 * operation's payload, and expose ApiURL, an endpoint label that is looked up from URL_API_ENTRY
 * and is never serialized. Because every class shares one root name, the caller must pick the
 * matching type when it serializes or deserializes.
 */
using System.Collections.Generic;
using System.Xml.Serialization;


namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>
    /// The shared root name means the root element cannot tell one message from another, so the
    /// type passed to XmlSerializer decides how the XML is read.
    /// </summary>
    [XmlRootAttribute("RemoteAccess")]
    public class RegistGroupRequest
    {
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor, and it also builds the three
        /// nested objects so the session, domain and group blocks are never null on a new request.
        /// </summary>
        public RegistGroupRequest()
            : base()
        {
            // Without these defaults, code that sets something like SessionInfo members on a fresh
            // request would throw a NullReferenceException, and the serializer would leave the
            // element out.
            this.SessionInfo = new clsSessionInfo();
            this.DomainInfo = new clsDomainInfo();
            this.GroupInfo = new clsGroupInfo();
        }
        public clsSessionInfo SessionInfo { get; set; }
        public clsDomainInfo DomainInfo { get; set; }
        public clsGroupInfo GroupInfo { get; set; }

        /// <summary>
        /// This public field is written as an attribute on the root, as in &lt;RemoteAccess
        /// version="1.0"&gt;; when XML is read back, the incoming attribute value replaces the
        /// default.
        /// </summary>
        [XmlAttribute()]
        public string version = "1.0";
    }

    /// <summary>
    /// This sub-domain registration request has the same shape as the group request, plus the
    /// RegistType field.
    /// </summary>
    [XmlRootAttribute("RemoteAccess")]
    public class RegistSubDomainRequest
    {
        public RegistSubDomainRequest()
            : base()
        {
            this.SessionInfo = new clsSessionInfo();
            this.DomainInfo = new clsDomainInfo();
            this.SubDomainInfo = new clsSubDomainInfo();
        }
        public clsSessionInfo SessionInfo { get; set; }
        public clsDomainInfo DomainInfo { get; set; }
        /// <summary>
        /// RegistType is an int, so it is always written as an element, and it is 0 when the caller
        /// never sets it.
        /// </summary>
        public int RegistType { get; set; }
        public clsSubDomainInfo SubDomainInfo { get; set; }

        [XmlAttribute()]
        public string version = "1.0";
    }

    /// <summary>
    /// This response class has no constructor, so Response and GroupInfo stay null until
    /// deserialization fills them, and callers should check them before use.
    /// </summary>
    [XmlRootAttribute("RemoteAccess")]
    public class RegistGroupResponse
    {
        public clsResponse Response { get; set; }

        /// <summary>
        /// XmlIgnore keeps the endpoint label out of the XML; the property exists only so code that
        /// holds a response can find which endpoint produced it.
        /// </summary>
        [XmlIgnore()]
        public string ApiURL
        {
            // The label is looked up again on every read through LabeledEnumAttribute.GetLabel,
            // using the group_regist entry of URL_API_ENTRY.
            get { return VPNManagementToolLib.DataAccess.Auth.DataAccessBase.LabeledEnumAttribute.GetLabel(VPNManagementToolLib.DataAccess.Auth.DataAccessBase.URL_API_ENTRY.group_regist); }
        }

        /// <summary>
        /// The group block returned by the server, read from a GroupInfo element next to Response.
        /// </summary>
        public clsGroupInfo GroupInfo { get; set; }

        [XmlAttribute()]
        public string version = "1.0";
    }

    /// <summary>
    /// The sub-domain registration response pairs with RegistSubDomainRequest, and its ApiURL
    /// resolves the subdomain_regist entry.
    /// </summary>
    [XmlRootAttribute("RemoteAccess")]
    public class RegistSubDomanResponse
    {
        public clsResponse Response { get; set; }

        [XmlIgnore()]
        public string ApiURL
        {
            get { return VPNManagementToolLib.DataAccess.Auth.DataAccessBase.LabeledEnumAttribute.GetLabel(VPNManagementToolLib.DataAccess.Auth.DataAccessBase.URL_API_ENTRY.subdomain_regist); }
        }

        /// <summary>
        /// The class does not create this block, so it stays null if the reply has no SubDomainInfo
        /// element.
        /// </summary>
        public clsSubDomainInfo SubDomainInfo { get; set; }

        [XmlAttribute()]
        public string version = "1.0";
    }

    /* ユーザ登録要求 */
    [XmlRootAttribute("RemoteAccess")]
    public class RegistUserRequest
    {
        /// <summary>
        /// This constructor creates session, domain and user blocks; the user payload is a single
        /// clsUserInfo, not a list.
        /// </summary>
        public RegistUserRequest()
            : base()
        {
            this.SessionInfo = new clsSessionInfo();
            this.DomainInfo = new clsDomainInfo();
            this.UserInfo = new clsUserInfo();
        }
        public clsSessionInfo SessionInfo { get; set; }
        public clsDomainInfo DomainInfo { get; set; }
        public clsUserInfo UserInfo { get; set; }

        [XmlAttribute()]
        public string version = "1.0";
    }
    /* ユーザ登録応答 */
    [XmlRootAttribute("RemoteAccess")]
    public class RegistUserResponse
    {
        /// <summary>
        /// The user registration response carries only the result block and has no payload element.
        /// </summary>
        public clsResponse Response { get; set; }

        [XmlIgnore()]
        public string ApiURL
        {
            get { return VPNManagementToolLib.DataAccess.Auth.DataAccessBase.LabeledEnumAttribute.GetLabel(VPNManagementToolLib.DataAccess.Auth.DataAccessBase.URL_API_ENTRY.user_regist); }
        }

        [XmlAttribute()]
        public string version = "1.0";
    }

    /* VPN端末情報登録要求 */
    [XmlRootAttribute("RemoteAccess")]
    public class RegistVpntermRequest
    {
        /// <summary>
        /// This constructor starts with an empty terminal list, which serializes as an empty
        /// VpnTermInfoList wrapper element until entries are added.
        /// </summary>
        public RegistVpntermRequest()
            : base()
        {
            this.SessionInfo = new clsSessionInfo();
            this.DomainInfo = new clsDomainInfo();
            this.VpnTermInfoList = new List<clsVpnTermInfo>();
            this.SubDomainInfo = new clsSubDomainInfo();
        }
        public clsSessionInfo SessionInfo { get; set; }
        public clsDomainInfo DomainInfo { get; set; }
        /// <summary>
        /// Like the sub-domain request, this is an int that is always emitted and defaults to 0.
        /// </summary>
        public int RegistType { get; set; }
        /// <summary>
        /// The count is a string, so it is sent exactly as the caller sets it, and nothing here
        /// checks it against the number of entries in VpnTermInfoList.
        /// </summary>
        public string RegistCount { get; set; }
        /// <summary>
        /// The wrapper element takes the property name VpnTermInfoList, and XmlArrayItem names each
        /// child VpnTermInfo; with two entries, the XML becomes
        /// &lt;VpnTermInfoList&gt;&lt;VpnTermInfo/&gt;&lt;VpnTermInfo/&gt;&lt;/VpnTermInfoList&gt;.
        /// </summary>
        [XmlArrayItem("VpnTermInfo")]
        public List<clsVpnTermInfo> VpnTermInfoList { get; set; }
        public clsSubDomainInfo SubDomainInfo { get; set; }

        [XmlAttribute()]
        public string version = "1.0";
    }

    /* VPN端末情報登録応答 */
    [XmlRootAttribute("RemoteAccess")]
    public class RegistVpntermResponse
    {
        /// <summary>
        /// In the terminal registration response, the list below is not created here, so it stays
        /// null when the reply has no VpnTermInfoList element.
        /// </summary>
        public clsResponse Response { get; set; }

        [XmlIgnore()]
        public string ApiURL
        {
            get { return VPNManagementToolLib.DataAccess.Auth.DataAccessBase.LabeledEnumAttribute.GetLabel(VPNManagementToolLib.DataAccess.Auth.DataAccessBase.URL_API_ENTRY.vpnterm_regist); }
        }

        /// <summary>
        /// This uses the same item name as the request, so one element layout round-trips between
        /// the two classes.
        /// </summary>
        [XmlArrayItem("VpnTermInfo")]
        public List<clsVpnTermInfo> VpnTermInfoList { get; set; }

        [XmlAttribute()]
        public string version = "1.0";
    }

    /* ドメイン設定情報更新要求 */
    [XmlRootAttribute("RemoteAccess")]
    public class SetDomainConfigRequest
    {
        /// <summary>
        /// The domain config update request sends a list of clsDomainConfigInfo entries, which
        /// starts empty.
        /// </summary>
        public SetDomainConfigRequest()
            : base()
        {
            this.SessionInfo = new clsSessionInfo();
            this.DomainInfo = new clsDomainInfo();
            this.DomainConfigInfoList = new List<clsDomainConfigInfo>();
        }
        public clsSessionInfo SessionInfo { get; set; }
        public clsDomainInfo DomainInfo { get; set; }
        /// <summary>
        /// Each entry is written as a DomainConfigInfo child inside a DomainConfigInfoList wrapper.
        /// </summary>
        [XmlArrayItem("DomainConfigInfo")]
        public List<clsDomainConfigInfo> DomainConfigInfoList { get; set; }
        [XmlAttribute()]
        public string version = "1.0";
    }

    /* ドメイン設定情報更新応答 */
    [XmlRootAttribute("RemoteAccess")]
    public class SetDomainConfigResponse
    {
        /// <summary>
        /// The domain config update response carries only the result block, and its ApiURL resolves
        /// domain_config_regist.
        /// </summary>
        public clsResponse Response { get; set; }
        [XmlIgnore()]
		public string ApiURL
		{
			get { return VPNManagementToolLib.DataAccess.Auth.DataAccessBase.LabeledEnumAttribute.GetLabel(VPNManagementToolLib.DataAccess.Auth.DataAccessBase.URL_API_ENTRY.domain_config_regist); }
		}
        [XmlAttribute()]
        public string version = "1.0";
    }

    /* ドメイン情報更新要求 */
    [XmlRootAttribute("RemoteAccess")]
    public class SetDomainRequest
    {
        /// <summary>
        /// The domain update request carries only session and domain blocks, both created here.
        /// </summary>
        public SetDomainRequest()
            : base()
        {
            this.SessionInfo = new clsSessionInfo();
            this.DomainInfo = new clsDomainInfo();
        }
        public clsSessionInfo SessionInfo { get; set; }
        public clsDomainInfo DomainInfo { get; set; }
        [XmlAttribute()]
        public string version = "1.0";
    }

    /* ドメイン情報更新応答 */
    [XmlRootAttribute("RemoteAccess")]
    public class SetDomainResponse
    {
        /// <summary>
        /// The domain update response resolves ApiURL from the domain_set entry.
        /// </summary>
        public clsResponse Response { get; set; }
        [XmlIgnore()]
        public string ApiURL
        {
            get { return VPNManagementToolLib.DataAccess.Auth.DataAccessBase.LabeledEnumAttribute.GetLabel(VPNManagementToolLib.DataAccess.Auth.DataAccessBase.URL_API_ENTRY.domain_set); }
        }
        [XmlAttribute()]
        public string version = "1.0";
    }

    /* グループ一括設定要求 */
    [XmlRootAttribute("RemoteAccess")]
    public class AllocGroupRequest
    {
        /// <summary>
        /// The bulk group assignment request targets one sub-domain and carries a list of groups,
        /// which starts empty.
        /// </summary>
        public AllocGroupRequest()
            : base()
        {
            this.SessionInfo = new clsSessionInfo();
            this.DomainInfo = new clsDomainInfo();
            this.SubDomainInfo = new clsSubDomainInfo();
            this.GroupInfoList = new List<clsGroupInfo>();
        }
        public clsSessionInfo SessionInfo { get; set; }
        public clsDomainInfo DomainInfo { get; set; }
        public clsSubDomainInfo SubDomainInfo { get; set; }
        /// <summary>
        /// Each group is written as a GroupInfo child inside a GroupInfoList wrapper.
        /// </summary>
        [XmlArrayItem("GroupInfo")]
        public List<clsGroupInfo> GroupInfoList { get; set; }
        [XmlAttribute()]
        public string version = "1.0";
    }

    /* グループ一括設定応答 */
    [XmlRootAttribute("RemoteAccess")]
    public class AllocGroupResponse
    {
        public clsResponse Response { get; set; }
        [XmlIgnore()]
        public string ApiURL
        {
            get { return VPNManagementToolLib.DataAccess.Auth.DataAccessBase.LabeledEnumAttribute.GetLabel(VPNManagementToolLib.DataAccess.Auth.DataAccessBase.URL_API_ENTRY.group_alloc); }
        }
        [XmlAttribute()]
        public string version = "1.0";
    }

    /* パスワード設定要求 */
    [XmlRootAttribute("RemoteAccess")]
    public class SetPasswordRequest
    {
        /// <summary>
        /// The password request uses the same session, domain and user layout as SetUserRequest and
        /// RegistUserRequest; only the endpoint on the response side differs.
        /// </summary>
        public SetPasswordRequest()
            : base()
        {
            this.SessionInfo = new clsSessionInfo();
            this.DomainInfo = new clsDomainInfo();
            this.UserInfo = new clsUserInfo();
        }
        public clsSessionInfo SessionInfo { get; set; }
        public clsDomainInfo DomainInfo { get; set; }
        public clsUserInfo UserInfo { get; set; }
        [XmlAttribute()]
        public string version = "1.0";
    }

    /* パスワード設定応答 */
    [XmlRootAttribute("RemoteAccess")]
    public class SetPasswordResponse
    {
        public clsResponse Response { get; set; }
        [XmlIgnore()]
        public string ApiURL
        {
            get { return VPNManagementToolLib.DataAccess.Auth.DataAccessBase.LabeledEnumAttribute.GetLabel(VPNManagementToolLib.DataAccess.Auth.DataAccessBase.URL_API_ENTRY.user_set_passwd); }
        }
        [XmlAttribute()]
        public string version = "1.0";
    }

    /* グループ情報設定要求 */
    [XmlRootAttribute("RemoteAccess")]
    public class SetGroupRequest
    {
        /// <summary>
        /// The group update request pairs with SetGroupResponse further down, whose ApiURL resolves
        /// group_set.
        /// </summary>
        public SetGroupRequest()
            : base()
        {
            this.SessionInfo = new clsSessionInfo();
            this.DomainInfo = new clsDomainInfo();
            this.GroupInfo = new clsGroupInfo();
        }
        public clsSessionInfo SessionInfo { get; set; }
        public clsDomainInfo DomainInfo { get; set; }
        public clsGroupInfo GroupInfo { get; set; }
        [XmlAttribute()]
        public string version = "1.0";
    }

    /* アクセス設定情報更新要求 */
    [XmlRootAttribute("RemoteAccess")]
    public class SetAccessCfgRequest
    {
        /// <summary>
        /// The access config update request sets a user's terminal access value and a list of
        /// sub-domain access entries.
        /// </summary>
        public SetAccessCfgRequest()
            : base()
        {
            this.SessionInfo = new clsSessionInfo();
            this.DomainInfo = new clsDomainInfo();
            this.UserInfo = new clsUserInfo();
            this.SubDomainInfoList = new List<clsAccessSubDomainInfo>();
        }
        public clsSessionInfo SessionInfo { get; set; }
        public clsDomainInfo DomainInfo { get; set; }
        public clsUserInfo UserInfo { get; set; }
        /// <summary>
        /// The access value is a plain string and is sent exactly as given; it is null, and so left
        /// out, unless set.
        /// </summary>
        public string VpnTermAccessCfg { get; set; }
        /// <summary>
        /// Entries are clsAccessSubDomainInfo objects, but each is written under the element name
        /// SubDomainInfo, the same name that clsSubDomainInfo uses in other messages.
        /// </summary>
        [XmlArrayItem("SubDomainInfo")]
        public List<clsAccessSubDomainInfo> SubDomainInfoList { get; set; }
        [XmlAttribute()]
        public string version = "1.0";
    }

    /* サブドメイン情報設定要求 */
    [XmlRootAttribute("RemoteAccess")]
    public class SetSubDomainRequest
    {
        /// <summary>
        /// The sub-domain update request pairs with SetSubDomainResponse, whose ApiURL resolves
        /// subdomain_set.
        /// </summary>
        public SetSubDomainRequest()
            : base()
        {
            this.SessionInfo = new clsSessionInfo();
            this.DomainInfo = new clsDomainInfo();
            this.SubDomainInfo = new clsSubDomainInfo();
        }
        public clsSessionInfo SessionInfo { get; set; }
        public clsDomainInfo DomainInfo { get; set; }
        public clsSubDomainInfo SubDomainInfo { get; set; }
        [XmlAttribute()]
        public string version = "1.0";
    }

    /* グループ情報設定応答 */
    [XmlRootAttribute("RemoteAccess")]
    public class SetGroupResponse
    {
        /// <summary>
        /// The group update response carries only the result block.
        /// </summary>
        public clsResponse Response { get; set; }
        [XmlIgnore()]
        public string ApiURL
        {
            get { return VPNManagementToolLib.DataAccess.Auth.DataAccessBase.LabeledEnumAttribute.GetLabel(VPNManagementToolLib.DataAccess.Auth.DataAccessBase.URL_API_ENTRY.group_set); }
        }
        [XmlAttribute()]
        public string version = "1.0";
    }

    /* アクセス設定情報更新応答 */
    [XmlRootAttribute("RemoteAccess")]
    public class SetAccessCfgResponse
    {
        public clsResponse Response { get; set; }
        [XmlIgnore()]
        public string ApiURL
        {
            get { return VPNManagementToolLib.DataAccess.Auth.DataAccessBase.LabeledEnumAttribute.GetLabel(VPNManagementToolLib.DataAccess.Auth.DataAccessBase.URL_API_ENTRY.user_set_access_cfg); }
        }
        [XmlAttribute()]
        public string version = "1.0";
    }

    /* サブドメイン情報設定応答 */
    [XmlRootAttribute("RemoteAccess")]
    public class SetSubDomainResponse
    {
        public clsResponse Response { get; set; }
        [XmlIgnore()]
        public string ApiURL
        {
            get { return VPNManagementToolLib.DataAccess.Auth.DataAccessBase.LabeledEnumAttribute.GetLabel(VPNManagementToolLib.DataAccess.Auth.DataAccessBase.URL_API_ENTRY.subdomain_set); }
        }
        [XmlAttribute()]
        public string version = "1.0";
    }

    /* ユーザ情報更新要求 */
    [XmlRootAttribute("RemoteAccess")]
    public class SetUserRequest
    {
        /// <summary>
        /// The user update request pairs with SetUserResponse, whose ApiURL resolves user_set.
        /// </summary>
        public SetUserRequest()
            : base()
        {
            this.SessionInfo = new clsSessionInfo();
            this.DomainInfo = new clsDomainInfo();
            this.UserInfo = new clsUserInfo();
        }
        public clsSessionInfo SessionInfo { get; set; }
        public clsDomainInfo DomainInfo { get; set; }
        public clsUserInfo UserInfo { get; set; }
        [XmlAttribute()]
        public string version = "1.0";
    }

    /* ユーザ情報更新応答 */
    [XmlRootAttribute("RemoteAccess")]
    public class SetUserResponse
    {
        public clsResponse Response { get; set; }
        [XmlIgnore()]
        public string ApiURL
        {
            get { return VPNManagementToolLib.DataAccess.Auth.DataAccessBase.LabeledEnumAttribute.GetLabel(VPNManagementToolLib.DataAccess.Auth.DataAccessBase.URL_API_ENTRY.user_set); }
        }
        [XmlAttribute()]
        public string version = "1.0";
    }

    /* VPN端末情報設定要求 */
    [XmlRootAttribute("RemoteAccess")]
    public class SetVPNtermRequest
    {
        /// <summary>
        /// The terminal update request sends a terminal list without the RegistType or sub-domain
        /// block that the registration request has.
        /// </summary>
        public SetVPNtermRequest()
            : base()
        {
            this.SessionInfo = new clsSessionInfo();
            this.DomainInfo = new clsDomainInfo();
            this.VpnTermInfoList = new List<clsVpnTermInfo>();
        }
        public clsSessionInfo SessionInfo { get; set; }
        public clsDomainInfo DomainInfo { get; set; }
        [XmlArrayItem("VpnTermInfo")]
        public List<clsVpnTermInfo> VpnTermInfoList { get; set; }
        [XmlAttribute()]
        public string version = "1.0";
    }

    /* VPN端末情報設定応答 */
    [XmlRootAttribute("RemoteAccess")]
    public class SetVPNtermResponse
    {
        public clsResponse Response { get; set; }
        [XmlIgnore()]
        public string ApiURL
        {
            get { return VPNManagementToolLib.DataAccess.Auth.DataAccessBase.LabeledEnumAttribute.GetLabel(VPNManagementToolLib.DataAccess.Auth.DataAccessBase.URL_API_ENTRY.vpnterm_set); }
        }
        [XmlAttribute()]
        public string version = "1.0";
    }

    /* ドメイン情報取得要求 */
    [XmlRootAttribute("RemoteAccess")]
    public class GetDomainRequest
    {
        /// <summary>
        /// The domain fetch request sends session and domain blocks, and the matching response
        /// returns a list of domains.
        /// </summary>
        public GetDomainRequest()
            : base()
        {
            this.SessionInfo = new clsSessionInfo();
            this.DomainInfo = new clsDomainInfo();
        }
        public clsSessionInfo SessionInfo { get; set; }
        public clsDomainInfo DomainInfo { get; set; }
        [XmlAttribute()]
        public string version = "1.0";
    }

    /* ドメイン情報取得応答 */
    [XmlRootAttribute("RemoteAccess")]
    public class GetDomainResponse
    {
        public clsResponse Response { get; set; }
        [XmlIgnore()]
        public string ApiURL
        {
            get { return VPNManagementToolLib.DataAccess.Auth.DataAccessBase.LabeledEnumAttribute.GetLabel(VPNManagementToolLib.DataAccess.Auth.DataAccessBase.URL_API_ENTRY.domain_get); }
        }
        /// <summary>
        /// The domain list is not created here, so it stays null if the reply has no DomainInfoList
        /// wrapper; each entry is a DomainInfo child.
        /// </summary>
        [XmlArrayItem("DomainInfo")]
        public List<clsDomainInfo> DomainInfoList { get; set; }
        [XmlAttribute()]
        public string version = "1.0";
    }
    /* サブドメイン情報取得要求 */
    [XmlRootAttribute("RemoteAccess")]
    public class GetSubDomainRequest
    {
        /// <summary>
        /// These names describe selection modes, but QueryType below is a string, so the serializer
        /// never applies this enum and the caller must turn it into the expected text.
        /// </summary>
        public enum enumQueryType
        {
            AllSubDomain = 0,
            TargetSubDomainId = 1
        };

        /// <summary>
        /// Like enumQueryType, this enum is not bound to ResponseContentsType, which is a string.
        /// </summary>
        public enum enumResponseContentsType
        {
            AllContents = 0,
            UserContents = 1,
        };

        public GetSubDomainRequest()
            : base()
        {
            this.SessionInfo = new clsSessionInfo();
            this.DomainInfo = new clsDomainInfo();
            this.SubDomainInfoList = new List<clsSubDomainInfo>();
        }
        public clsSessionInfo SessionInfo { get; set; }
        public clsDomainInfo DomainInfo { get; set; }
        /// <summary>
        /// A null QueryType or ResponseContentsType is left out of the XML.
        /// </summary>
        public string QueryType { get; set; }
        public string ResponseContentsType { get; set; }
        [XmlArrayItem("SubDomainInfo")]
        public List<clsSubDomainInfo> SubDomainInfoList { get; set; }

        [XmlAttribute()]
        public string version = "1.0";
    }

    /* サブドメイン情報取得応答 */
    [XmlRootAttribute("RemoteAccess")]
    public class GetSubDomainResponse
    {
        public clsResponse Response { get; set; }
        [XmlIgnore()]
        public string ApiURL
        {
            get { return VPNManagementToolLib.DataAccess.Auth.DataAccessBase.LabeledEnumAttribute.GetLabel(VPNManagementToolLib.DataAccess.Auth.DataAccessBase.URL_API_ENTRY.subdomain_get); }
        }
        [XmlArrayItem("SubDomainInfo")]
        public List<clsSubDomainInfo> SubDomainInfoList { get; set; }

        [XmlAttribute()]
        public string version = "1.0";
    }

    /* ユーザ情報取得要求 */
    [XmlRootAttribute("RemoteAccess")]
    public class GetUserRequest
    {
        /// <summary>
        /// The values here are 0 and 1, while QueryType is a string that is sent exactly as the
        /// caller stores it.
        /// </summary>
        public enum enumQueryType
        {
            AllUser = 0,
            TargetUserId = 1
        };

        public GetUserRequest()
            : base()
        {
            this.SessionInfo = new clsSessionInfo();
            this.DomainInfo = new clsDomainInfo();
            this.UserInfoList = new List<clsUserInfo>();
        }
        public clsSessionInfo SessionInfo { get; set; }
        public clsDomainInfo DomainInfo { get; set; }
        /// <summary>
        /// The query type string goes next to the UserInfoList wrapper, which starts empty in the
        /// constructor.
        /// </summary>
        public string QueryType { get; set; }
        [XmlArrayItem("UserInfo")]
        public List<clsUserInfo> UserInfoList { get; set; }
        [XmlAttribute()]
        public string version = "1.0";
    }

    /* ユーザ情報取得応答 */
    [XmlRootAttribute("RemoteAccess")]
    public class GetUserResponse
    {
        public clsResponse Response { get; set; }
        [XmlIgnore()]
        public string ApiURL
        {
            get { return VPNManagementToolLib.DataAccess.Auth.DataAccessBase.LabeledEnumAttribute.GetLabel(VPNManagementToolLib.DataAccess.Auth.DataAccessBase.URL_API_ENTRY.user_get); }
        }
        [XmlArrayItem("UserInfo")]
        public List<clsUserInfo> UserInfoList { get; set; }
        [XmlAttribute()]
        public string version = "1.0";
    }

    /* VPN端末情報取得要求 */
    [XmlRootAttribute("RemoteAccess")]
    public class GetVPNTermRequest
    {
        /// <summary>
        /// This enum has three values, 0 to 2, and is not bound to QueryType, which stays a string.
        /// </summary>
        public enum enumQueryType
        {
            AllVpnTerm = 0,
            TargetSubDomainId = 1,
            TargetActiveId = 2,
        };
        public GetVPNTermRequest()
            : base()
        {
            this.SessionInfo = new clsSessionInfo();
            this.DomainInfo = new clsDomainInfo();
            this.SubDomainInfo = new clsSubDomainInfo();
            this.VpnTermInfoList = new List<clsVpnTermInfo>();
        }
        public clsSessionInfo SessionInfo { get; set; }
        public clsDomainInfo DomainInfo { get; set; }
        /// <summary>
        /// The caller supplies the query type text; this class does not check it against
        /// enumQueryType.
        /// </summary>
        public string QueryType { get; set; }
        /// <summary>
        /// This constructor creates the sub-domain block, so it is always written, even when the
        /// query does not filter by sub-domain.
        /// </summary>
        public clsSubDomainInfo SubDomainInfo { get; set; }
        [XmlArrayItem("VpnTermInfo")]
        public List<clsVpnTermInfo> VpnTermInfoList { get; set; }
        [XmlAttribute()]
        public string version = "1.0";
    }

    /* VPN端末情報取得応答 */
    [XmlRootAttribute("RemoteAccess")]
    public class GetVPNTermResponse
    {
        public clsResponse Response { get; set; }
        [XmlIgnore()]
        public string ApiURL
        {
            get { return VPNManagementToolLib.DataAccess.Auth.DataAccessBase.LabeledEnumAttribute.GetLabel(VPNManagementToolLib.DataAccess.Auth.DataAccessBase.URL_API_ENTRY.vpnterm_get); }
        }
        [XmlArrayItem("VpnTermInfo")]
        public List<clsVpnTermInfo> VpnTermInfoList { get; set; }
        [XmlAttribute()]
        public string version = "1.0";
    }

    /* VPN端末情報ステート取得要求 */
    [XmlRootAttribute("RemoteAccess")]
    public class GetVPNTermStateRequest
    {
        /// <summary>
        /// This enum lists the item sets a state query can return, with values 0 and 1, and is not
        /// bound to the string QueryType.
        /// </summary>
        public enum enumQueryType
        {
            AllItem = 0,
            VpnStateOnly = 1,
        }
        public GetVPNTermStateRequest()
            : base()
        {
            this.SessionInfo = new clsSessionInfo();
            this.DomainInfo = new clsDomainInfo();
            this.VpnTermInfoList = new List<clsVpnTermInfo>();
        }
        public clsSessionInfo SessionInfo { get; set; }
        public clsDomainInfo DomainInfo { get; set; }
        public string QueryType { get; set; }
        [XmlArrayItem("VpnTermInfo")]
        public List<clsVpnTermInfo> VpnTermInfoList { get; set; }
        [XmlAttribute()]
        public string version = "1.0";
    }

    /* VPN端末情報ステート取得応答 */
    [XmlRootAttribute("RemoteAccess")]
    public class GetVPNTermStateResponse
    {
        public clsResponse Response { get; set; }
        [XmlIgnore()]
        public string ApiURL
        {
            get { return VPNManagementToolLib.DataAccess.Auth.DataAccessBase.LabeledEnumAttribute.GetLabel(VPNManagementToolLib.DataAccess.Auth.DataAccessBase.URL_API_ENTRY.vpnterm_get_state); }
        }
        /// <summary>
        /// Entries are read as clsVpnTermStateInfo but under the element name VpnTermInfo, so the
        /// item type differs from the request list while the XML names match.
        /// </summary>
        [XmlArrayItem("VpnTermInfo")]
        public List<clsVpnTermStateInfo> VpnTermInfoList { get; set; }
        [XmlAttribute()]
        public string version = "1.0";
    }

    /* ユーザログイン要求 */
    [XmlRootAttribute("RemoteAccess")]
    public class UserLoginRequest
    {
        /// <summary>
        /// The login request is the only request here without a SessionInfo block; it sends only
        /// user and domain blocks, both created in this constructor.
        /// </summary>
        public UserLoginRequest()
            : base()
        {
            this.UserInfo = new clsUserInfo();
            this.DomainInfo = new clsDomainInfo();
        }
        /// <summary>
        /// UserInfo is declared before DomainInfo here, unlike other requests, so reordering these
        /// properties may change the order of elements in the generated XML.
        /// </summary>
        public clsUserInfo UserInfo { get; set; }
        public clsDomainInfo DomainInfo { get; set; }
        [XmlAttribute()]
        public string version = "1.0";
    }
}
