// Replacement of the DownxLibrary download request: only the members the app calls. Downloads over HTTP into FilePath + ".tmp" (resumed with a Range request after a pause), then moves it to FilePath.
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace DownxLibrary.Down.Request
{
    public class DownRequest
    {
        private readonly Downloader owner;
        private Action<int> progressAction;
        private Action<string> speedAction;
        private Action<bool, string> doneAction;
        private SynchronizationContext context;
        private int generation;
        private int running;
        private readonly object fileLock = new object();
        private int progress;

        internal DownRequest(string url, Downloader owner)
        {
            Url = url;
            this.owner = owner;
        }

        public string Url { get; }

        /// <summary>
        /// Where the file is saved; null until SavePath or StartDown sets it.
        /// </summary>
        public string FilePath { get; private set; }

        public DownState DownState { get; private set; } = DownState.Wait;

        public bool IsPaused => DownState == DownState.Paused;

        public int GetProgress()
        {
            return progress;
        }

        public DownRequest SavePath(string path)
        {
            FilePath = path;
            return this;
        }

        /// <summary>
        /// Progress in percent (0..100), raised on the thread that called StartDown.
        /// </summary>
        public DownRequest DownProgress(Action<int> action)
        {
            progressAction = action;
            return this;
        }

        /// <summary>
        /// Bytes per second as text like "1.2 MB", raised about once a second.
        /// </summary>
        public DownRequest DownSpeed(Action<string> action)
        {
            speedAction = action;
            return this;
        }

        /// <summary>
        /// Starts (or resumes) the download; on a running one only the callback is replaced.
        /// The callback gets (true, path) on success and (false, null) on failure; a pause or
        /// a cancel does not call it.
        /// </summary>
        public void StartDown(Action<bool, string> action)
        {
            doneAction = action;
            context = SynchronizationContext.Current;
            if (string.IsNullOrEmpty(FilePath))
            {
                string name = Uri.TryCreate(Url, UriKind.Absolute, out Uri uri) ? Path.GetFileName(uri.LocalPath) : null;
                FilePath = Path.Combine(Path.GetTempPath(), string.IsNullOrEmpty(name) ? Url.GetHashCode().ToString("x") : name);
            }
            lock (this)
            {
                if (DownState == DownState.Downloading)
                {
                    return;
                }
                DownState = DownState.Downloading;
                int gen = ++generation;
                running++;
                Task.Run(() => Run(gen));
            }
        }

        public void Pause()
        {
            lock (this)
            {
                if (DownState == DownState.Downloading)
                {
                    generation++;
                    DownState = DownState.Paused;
                }
            }
        }

        /// <summary>
        /// Stops the download, deletes the partial file and forgets the request.
        /// </summary>
        public void Cancel()
        {
            lock (this)
            {
                generation++;
                DownState = DownState.Cancelled;
                if (running == 0)
                {
                    DeletePartial();
                }
            }
            owner.Remove(this);
        }

        private void Run(int gen)
        {
            lock (fileLock) // a resumed download waits until the paused one has let go of the file
            {
                Download(gen);
            }
        }

        private void Download(int gen)
        {
            string temp = FilePath + ".tmp";
            bool ok = false;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
                long offset = File.Exists(temp) ? new FileInfo(temp).Length : 0;
                var request = (HttpWebRequest)WebRequest.Create(Url);
                request.Timeout = 30000;
                request.ReadWriteTimeout = 30000;
                if (offset > 0)
                {
                    request.AddRange(offset);
                }
                using (var response = (HttpWebResponse)request.GetResponse())
                using (var input = response.GetResponseStream())
                {
                    if (response.StatusCode != HttpStatusCode.PartialContent)
                    {
                        offset = 0; // the server sends the whole file
                    }
                    long total = response.ContentLength < 0 ? -1 : response.ContentLength + offset;
                    using (var output = new FileStream(temp, offset > 0 ? FileMode.Append : FileMode.Create))
                    {
                        byte[] buffer = new byte[64 * 1024];
                        long done = offset, lastBytes = offset;
                        DateTime lastTime = DateTime.Now;
                        int read;
                        while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            if (gen != generation)
                            {
                                request.Abort(); // paused or cancelled
                                return;
                            }
                            output.Write(buffer, 0, read);
                            done += read;
                            int percent = total > 0 ? (int)(done * 100 / total) : 0;
                            if (percent != progress)
                            {
                                progress = percent;
                                Post(() => progressAction?.Invoke(percent));
                            }
                            double seconds = (DateTime.Now - lastTime).TotalSeconds;
                            if (seconds >= 1)
                            {
                                string speed = FormatSize((done - lastBytes) / seconds);
                                Post(() => speedAction?.Invoke(speed));
                                lastTime = DateTime.Now;
                                lastBytes = done;
                            }
                        }
                    }
                }
                if (File.Exists(FilePath))
                {
                    File.Delete(FilePath);
                }
                File.Move(temp, FilePath);
                ok = true;
            }
            catch (Exception e)
            {
                Console.WriteLine("Download failed: " + Url + " " + e.Message);
            }
            finally
            {
                Finish(gen, ok);
            }
        }

        private void Finish(int gen, bool ok)
        {
            lock (this)
            {
                running--;
                if (DownState == DownState.Cancelled)
                {
                    DeletePartial();
                }
                if (gen != generation)
                {
                    return;
                }
                DownState = ok ? DownState.Completed : DownState.Failed;
                if (ok)
                {
                    progress = 100;
                }
                else
                {
                    DeletePartial();
                }
            }
            owner.Remove(this);
            string path = ok ? FilePath : null;
            Post(() => doneAction?.Invoke(ok, path));
        }

        private void DeletePartial()
        {
            try
            {
                if (FilePath != null && File.Exists(FilePath + ".tmp"))
                {
                    File.Delete(FilePath + ".tmp");
                }
            }
            catch (IOException)
            {
            }
        }

        private void Post(Action action)
        {
            if (context != null)
            {
                context.Post(_ => action(), null);
            }
            else
            {
                action();
            }
        }

        private static string FormatSize(double bytes)
        {
            string[] units = { "B", "KB", "MB", "GB" };
            int i = 0;
            while (bytes >= 1024 && i < units.Length - 1)
            {
                bytes /= 1024;
                i++;
            }
            return bytes.ToString("0.#") + " " + units[i];
        }
    }
}
