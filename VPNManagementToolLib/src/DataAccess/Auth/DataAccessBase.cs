/*
 * Base for classes that call the server's remote-access XML API. A subclass builds a request
 * object and turns it into XML with XmlSerialize. It posts the XML to a URL built from URL_FORMAT,
 * the server host and the path that LabeledEnumAttribute.GetLabel reads from a URL_API_ENTRY
 * member. It then turns the reply back into a typed object with XmlDeserialize. The access info
 * given to the constructor is kept in one protected field. Subclasses read the host, web client
 * and session from it, and may overwrite its session and login values when they log in again.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using VPNManagementToolLib.DataModel.Auth;
using System.Xml.Serialization;

namespace VPNManagementToolLib.DataAccess.Auth
{
	/// <summary>
	/// データアクセス処理ベースクラス
	/// </summary>
	internal class DataAccessBase
	{
		/// <summary>
		/// URLフォーマット
		/// </summary>
		protected const string URL_FORMAT = @"{0}/remote-access/api/{1}";
		
		/// <summary>
		/// サーバ接続認証情報
		/// </summary>
		protected clsAuthServerAccessInfo _authServerAccessInfo = new clsAuthServerAccessInfo();
		
		/// <summary>
		/// セッションID保持用Cookieキー
		/// </summary>
		protected const string COOKIE_SESSION_ID = "JSESSIONID";
		
		/// <summary>
		/// デフォルトコンストラクタ
		/// </summary>
		/// <param name="authServerAccessInfo">サーバ操作認証情報</param>
		public DataAccessBase(clsAuthServerAccessInfo authServerAccessInfo)
		{
			// A null argument leaves the field on the default instance created at its declaration,
			// so the field is not null after construction.
			if (authServerAccessInfo != null)
			{
				_authServerAccessInfo =  authServerAccessInfo;
			}
		}
		
		/// <summary>
		/// XMLシリアライズ処理
		/// </summary>
		/// <param name="obj">対象オブジェクト</param>
		/// <param name="objType">オブジェクトの型</param>
		/// <returns>シリアライズされたXML</returns>
		protected String XmlSerialize(Object obj, Type objType)
		{
			String strXml = null;
			// Mapping the empty prefix to the empty namespace stops the serializer from writing
			// the usual xmlns:xsi and xmlns:xsd declarations on the root element.
			XmlSerializerNamespaces xmlnsEmpty = new XmlSerializerNamespaces();
			xmlnsEmpty.Add("", "");
			XmlSerializer serializer = new XmlSerializer(objType);
			using (MemoryStream stream = new MemoryStream())
			{
				// UTF8Encoding(false) writes no byte order mark, so the decoded string does not
				// begin with a U+FEFF character ahead of the XML declaration.
				using (StreamWriter sWriter = new StreamWriter(stream, new UTF8Encoding(false)))
				{
					serializer.Serialize(sWriter, obj, xmlnsEmpty);
					strXml = System.Text.Encoding.UTF8.GetString(stream.ToArray());
					sWriter.Close();
				}
			}
			return strXml;
		}
		
		/// <summary>
		/// XMLデシリアライズ処理
		/// </summary>
		/// <param name="xml">XMLデータ</param>
		/// <param name="objType">オブジェクトの型</param>
		/// <returns>デシリアライズされたオブジェクト</returns>
		protected Object XmlDeserialize(string xml, Type objType)
		{
			Object obj = null;
			XmlSerializer serializer = new XmlSerializer(objType);
			using (TextReader sReader = new StringReader(xml))
			{
				using (XmlTextReader xmlSr = new XmlTextReader(sReader))
				{
					// With no resolver, external entities or DTDs referenced by the reply are not
					// fetched while it is read.
					xmlSr.XmlResolver = null;
					// Whitespace nodes are all reported, so whitespace-only element text is kept
					// rather than dropped.
					xmlSr.WhitespaceHandling = WhitespaceHandling.All;
					// The result is an object of objType that the caller casts. Malformed XML, or
					// a root element that does not fit objType, makes the serializer throw
					// InvalidOperationException.
					obj = serializer.Deserialize(xmlSr);
					xmlSr.Close();
				}
			}
			return obj;
		}
		
		/// <summary>
		/// 日本語名称付きの列挙型用属性
		/// </summary>
		[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
		public class LabeledEnumAttribute : Attribute
		{
			/// <summary>日本語名称</summary>
			private string label;
			
			/// <summary>
			/// テキスト取得
			/// </summary>
			/// <param name="value">列挙型</param>
			/// <returns>｢日本語名称｣</returns>
			public static string GetLabel(Enum value)
			{
				// Looks up the member name for the value, then the field of that name and its
				// attribute. For URL_API_ENTRY.group_delete the name is "group_delete" and the
				// label is "group/delete". A value with no named member gives a null name, and
				// GetField then throws. A member without the attribute makes the [0] index throw.
				Type type = value.GetType();
				string name = Enum.GetName(type, value);
				LabeledEnumAttribute attribute = (LabeledEnumAttribute)type.GetField(name).GetCustomAttributes(typeof(LabeledEnumAttribute), false)[0];
				return attribute.label;
			}
			
			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="label">日本語名称</param>
			public LabeledEnumAttribute(string label)
			{
				this.label = label;
			}
		}
		
		/// <summary>
		/// 接続先URL API URL情報 入口部分一覧
		/// </summary>
		public enum URL_API_ENTRY
		{
			/// <summary>
			/// Each label is the path placed after "{host}/remote-access/api/", so with host H the
			/// group_delete entry yields "H/remote-access/api/group/delete". user_get_state and
			/// user_state carry the same label and reach the same path.
			/// </summary>
			[LabeledEnumAttribute("domain/regist")]
			domain_regist,
			[LabeledEnumAttribute("domain/regist_complete")]
			domain_regist_complete,
			[LabeledEnumAttribute("domain/set")]
			domain_set,
			[LabeledEnumAttribute("domain/get")]
			domain_get,
			[LabeledEnumAttribute("domain_config/get")]
			domain_config_get,
			[LabeledEnumAttribute("domain_config/regist")]
			domain_config_regist,
			[LabeledEnumAttribute("license/get")]
			license_get,
			[LabeledEnumAttribute("license/set")]
			license_set,
			[LabeledEnumAttribute("user/regist")]
			user_regist,
			[LabeledEnumAttribute("user/delete")]
			user_delete,
			[LabeledEnumAttribute("user/set")]
			user_set,
			[LabeledEnumAttribute("user/set_passwd")]
			user_set_passwd,
			[LabeledEnumAttribute("user/get")]
			user_get,
			[LabeledEnumAttribute("user/get_state")]
			user_get_state,
			[LabeledEnumAttribute("user/get_access_cfg")]
			user_get_access_cfg,
			[LabeledEnumAttribute("user/set_access_cfg")]
			user_set_access_cfg,
			[LabeledEnumAttribute("user/get_state")]
			user_state,
			[LabeledEnumAttribute("auth/login")]
			auth_login,
			[LabeledEnumAttribute("auth/logout")]
			auth_logout,
			[LabeledEnumAttribute("subdomain/regist")]
			subdomain_regist,
			[LabeledEnumAttribute("subdomain/delete")]
			subdomain_delete,
			[LabeledEnumAttribute("subdomain/set")]
			subdomain_set,
			[LabeledEnumAttribute("subdomain/get")]
			subdomain_get,
			[LabeledEnumAttribute("subdomain/get_ip_address")]
			subdomain_get_ip_address,
			[LabeledEnumAttribute("vpnterm/get_count")]
			vpnterm_get_count,
			[LabeledEnumAttribute("vpnterm/regist")]
			vpnterm_regist,
			[LabeledEnumAttribute("vpnterm/regist_complete")]
			vpnterm_regist_complete,
			[LabeledEnumAttribute("vpnterm/delete")]
			vpnterm_delete,
			[LabeledEnumAttribute("vpnterm/set")]
			vpnterm_set,
			[LabeledEnumAttribute("vpnterm/get_state")]
			vpnterm_get_state,
			[LabeledEnumAttribute("vpnterm/get_connect_params")]
			vpnterm_get_connect_params,
			[LabeledEnumAttribute("vpnterm/auth")]
			vpnterm_auth,
			[LabeledEnumAttribute("vpnterm/get")]
			vpnterm_get,
			[LabeledEnumAttribute("vpnterm/get_active_id")]
			vpnterm_get_active_id,
			[LabeledEnumAttribute("vpnterm/notify_update")]
			vpnterm_notify_update,
			[LabeledEnumAttribute("log/get")]
			log_get,
			[LabeledEnumAttribute("system/get_params")]
			system_get_params,
			[LabeledEnumAttribute("system/get_vpn_areas")]
			system_get_vpn_areas,
			[LabeledEnumAttribute("group/regist")]
			group_regist,
			[LabeledEnumAttribute("group/set")]
			group_set,
			[LabeledEnumAttribute("group/delete")]
			group_delete,
			[LabeledEnumAttribute("group/alloc")]
			group_alloc,
			[LabeledEnumAttribute("group/get")]
			group_get
		}
	}
}
