using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace WinFrmTalk
{
    /// <summary>
    /// 网络请求: HttpUtils.Instance.Get()/Post().Url(..).AddParams(..).Build(..).Execute(..).
    /// Replies are JSON {resultCode, resultMsg, data}; resultCode 1 is success. Requests run off
    /// the UI thread and the callbacks run on the thread that made the request when it has a
    /// synchronization context (the UI thread), else on the UI thread, else (no UI, e.g. a test)
    /// directly. Also the views through which tips and prompts are shown.
    /// </summary>
    public class HttpUtils
    {
        public static HttpUtils Instance { get; } = new HttpUtils();

        internal static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        // Views opened over the main window, newest last; tips show on the newest one.
        private readonly List<Control> views = new List<Control>();

        public BaseRequstBuilder Get()
        {
            Applicate.CaptureMainContext();
            return new BaseRequstBuilder(HttpMethod.Get);
        }

        public BaseRequstBuilder Post()
        {
            Applicate.CaptureMainContext();
            return new BaseRequstBuilder(HttpMethod.Post);
        }

        /// <summary>Makes the view the current one: tips show on it until it is popped.</summary>
        public void InitHttp(Control view)
        {
            lock (views)
            {
                views.Remove(view);
                views.Add(view);
            }
        }

        /// <summary>The view is closing: it is no longer the place for tips.</summary>
        public void PopView(Control view)
        {
            lock (views)
            {
                views.Remove(view);
            }
        }

        /// <summary>The current view, else the main window.</summary>
        public Control GetControl()
        {
            lock (views)
            {
                views.RemoveAll(v => v.IsDisposed);
                if (views.Count > 0)
                {
                    return views[views.Count - 1];
                }
            }
            return MainForm();
        }

        /// <summary>The open window of this type (or a subtype), or null.</summary>
        public FrmBase FindFrm(Type type)
        {
            return Application.OpenForms.OfType<FrmBase>().FirstOrDefault(f => type.IsInstanceOfType(f) && !f.IsDisposed);
        }

        /// <summary>Runs the method on the UI thread and waits for it.</summary>
        public void MainInvoke(Delegate method, params object[] args)
        {
            Form main = MainForm();
            if (main != null && main.IsHandleCreated)
            {
                if (main.InvokeRequired)
                {
                    main.Invoke(method, args);
                }
                else
                {
                    method.DynamicInvoke(args);
                }
            }
            else
            {
                Applicate.SyncMainContext.Send(_ => method.DynamicInvoke(args), null);
            }
        }

        /// <summary>Shows a short tip on the current window (logged when none is open).</summary>
        public void ShowTip(string text, bool center = false)
        {
            OnUiThread(() =>
            {
                FrmBase frm = TipForm(false);
                if (frm != null)
                {
                    frm.ShowTip(text, center);
                }
                else
                {
                    // no window to show a tip on (between windows): it is only logged
                    LogUtils.Log("tip: " + text);
                }
            });
        }

        /// <summary>Asks the user to confirm; onMain: on the main window instead of the current one.</summary>
        public bool ShowPromptBox(string text, bool onMain = false)
        {
            bool result = false;
            OnUiThread(() =>
            {
                FrmBase frm = TipForm(onMain);
                result = frm != null ? frm.ShowPromptBox(text) : MessageBox.Show(text, "", MessageBoxButtons.OKCancel) == DialogResult.OK;
            });
            return result;
        }

        private void OnUiThread(Action action)
        {
            Form main = MainForm();
            if (main != null && main.IsHandleCreated && main.InvokeRequired)
            {
                main.Invoke(action);
            }
            else
            {
                action();
            }
        }

        private static Form MainForm()
        {
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => !f.IsDisposed);
        }

        private FrmBase TipForm(bool onMain)
        {
            if (!onMain)
            {
                if (GetControl()?.FindForm() is FrmBase current && current.Visible)
                {
                    return current;
                }
                if (Form.ActiveForm is FrmBase active)
                {
                    return active;
                }
            }
            return Application.OpenForms.OfType<FrmBase>().FirstOrDefault(f => !f.IsDisposed && f.Visible);
        }
    }

    /// <summary>Collects a request: address, parameters and error handling; Build makes it sendable.</summary>
    public class BaseRequstBuilder
    {
        private readonly HttpMethod method;
        private readonly Dictionary<string, string> parameters = new Dictionary<string, string>();
        private string url;
        private bool noErrorTip;
        private bool noEncrypt;
        private Action<int, string> errorListener;

        internal BaseRequstBuilder(HttpMethod method)
        {
            this.method = method;
        }

        public BaseRequstBuilder Url(string url)
        {
            this.url = url;
            return this;
        }

        public BaseRequstBuilder AddParams(string key, string value)
        {
            parameters[key] = value;
            return this;
        }

        public BaseRequstBuilder AddParams(Dictionary<string, string> values)
        {
            foreach (var pair in values)
            {
                parameters[pair.Key] = pair.Value;
            }
            return this;
        }

        /// <summary>Failures show no tip (the error listener or the callback handles them).</summary>
        public BaseRequstBuilder NoErrorTip()
        {
            noErrorTip = true;
            return this;
        }

        /// <summary>A call to an outside service: no access_token is added.</summary>
        public BaseRequstBuilder IsNoEncrypt()
        {
            noEncrypt = true;
            return this;
        }

        public BaseRequstBuilder AddErrorListener(Action<int, string> listener)
        {
            errorListener = listener;
            return this;
        }

        public HttpRequestCall Build()
        {
            return Build(false);
        }

        /// <summary>
        /// beforeLogin = false: the session's access_token is added (unless the caller set one);
        /// true: a call made before sign-in, without a token.
        /// </summary>
        public HttpRequestCall Build(bool beforeLogin)
        {
            var values = new Dictionary<string, string>(parameters);
            if (!beforeLogin && !noEncrypt && !values.ContainsKey("access_token") && Applicate.Access_Token != null)
            {
                values["access_token"] = Applicate.Access_Token;
            }
            return new HttpRequestCall(method, url, values, noErrorTip, errorListener);
        }
    }

    /// <summary>
    /// A built request. On failure (no reply, or resultCode other than 1) the error listener gets
    /// (code, resultMsg) when one is set, otherwise the callback gets false; unless NoErrorTip,
    /// the error is also shown as a tip. Network failures have code -1.
    /// </summary>
    public class HttpRequestCall
    {
        private readonly HttpMethod method;
        private readonly string url;
        private readonly Dictionary<string, string> parameters;
        private readonly bool noErrorTip;
        private Action<int, string> errorListener;

        internal HttpRequestCall(HttpMethod method, string url, Dictionary<string, string> parameters, bool noErrorTip, Action<int, string> errorListener)
        {
            this.method = method;
            this.url = url;
            this.parameters = parameters;
            this.noErrorTip = noErrorTip;
            this.errorListener = errorListener;
        }

        public HttpRequestCall AddErrorListener(Action<int, string> listener)
        {
            errorListener = listener;
            return this;
        }

        /// <summary>Hands on the reply's data object as a dictionary (a data that is no object comes as {"data": value}); no callback: fire and forget.</summary>
        public void Execute(Action<bool, Dictionary<string, object>> callback = null)
        {
            Run(true, body =>
            {
                JToken data = body["data"];
                if (data is JObject obj)
                {
                    return obj.ToObject<Dictionary<string, object>>();
                }
                var result = new Dictionary<string, object>();
                if (data != null && data.Type != JTokenType.Null)
                {
                    result["data"] = data is JValue value ? value.Value : data;
                }
                return result;
            }, callback);
        }

        /// <summary>Hands on the reply's data, read as T.</summary>
        public void ExecuteJson<T>(Action<bool, T> callback)
        {
            Run(true, body =>
            {
                JToken data = body["data"];
                return data == null || data.Type == JTokenType.Null ? default(T) : data.ToObject<T>();
            }, callback);
        }

        /// <summary>Hands on the whole reply read as T, whatever its resultCode (also for outside services).</summary>
        public void ExecuteModel<T>(Action<bool, T> callback)
        {
            Run(false, body => body.ToObject<T>(), callback);
        }

        /// <summary>Hands on the whole reply read as T, when resultCode is 1.</summary>
        public void ExecuteList<T>(Action<bool, T> callback)
        {
            Run(true, body => body.ToObject<T>(), callback);
        }

        private void Run<T>(bool checkCode, Func<JObject, T> read, Action<bool, T> callback)
        {
            SynchronizationContext context = SynchronizationContext.Current ?? Applicate.MainContextOrNull;
            Task.Run(async () =>
            {
                bool success = false;
                T result = default(T);
                int code = -1;
                string msg;
                try
                {
                    using (HttpResponseMessage response = await HttpUtils.Client.SendAsync(CreateRequest()))
                    {
                        string text = await response.Content.ReadAsStringAsync();
                        JObject body;
                        try
                        {
                            body = JObject.Parse(text);
                        }
                        catch (Exception) when (!response.IsSuccessStatusCode)
                        {
                            throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
                        }
                        code = body.Value<int?>("resultCode") ?? (response.IsSuccessStatusCode ? 1 : (int)response.StatusCode);
                        msg = body.Value<string>("resultMsg");
                        if (!checkCode || code == 1)
                        {
                            result = read(body);
                            success = true;
                        }
                    }
                }
                catch (Exception e)
                {
                    code = -1;
                    msg = LanguageXmlUtils.GetValue("network_error", "网络异常") + ": " + e.Message;
                    LogUtils.Error("http " + url + ": " + e.Message);
                }
                Deliver(context, () =>
                {
                    if (success)
                    {
                        callback?.Invoke(true, result);
                        return;
                    }
                    if (errorListener != null)
                    {
                        errorListener(code, msg);
                    }
                    else
                    {
                        callback?.Invoke(false, default(T));
                    }
                    if (!noErrorTip && !string.IsNullOrEmpty(msg))
                    {
                        HttpUtils.Instance.ShowTip(msg);
                    }
                });
            });
        }

        private HttpRequestMessage CreateRequest()
        {
            // System.Net's encoder: System.Web's reads Mono's web configuration, whose first reads race between threads.
            string query = string.Join("&", parameters.Select(p => WebUtility.UrlEncode(p.Key) + "=" + WebUtility.UrlEncode(p.Value ?? "")));
            if (method == HttpMethod.Post)
            {
                return new HttpRequestMessage(method, url) { Content = new StringContent(query, Encoding.UTF8, "application/x-www-form-urlencoded") };
            }
            string full = query.Length == 0 ? url : url + (url.Contains("?") ? "&" : "?") + query;
            return new HttpRequestMessage(method, full);
        }

        private static void Deliver(SynchronizationContext context, Action action)
        {
            if (context != null)
            {
                context.Post(_ => action(), null);
                return;
            }
            try
            {
                action();
            }
            catch (Exception e)
            {
                LogUtils.Error("http callback: " + e);
            }
        }
    }
}
