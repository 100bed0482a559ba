// Stand-in for the authentication server, for local runs and tests only (not part of the product).
// It answers POST {host}/remote-access/api/{label} with the XML the library reads, computing every
// answer from the state loaded from the seed file and changed by earlier calls (kept in memory).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using VPNManagementToolLib.DataModel.Auth;

namespace AuthServerStub
{
    /// <summary>
    /// Stand-in authentication server: HttpListener on 127.0.0.1, state from a seed XML file.
    /// </summary>
    public sealed partial class AuthServer : IDisposable
    {
        private const string ApiPrefix = "/remote-access/api/";

        private readonly int requestedPort;
        private readonly TextWriter console;
        private readonly object gate = new object();
        private readonly Store store;
        private readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();
        private readonly Dictionary<string, Route> routes = new Dictionary<string, Route>();
        private HttpListener listener;
        private Thread worker;

        /// <summary>Loads the seed; the server listens only after Start.</summary>
        public AuthServer(string seedPath, int port, int sessionIdleSeconds, TextWriter console)
        {
            this.requestedPort = port;
            this.console = console ?? TextWriter.Null;
            this.SessionIdleSeconds = sessionIdleSeconds;
            this.store = Store.Load(seedPath);
            RegisterRoutes();
            if (port != 0)
            {
                BaseUrl = "http://127.0.0.1:" + port;
            }
        }

        /// <summary>e.g. http://127.0.0.1:port (known after Start when port 0 was given).</summary>
        public string BaseUrl { get; private set; }

        /// <summary>A session unused for longer than this ends (0 or less: never).</summary>
        public int SessionIdleSeconds { get; set; }

        public void Start()
        {
            int port = requestedPort != 0 ? requestedPort : FreePort();
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            BaseUrl = "http://127.0.0.1:" + port;
            worker = new Thread(Serve) { IsBackground = true, Name = "AuthServerStub" };
            worker.Start();
        }

        public void Stop()
        {
            HttpListener l = listener;
            listener = null;
            if (l != null)
            {
                try { l.Stop(); l.Close(); } catch (Exception) { }
            }
            if (worker != null && worker != Thread.CurrentThread)
            {
                worker.Join(2000);
            }
            worker = null;
        }

        public void Dispose()
        {
            Stop();
        }

        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private void Serve()
        {
            HttpListener l = listener;
            while (l != null && l.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = l.GetContext();
                }
                catch (Exception)
                {
                    break;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception ex)
                {
                    console.WriteLine("[AuthServerStub] request failed: " + ex.Message);
                    try { context.Response.StatusCode = 500; context.Response.Close(); } catch (Exception) { }
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            Route route = null;
            if (context.Request.HttpMethod == "POST" && path.StartsWith(ApiPrefix, StringComparison.Ordinal))
            {
                routes.TryGetValue(path.Substring(ApiPrefix.Length), out route);
            }
            if (route == null)
            {
                context.Response.StatusCode = 404;
                context.Response.Close();
                return;
            }

            string body;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }

            string xml;
            lock (gate)
            {
                xml = Serialize(Dispatch(route, body));
            }

            byte[] bytes = new UTF8Encoding(false).GetBytes(xml);
            context.Response.StatusCode = 200;
            context.Response.ContentType = "application/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private object Dispatch(Route route, string body)
        {
            object answer;
            try
            {
                object request;
                try
                {
                    request = Xml.Serializer(route.RequestType, null).Deserialize(new StringReader(body));
                }
                catch (InvalidOperationException)
                {
                    throw new Refusal(Codes.BadRequest);
                }

                Session session = null;
                if (route.NeedsSession)
                {
                    clsSessionInfo info = (clsSessionInfo)Property(request, "SessionInfo");
                    session = FindSession(info == null ? null : info.SessionId);
                    if (session == null)
                    {
                        throw new Refusal(Codes.SessionEnded);
                    }
                    clsDomainInfo domainInfo = Property(request, "DomainInfo") as clsDomainInfo;
                    if (domainInfo != null && !string.IsNullOrEmpty(domainInfo.DomainName)
                        && domainInfo.DomainName != session.Domain.Info.DomainName)
                    {
                        throw new Refusal(Codes.NoPermission);
                    }
                }
                answer = route.Run(request, session);
            }
            catch (Refusal refusal)
            {
                answer = Activator.CreateInstance(route.ResponseType);
                SetResponse(answer, refusal.Code);
            }
            if (Property(answer, "Response") == null)
            {
                SetResponse(answer, Codes.Ok);
            }
            return answer;
        }

        private static object Property(object target, string name)
        {
            System.Reflection.PropertyInfo p = target.GetType().GetProperty(name);
            return p == null ? null : p.GetValue(target, null);
        }

        private static void SetResponse(object answer, string code)
        {
            answer.GetType().GetProperty("Response").SetValue(answer, Response(code), null);
        }

        internal static clsResponse Response(string code)
        {
            return new clsResponse { ResponseCode = code, ResponseTime = DateTime.UtcNow.ToString("yyyyMMddHHmmss") };
        }

        private static string Serialize(object answer)
        {
            XmlSerializerNamespaces noNamespaces = new XmlSerializerNamespaces();
            noNamespaces.Add("", "");
            using (MemoryStream stream = new MemoryStream())
            {
                using (StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false)))
                {
                    Xml.Serializer(answer.GetType(), null).Serialize(writer, answer, noNamespaces);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>Registers a label; the handler gets the parsed request and the caller's session.</summary>
        private void On<TRequest, TResponse>(string label, bool needsSession, Func<TRequest, Session, TResponse> handler)
        {
            routes[label] = new Route
            {
                RequestType = typeof(TRequest),
                ResponseType = typeof(TResponse),
                NeedsSession = needsSession,
                Run = (request, session) => handler((TRequest)request, session),
            };
        }

        private Session FindSession(string sessionId)
        {
            Session session;
            if (string.IsNullOrEmpty(sessionId) || !sessions.TryGetValue(sessionId, out session))
            {
                return null;
            }
            DateTime now = DateTime.UtcNow;
            bool idle = SessionIdleSeconds > 0 && (now - session.LastUsedUtc).TotalSeconds > SessionIdleSeconds;
            if (idle || session.Domain.FindUser(session.UserId) == null)
            {
                sessions.Remove(sessionId);
                return null;
            }
            session.LastUsedUtc = now;
            return session;
        }

        private sealed class Route
        {
            public Type RequestType;
            public Type ResponseType;
            public bool NeedsSession;
            public Func<object, Session, object> Run;
        }
    }

    /// <summary>A logged-in client.</summary>
    internal sealed class Session
    {
        public string Id;
        public DomainState Domain;
        public string UserId;
        public DateTime LastUsedUtc;
    }

    /// <summary>Thrown by handlers: the call is refused with this code.</summary>
    internal sealed class Refusal : Exception
    {
        public Refusal(string code) : base(code) { Code = code; }
        public string Code { get; private set; }
    }

    /// <summary>Response codes this stand-in answers.</summary>
    internal static class Codes
    {
        public const string Ok = "E0000000";
        public const string SessionEnded = "E0003000";
        public const string TokenExpired = "E0320000";
        public const string LoginFailed = "E0010001";
        public const string BadRequest = "E0010002";
        public const string NoPermission = "E0010003";
        public const string AlreadyExists = "E0010004";
        public const string NotFound = "E0010005";
        public const string LicenceLimit = "E0010006";
        public const string InUse = "E0010007";
        public const string WrongToken = "E0010008";
        public const string OwnUser = "E0010009";
    }

    /// <summary>Cached XmlSerializers (one per type and root name) and a deep copy helper.</summary>
    internal static class Xml
    {
        private static readonly Dictionary<string, XmlSerializer> cache = new Dictionary<string, XmlSerializer>();

        public static XmlSerializer Serializer(Type type, string root)
        {
            string key = type.FullName + "|" + root;
            lock (cache)
            {
                XmlSerializer serializer;
                if (!cache.TryGetValue(key, out serializer))
                {
                    serializer = root == null ? new XmlSerializer(type) : new XmlSerializer(type, new XmlRootAttribute(root));
                    cache[key] = serializer;
                }
                return serializer;
            }
        }

        public static T Read<T>(XmlNode node)
        {
            return (T)Serializer(typeof(T), node.Name).Deserialize(new XmlNodeReader(node));
        }

        public static T Copy<T>(T value) where T : class
        {
            if (value == null)
            {
                return null;
            }
            XmlSerializer serializer = Serializer(typeof(T), "Copy");
            StringBuilder text = new StringBuilder();
            using (StringWriter writer = new StringWriter(text))
            {
                serializer.Serialize(writer, value);
            }
            return (T)serializer.Deserialize(new StringReader(text.ToString()));
        }
    }
}
