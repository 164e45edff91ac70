using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;

namespace WinFrmTalk
{
    /// <summary>
    /// Downloads a file from a URL to a local path on a worker thread, then calls back on the
    /// thread that asked (the UI thread) with the local path, or with null when it failed.
    /// Requests for a path already being downloaded wait for that download.
    /// </summary>
    public static class HttpDownloader
    {
        private static readonly Dictionary<string, List<Action<string>>> running = new Dictionary<string, List<Action<string>>>();

        public static void DownloadFile(string url, string localPath, Action<string> callback)
        {
            SynchronizationContext context = UiThread.Capture();
            Action<string> done = path => UiThread.Post(context, () => callback?.Invoke(path));
            if (UIUtils.IsNull(url) || UIUtils.IsNull(localPath))
            {
                done(null);
                return;
            }
            lock (running)
            {
                if (running.TryGetValue(localPath, out List<Action<string>> waiting))
                {
                    waiting.Add(done);
                    return;
                }
                running[localPath] = new List<Action<string>> { done };
            }
            ThreadPool.QueueUserWorkItem(_ => Finish(localPath, Fetch(url, localPath)));
        }

        // Copies a local file or downloads a remote one to localPath; returns localPath or null.
        private static string Fetch(string url, string localPath)
        {
            string temp = localPath + ".part";
            try
            {
                string dir = Path.GetDirectoryName(localPath);
                if (!string.IsNullOrEmpty(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                if (File.Exists(url))
                {
                    if (!string.Equals(Path.GetFullPath(url), Path.GetFullPath(localPath)))
                    {
                        File.Copy(url, localPath, true);
                    }
                    return localPath;
                }
                using (var client = new WebClient())
                {
                    client.DownloadFile(url, temp);
                }
                if (File.Exists(localPath))
                {
                    File.Delete(localPath);
                }
                File.Move(temp, localPath);
                return localPath;
            }
            catch (Exception e)
            {
                LogUtils.Log("download failed " + url + ": " + e.Message);
                try
                {
                    File.Delete(temp);
                }
                catch (Exception)
                {
                    // nothing left to clean
                }
                return null;
            }
        }

        private static void Finish(string localPath, string result)
        {
            List<Action<string>> waiting;
            lock (running)
            {
                waiting = running[localPath];
                running.Remove(localPath);
            }
            foreach (Action<string> done in waiting)
            {
                done(result);
            }
        }
    }

    /// <summary>
    /// Hands work from worker threads back to the UI thread of the caller.
    /// </summary>
    internal static class UiThread
    {
        internal static SynchronizationContext Capture()
        {
            return SynchronizationContext.Current ?? Applicate.SyncMainContext;
        }

        internal static void Post(SynchronizationContext context, Action action)
        {
            SendOrPostCallback run = _ =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    // a callback whose control went away must not take the program down
                    LogUtils.Log("callback failed: " + e);
                }
            };
            if (context == null)
            {
                run(null);
            }
            else
            {
                context.Post(run, null);
            }
        }
    }
}
