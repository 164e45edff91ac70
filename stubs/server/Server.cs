// Replacement of the chat service's server: the HTTP side on 127.0.0.1 (HttpListener, a router from path to handler, the query/form/multipart parser, JSON replies {"resultCode":1,"data":...} or {"resultCode":code,"resultMsg":text}) and the start and stop of both listeners. Each area of paths registers itself from its own file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ImServer
{
    /// <summary>A failed call: resultCode and resultMsg (and the HTTP status, 200 unless said).</summary>
    public class ApiError : Exception
    {
        public readonly int Code;
        public readonly int Status;

        public ApiError(int code, string message, int status = 200) : base(message)
        {
            Code = code;
            Status = status;
        }
    }

    /// <summary>A reply written as it is, not wrapped in resultCode/data (another service's shape).</summary>
    public class RawReply
    {
        public readonly JToken Body;

        public RawReply(JToken body)
        {
            Body = body;
        }
    }

    /// <summary>One uploaded file of a multipart request.</summary>
    public class UploadedFile
    {
        public string Name;
        public byte[] Data;
    }

    /// <summary>A parsed request: the path without its leading '/', the parameters, the caller (by access_token) and an uploaded file.</summary>
    public class Request
    {
        public Server Server;
        public string Method;
        public string Path;
        public readonly Dictionary<string, string> Params = new Dictionary<string, string>();
        /// <summary>The caller, for paths that need an access_token.</summary>
        public string UserId;
        public UploadedFile File;

        public string this[string key] => Params.TryGetValue(key, out string v) ? v : null;

        public Store Store => Server.Store;

        /// <summary>The parameter, or ApiError 1010101 when it is missing.</summary>
        public string Need(string key)
        {
            string value = this[key];
            if (string.IsNullOrEmpty(value))
            {
                throw new ApiError(1010101, "missing parameter " + key);
            }
            return value;
        }
    }

    public class Server
    {
        private static readonly object LogSync = new object();

        private readonly Dictionary<string, (Func<Request, object> Handler, bool NeedsToken)> routes = new Dictionary<string, (Func<Request, object>, bool)>();
        private readonly List<KeyValuePair<string, Func<Request, object>>> prefixRoutes = new List<KeyValuePair<string, Func<Request, object>>>();
        private HttpListener http;

        public Store Store { get; private set; }
        public ChatSocket Socket { get; private set; }
        public string ApiKey { get; private set; }
        public int HttpPort { get; private set; }
        /// <summary>http://127.0.0.1:&lt;port&gt;/</summary>
        public string BaseUrl => "http://127.0.0.1:" + HttpPort + "/";

        /// <summary>Loads the seed, starts HTTP and the chat socket on 127.0.0.1; returns when both listen.</summary>
        public static Server Start(int httpPort, int socketPort, string apiKey, string seedPath)
        {
            var server = new Server { ApiKey = apiKey, HttpPort = httpPort };
            string fileDir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "imserver-" + httpPort + "-" + Store.NewId().Substring(0, 8));
            server.Store = new Store(FindSeed(seedPath), fileDir);
            // Each area's paths live in a static class of this assembly with Register(Server).
            foreach (Type api in typeof(Server).Assembly.GetTypes())
            {
                System.Reflection.MethodInfo register = api.GetMethod("Register", new[] { typeof(Server) });
                if (api.IsAbstract && api.IsSealed && register != null && register.IsStatic)
                {
                    register.Invoke(null, new object[] { server });
                }
            }
            server.http = new HttpListener();
            server.http.Prefixes.Add(server.BaseUrl);
            server.http.Start();
            new Thread(server.Serve) { IsBackground = true, Name = "http" }.Start();
            server.Socket = ChatSocket.Start(server, socketPort);
            Log("listening: http " + server.BaseUrl + ", socket 127.0.0.1:" + socketPort + ", files in " + fileDir);
            return server;
        }

        public void Stop()
        {
            http.Close();
            Socket.Stop();
            try
            {
                Directory.Delete(Store.FileDir, true);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>A path that needs an access_token (else resultCode 1030101).</summary>
        public void Route(string path, Func<Request, object> handler)
        {
            routes[path] = (handler, true);
        }

        /// <summary>A path called before sign-in.</summary>
        public void Public(string path, Func<Request, object> handler)
        {
            routes[path] = (handler, false);
        }

        /// <summary>Every path under a prefix (no token): downloads.</summary>
        public void PublicPrefix(string prefix, Func<Request, object> handler)
        {
            prefixRoutes.Add(new KeyValuePair<string, Func<Request, object>>(prefix, handler));
        }

        public static void Log(string text)
        {
            lock (LogSync)
            {
                Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + text);
            }
        }

        // The seed as given, else beside the program.
        private static string FindSeed(string seedPath)
        {
            string beside = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(Server).Assembly.Location), seedPath);
            return File.Exists(seedPath) || !File.Exists(beside) ? seedPath : beside;
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = http.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                // a thread of its own: the app in the same process (tests) may hold the thread pool
                new Thread(() => Handle(context)) { IsBackground = true, Name = "http request" }.Start();
            }
        }

        private void Handle(HttpListenerContext context)
        {
            string line = context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath;
            try
            {
                Request request = Parse(context);
                line = request.Method + " " + request.Path;
                object data;
                if (routes.TryGetValue(request.Path, out var route))
                {
                    if (route.NeedsToken)
                    {
                        request.UserId = Store.UserOfToken(request["access_token"]);
                        if (request.UserId == null)
                        {
                            throw new ApiError(1030101, "access_token invalid");
                        }
                        line += " [" + request.UserId + "]";
                    }
                    data = route.Handler(request);
                }
                else
                {
                    var prefix = prefixRoutes.FirstOrDefault(p => request.Path.StartsWith(p.Key, StringComparison.Ordinal));
                    if (prefix.Value == null)
                    {
                        throw new ApiError(404, "no such path", 404);
                    }
                    data = prefix.Value(request);
                }
                if (data is FileInfo file)
                {
                    SendFile(context, file);
                    line += " -> file " + file.Length + " bytes";
                }
                else if (data is RawReply raw)
                {
                    Reply(context, 200, raw.Body);
                    line += " -> " + raw.Body.ToString(Formatting.None);
                }
                else
                {
                    Reply(context, 200, new JObject { ["resultCode"] = 1, ["data"] = data == null ? null : JToken.FromObject(data) });
                    line += " -> 1";
                }
            }
            catch (ApiError e)
            {
                Reply(context, e.Status, new JObject { ["resultCode"] = e.Code, ["resultMsg"] = e.Message });
                line += " -> " + e.Code + " " + e.Message;
            }
            catch (Exception e)
            {
                Reply(context, 500, new JObject { ["resultCode"] = 500, ["resultMsg"] = e.Message });
                line += " -> 500 " + e;
            }
            Log("HTTP " + line);
        }

        private Request Parse(HttpListenerContext context)
        {
            HttpListenerRequest http = context.Request;
            var request = new Request
            {
                Server = this,
                Method = http.HttpMethod,
                Path = Uri.UnescapeDataString(http.Url.AbsolutePath).TrimStart('/')
            };
            string raw = http.RawUrl ?? "";
            int q = raw.IndexOf('?');
            if (q >= 0)
            {
                AddForm(request, raw.Substring(q + 1));
            }
            if (!http.HasEntityBody)
            {
                return request;
            }
            byte[] body;
            using (var buffer = new MemoryStream())
            {
                http.InputStream.CopyTo(buffer);
                body = buffer.ToArray();
            }
            string type = http.ContentType ?? "";
            if (type.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
            {
                ParseMultipart(request, body, type.Substring(type.IndexOf("boundary=", StringComparison.Ordinal) + 9).Trim('"'));
            }
            else
            {
                AddForm(request, Encoding.UTF8.GetString(body));
            }
            return request;
        }

        private static void AddForm(Request request, string text)
        {
            // System.Net's decoder, not System.Web's: the latter swaps in Mono's web configuration,
            // whose first reads race with other threads' (a request then fails or never ends).
            var values = new System.Collections.Specialized.NameValueCollection();
            foreach (string pair in text.Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq >= 0)
                {
                    values.Add(WebUtility.UrlDecode(pair.Substring(0, eq)), WebUtility.UrlDecode(pair.Substring(eq + 1)));
                }
            }
            foreach (string key in values.AllKeys)
            {
                request.Params[key] = values[key];
            }
        }

        // Parts: "--boundary\r\n" headers "\r\n\r\n" content "\r\n", ended by "--boundary--".
        private static void ParseMultipart(Request request, byte[] body, string boundary)
        {
            byte[] marker = Encoding.ASCII.GetBytes("--" + boundary);
            byte[] headEnd = Encoding.ASCII.GetBytes("\r\n\r\n");
            int pos = IndexOf(body, marker, 0);
            while (pos >= 0)
            {
                int start = pos + marker.Length;
                if (start + 1 >= body.Length || (body[start] == '-' && body[start + 1] == '-'))
                {
                    return;
                }
                start += 2;
                int headStop = IndexOf(body, headEnd, start);
                int next = headStop < 0 ? -1 : IndexOf(body, marker, headStop + 4);
                if (next < 0)
                {
                    return;
                }
                string head = Encoding.UTF8.GetString(body, start, headStop - start);
                byte[] content = new byte[Math.Max(0, next - 2 - (headStop + 4))];
                Array.Copy(body, headStop + 4, content, 0, content.Length);
                Match name = Regex.Match(head, "[; ]name=\"?([^\";\r\n]*)");
                Match fileName = Regex.Match(head, "filename=\"?([^\";\r\n]*)");
                if (fileName.Success)
                {
                    request.File = new UploadedFile { Name = fileName.Groups[1].Value, Data = content };
                }
                else if (name.Success)
                {
                    request.Params[name.Groups[1].Value] = Encoding.UTF8.GetString(content);
                }
                pos = next;
            }
        }

        private static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (int i = from; i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                {
                    j++;
                }
                if (j == pattern.Length)
                {
                    return i;
                }
            }
            return -1;
        }

        private static void Reply(HttpListenerContext context, int status, JToken body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
            Write(context, status, "application/json; charset=utf-8", bytes.Length, s => s.Write(bytes, 0, bytes.Length));
        }

        private static void SendFile(HttpListenerContext context, FileInfo file)
        {
            Write(context, 200, MimeMapping.GetMimeMapping(file.Name), file.Length, s =>
            {
                using (FileStream stream = file.OpenRead())
                {
                    stream.CopyTo(s);
                }
            });
        }

        private static void Write(HttpListenerContext context, int status, string type, long length, Action<Stream> body)
        {
            try
            {
                context.Response.StatusCode = status;
                context.Response.ContentType = type;
                context.Response.ContentLength64 = length;
                body(context.Response.OutputStream);
                context.Response.Close();
            }
            catch (Exception e) when (e is HttpListenerException || e is IOException || e is ObjectDisposedException)
            {
                // the client went away
            }
        }
    }
}
