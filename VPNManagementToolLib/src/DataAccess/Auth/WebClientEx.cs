using System;
using System.Net;
using System.Text;
namespace VPNManagementToolLib.DataAccess.Auth {
	/// <summary>
	/// WebClient that attaches a shared cookie container to each HTTP request, so cookies persist
	/// between calls.
	/// </summary>
	internal class WebClientEx : WebClient {
			private	CookieContainer			cookieContainer;

			public CookieContainer CookieContainer {
				get { return cookieContainer; }
				set { cookieContainer = value; }
				}

			protected override WebRequest GetWebRequest(Uri uri) {
				var result = base.GetWebRequest(uri);
				// Only HTTP requests carry a cookie container; other request types are left as
				// they are.
				if (result is HttpWebRequest) {
					((HttpWebRequest)result).CookieContainer = cookieContainer;
					}

				return result;
				}

			public string UploadXmlString( string address , string data ) {
				// Headers.Set replaces the value in the shared header collection on every call. The UTF-8 encoding
				// without a BOM keeps a BOM out of the XML body.
				this.Headers.Set("Content-Type", "application/xml");
				this.Encoding = new UTF8Encoding( false );

				return this.UploadString(address, data);
				}
			}
		}
