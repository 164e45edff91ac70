/*
 * Tests the request builder against an HttpListener on a free loopback port that the constructor
 * starts and serves in a background task; Dispose closes the listener, which ends that task. The
 * server echoes the query and form parameters it received inside a JSON envelope with a
 * resultCode, so each test reads back what the builder sent. Await turns the builder's callback
 * into a blocking wait, letting each test assert on the delivered value in order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace WinFrmTalk.Tests
{
    /// <summary>The request builder against a small server on 127.0.0.1.</summary>
    public class HttpUtilsTests : IDisposable
    {
        /// <summary>
        /// Target of ExecuteJson; its lowercase fields match the keys the server echoes (name, id).
        /// </summary>
        public class Room
        {
            public string name;
            public string id;
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly string baseUrl;

        public HttpUtilsTests()
        {
            // Binding port 0 makes the OS pick a free port; the socket is stopped right away so
            // the HttpListener can take that port.
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            baseUrl = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(baseUrl);
            listener.Start();
            Task.Run(Serve);
        }

        public void Dispose()
        {
            listener.Close();
        }

        // /fail answers an error; /key answers a plain string as data; any other path answers
        // success with the parameters it got (query and form body) as data.
        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // Once Dispose closes the listener, this await throws, and the return below
                    // ends the serve loop.
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                var fields = new JObject();
                var query = context.Request.QueryString;
                // QueryString values arrive already decoded, so they are stored as they are.
                foreach (string key in query)
                {
                    fields[key] = query[key];
                }
                using (var reader = new StreamReader(context.Request.InputStream))
                {
                    // The form body is split by hand: "name=%E7...%26...&id=7" gives two pairs,
                    // because an '&' inside a value is sent escaped; a pair without '=' gets an
                    // empty value.
                    foreach (string pair in reader.ReadToEnd().Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] kv = pair.Split('=');
                        fields[Decode(kv[0])] = Decode(kv.Length > 1 ? kv[1] : "");
                    }
                }
                string path = context.Request.Url.AbsolutePath;
                // /fail replies with no data field, so only the error path of the builder can
                // react to it.
                JObject reply = path == "/fail" ? new JObject { ["resultCode"] = 1040307, ["resultMsg"] = "未扫描" }
                    : new JObject { ["resultCode"] = 1, ["data"] = path == "/key" ? (JToken)"key-1" : fields };
                byte[] body = Encoding.UTF8.GetBytes(reply.ToString());
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
                // Closing the response completes it, so the client's read returns.
                context.Response.Close();
            }
        }

        private static string Decode(string text)
        {
            // Form encoding writes spaces as '+', which UnescapeDataString leaves alone, so '+' is
            // turned into a space first.
            return Uri.UnescapeDataString(text.Replace('+', ' '));
        }

        private static T Await<T>(Action<Action<T>> start)
        {
            var done = new TaskCompletionSource<T>();
            // TrySetResult keeps a second callback call from throwing.
            start(value => done.TrySetResult(value));
            // If no callback arrives within ten seconds, the test fails with "no callback" instead
            // of hanging.
            Assert.True(done.Task.Wait(10000), "no callback");
            return done.Task.Result;
        }

        [Fact]
        public void SuccessHandsTheDataToExecuteAndExecuteJson()
        {
            var data = Await<Dictionary<string, object>>(set => HttpUtils.Instance.Get().Url(baseUrl + "room/add")
                .AddParams("jid", "r1").Build(true).Execute((ok, d) => set(ok ? d : null)));
            // The server echoes the jid parameter back inside data.
            Assert.Equal("r1", UIUtils.DecodeString(data, "jid"));

            // A data that is no object comes wrapped as {"data": value}.
            var key = Await<Dictionary<string, object>>(set => HttpUtils.Instance.Get().Url(baseUrl + "key")
                .Build(true).Execute((ok, d) => set(ok ? d : null)));
            Assert.Equal("key-1", UIUtils.DecodeString(key, "data"));

            var room = Await<Room>(set => HttpUtils.Instance.Post().Url(baseUrl + "room/get")
                .AddParams(new Dictionary<string, string> { ["name"] = "群 & 聊", ["id"] = "7" }).Build(true)
                .ExecuteJson<Room>((ok, r) => set(ok ? r : null)));
            Assert.Equal("群 & 聊", room.name);
            Assert.Equal("7", room.id);
        }

        [Fact]
        public void AnErrorCodeGoesToTheListenerElseTheCallbackGetsFalse()
        {
            bool callbackCalled = false;
            var error = Await<Tuple<int, string>>(set => HttpUtils.Instance.Get().Url(baseUrl + "fail").NoErrorTip().Build(true)
                .AddErrorListener((code, msg) => set(Tuple.Create(code, msg)))
                .Execute((ok, d) => callbackCalled = true));
            Assert.Equal(1040307, error.Item1);
            Assert.Equal("未扫描", error.Item2);
            // Gives a late success callback 200 ms to show up before asserting that it never ran.
            Thread.Sleep(200);
            Assert.False(callbackCalled);

            // On the error reply, ExecuteJson is expected to report false with a null object, so
            // state stays false.
            bool state = Await<bool>(set => HttpUtils.Instance.Get().Url(baseUrl + "fail").NoErrorTip().Build(true)
                .ExecuteJson<Room>((ok, r) => set(ok || r != null)));
            Assert.False(state);
        }

        [Fact]
        public void BuildAddsTheAccessTokenExceptBeforeLogin()
        {
            // Access_Token is static, so this value stays set for later tests as well.
            Applicate.Access_Token = "tok-1";
            var normal = Await<Dictionary<string, object>>(set => HttpUtils.Instance.Get().Url(baseUrl + "user/get")
                .Build(false).Execute((ok, d) => set(d)));
            Assert.Equal("tok-1", UIUtils.DecodeString(normal, "access_token"));

            var plain = Await<Dictionary<string, object>>(set => HttpUtils.Instance.Post().Url(baseUrl + "user/get")
                .Build().Execute((ok, d) => set(d)));
            Assert.Equal("tok-1", UIUtils.DecodeString(plain, "access_token"));

            var preLogin = Await<Dictionary<string, object>>(set => HttpUtils.Instance.Get().Url(baseUrl + "getQRCodeKey")
                .Build(true).Execute((ok, d) => set(d)));
            // Build(true) on this pre-login path is expected to send no access_token parameter.
            Assert.False(preLogin.ContainsKey("access_token"));
        }
    }
}
