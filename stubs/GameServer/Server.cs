// The game's server stand-in: answers the endpoints the client calls in the reply envelope it reads
// ({"error", "action_type", "message", "server_time", "content"}), checks the version header, the
// session and the request signature, and keeps its users in memory. Endpoints are the methods marked
// [Endpoint] in the partial files beside this one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    [Flags]
    public enum Needs
    {
        None = 0,
        Session = 1,
        Signature = 2,
        /// <summary>Debug tools send no version header.</summary>
        NoVersion = 4,
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class EndpointAttribute : Attribute
    {
        public readonly string path;
        public readonly Needs needs;

        public EndpointAttribute(string path, Needs needs = Needs.None)
        {
            this.path = path;
            this.needs = needs;
        }
    }

    /// <summary>An error reply: the code, and what the client should do (0 return to top, 1 retry, 2 confirm).</summary>
    public class ApiError : Exception
    {
        public readonly int code;
        public readonly int actionType;

        public ApiError(int code, int actionType, string message) : base(message)
        {
            this.code = code;
            this.actionType = actionType;
        }
    }

    /// <summary>One request: its parameters and, for session endpoints, its user.</summary>
    public class Call
    {
        public string path;
        public Dictionary<string, string> parameters;
        public User user;

        public string Text(string name)
        {
            string value;
            if (!parameters.TryGetValue(name, out value))
            {
                throw new ApiError(Server.ERROR_BAD_REQUEST, 2, "missing parameter " + name);
            }
            return value;
        }

        public long Long(string name)
        {
            long value;
            if (!long.TryParse(Text(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                throw new ApiError(Server.ERROR_BAD_REQUEST, 2, "parameter " + name + " is not a number");
            }
            return value;
        }

        public int Int(string name)
        {
            return (int)Long(name);
        }
    }

    public partial class Server
    {
        public const int ERROR_SESSION = 1001;
        public const int ERROR_VERSION = 1002;
        public const int ERROR_SIGNATURE = 1004;
        public const int ERROR_BAD_REQUEST = 1005;

        public const string SIGNATURE_HEADER = "X-Signature";
        public const string VERSION_HEADER = "X-App-Version";
        private const string SIGNATURE_SECRET = "kwt-signature-secret";
        private const string SIGNATURE_SALT = "kwt-salt";
        private const string VERSION_KEY = "kwt-version-key";
        private const string SIGNATURE_MASK = "mask";

        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, KeyValuePair<EndpointAttribute, MethodInfo>> _endpoints = new Dictionary<string, KeyValuePair<EndpointAttribute, MethodInfo>>();

        public readonly int port;

        /// <summary>Held while a request is answered, so state changes one request at a time.</summary>
        public readonly object sync = new object();

        /// <summary>Every request answered, as "path?name=value&amp;..." (parameters sorted).</summary>
        public readonly List<string> calls = new List<string>();

        /// <summary>Seconds to wait before answering a path (to make a client time out).</summary>
        public readonly Dictionary<string, double> delays = new Dictionary<string, double>();

        /// <summary>Paths answered with text that is not JSON.</summary>
        public readonly HashSet<string> brokenReplies = new HashSet<string>();

        /// <summary>Paths answered with this error code (action type 0, back to the caller).</summary>
        public readonly Dictionary<string, int> failures = new Dictionary<string, int>();

        public string baseUrl
        {
            get { return "http://127.0.0.1:" + port + "/api/"; }
        }

        public static string DataDirectory
        {
            get { return Path.Combine(AppContext.BaseDirectory, "data"); }
        }

        public Server(int port)
        {
            this.port = port;
            foreach (MethodInfo method in typeof(Server).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                EndpointAttribute endpoint = method.GetCustomAttribute<EndpointAttribute>();
                if (endpoint != null)
                {
                    _endpoints[endpoint.path] = new KeyValuePair<EndpointAttribute, MethodInfo>(endpoint, method);
                }
            }
            Reset();
        }

        public void Start()
        {
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            new Thread(() =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = _listener.GetContext();
                    }
                    catch (HttpListenerException)
                    {
                        return;
                    }
                    // Its own thread, as a delayed answer sleeps.
                    new Thread(() => Answer(context)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Stop();
        }

        /// <summary>Back to the state the server starts in: no users, settings from data/.</summary>
        public void Reset()
        {
            lock (sync)
            {
                calls.Clear();
                delays.Clear();
                brokenReplies.Clear();
                failures.Clear();
                ResetRoot();
                ResetUsers();
                ResetScreens();
                ResetGames();
                ResetMarket();
                ResetTutorial();
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            path = path.StartsWith("/api/") ? path.Substring(5) : path.TrimStart('/');
            Dictionary<string, string> parameters = ReadParameters(context.Request);
            double delay;
            lock (sync)
            {
                calls.Add(path + "?" + string.Join("&", parameters.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value)));
                delays.TryGetValue(path, out delay);
            }
            if (delay > 0)
            {
                Thread.Sleep(TimeSpan.FromSeconds(delay));
            }

            JObject reply = new JObject
            {
                ["error"] = 0,
                ["action_type"] = 0,
                ["message"] = null,
                ["server_time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
            };
            string text;
            lock (sync)
            {
                try
                {
                    reply["content"] = JToken.FromObject(Dispatch(path, context.Request, parameters));
                }
                catch (ApiError e)
                {
                    reply["error"] = e.code;
                    reply["action_type"] = e.actionType;
                    reply["message"] = e.Message;
                }
                text = brokenReplies.Contains(path) ? "<html>not json" : reply.ToString(Formatting.None);
            }
            byte[] body = Encoding.UTF8.GetBytes(text);
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = body.Length;
            try
            {
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (HttpListenerException)
            {
                // The client gave up waiting.
            }
        }

        private object Dispatch(string path, HttpListenerRequest request, Dictionary<string, string> parameters)
        {
            KeyValuePair<EndpointAttribute, MethodInfo> endpoint;
            if (!_endpoints.TryGetValue(path, out endpoint))
            {
                throw new ApiError(ERROR_BAD_REQUEST, 2, "no endpoint " + path);
            }
            int failure;
            if (failures.TryGetValue(path, out failure))
            {
                throw new ApiError(failure, 0, "failure set for " + path);
            }
            Needs needs = endpoint.Key.needs;
            if ((needs & Needs.NoVersion) == 0)
            {
                double version;
                if (!double.TryParse(DecryptVersion(request.Headers[VERSION_HEADER]), NumberStyles.Float, CultureInfo.InvariantCulture, out version))
                {
                    throw new ApiError(ERROR_VERSION, 0, "missing or invalid version header");
                }
            }
            if ((needs & Needs.Signature) != 0 && request.Headers[SIGNATURE_HEADER] != Sign(request.HttpMethod, request.Url.AbsolutePath, parameters))
            {
                throw new ApiError(ERROR_SIGNATURE, 0, "invalid signature");
            }
            Call call = new Call { path = path, parameters = parameters };
            if ((needs & Needs.Session) != 0)
            {
                string session;
                parameters.TryGetValue("session", out session);
                if (session == null || !_sessions.TryGetValue(session, out call.user))
                {
                    throw new ApiError(ERROR_SESSION, 1, "invalid session");
                }
            }
            try
            {
                return endpoint.Value.Invoke(this, new object[] { call });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        private static Dictionary<string, string> ReadParameters(HttpListenerRequest request)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            string query = request.Url.Query.TrimStart('?');
            string form = request.HasEntityBody ? new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd() : string.Empty;
            foreach (string pair in (query + "&" + form).Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split('=', 2);
                parameters[WebUtility.UrlDecode(parts[0])] = parts.Length > 1 ? WebUtility.UrlDecode(parts[1]) : string.Empty;
            }
            return parameters;
        }

        /// <summary>The client's request signature: HMAC-SHA256 keyed by the secret XOR the mask, over method, path, sorted parameters and salt.</summary>
        private static string Sign(string method, string path, Dictionary<string, string> parameters)
        {
            byte[] key = Encoding.UTF8.GetBytes(SIGNATURE_SECRET);
            byte[] mask = Encoding.UTF8.GetBytes(SIGNATURE_MASK);
            for (int i = 0; i < key.Length; i++)
            {
                key[i] ^= mask[i % mask.Length];
            }
            string text = method + "\n" + path + "\n" + string.Join("&", parameters.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value)) + "\n" + SIGNATURE_SALT;
            return Convert.ToHexString(Hmac(key, text)).ToLowerInvariant();
        }

        /// <summary>The version header as the game encrypts it (AES-CBC, the SHA-256 of the shared key, the IV first, in
        /// Base64); null when it cannot be read.</summary>
        private static string DecryptVersion(string header)
        {
            try
            {
                byte[] text = Convert.FromBase64String(header);
                using (Aes aes = Aes.Create())
                {
                    aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(VERSION_KEY));
                    return Encoding.UTF8.GetString(aes.DecryptCbc(text.AsSpan(16), text.AsSpan(0, 16)));
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>HMAC-SHA256 of the text (UTF-8) under the key.</summary>
        private static byte[] Hmac(byte[] key, string text)
        {
            using (HMACSHA256 hmac = new HMACSHA256(key))
            {
                return hmac.ComputeHash(Encoding.UTF8.GetBytes(text));
            }
        }

        private static JObject ReadData(string fileName)
        {
            return JObject.Parse(File.ReadAllText(Path.Combine(DataDirectory, fileName)));
        }
    }
}
