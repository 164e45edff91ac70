// Replacement of the DownxLibrary downloader: only the members the app calls. One DownRequest per URL; real HTTP downloads.
using System;
using System.Collections.Generic;
using DownxLibrary.Down.Request;

namespace DownxLibrary
{
    public enum DownState
    {
        Wait,
        Downloading,
        Paused,
        Completed,
        Failed,
        Cancelled
    }

    public class Downloader
    {
        public static Downloader Instance { get; } = new Downloader();

        private readonly Dictionary<string, DownRequest> requests = new Dictionary<string, DownRequest>();

        /// <summary>
        /// The request of this URL: the running or paused one, else a new one.
        /// </summary>
        public DownRequest DownUrl(string url)
        {
            lock (requests)
            {
                if (!requests.TryGetValue(url, out DownRequest request))
                {
                    request = new DownRequest(url, this);
                    requests[url] = request;
                }
                return request;
            }
        }

        /// <summary>
        /// The running or paused request of this URL, or null.
        /// </summary>
        public DownRequest Get(string url)
        {
            lock (requests)
            {
                return url != null && requests.TryGetValue(url, out DownRequest request) ? request : null;
            }
        }

        internal void Remove(DownRequest request)
        {
            lock (requests)
            {
                if (requests.TryGetValue(request.Url, out DownRequest current) && current == request)
                {
                    requests.Remove(request.Url);
                }
            }
        }
    }
}
