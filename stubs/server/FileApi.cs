// Replacement of the chat service's server: file upload (POST multipart upload/file -> data {url}) and the downloads the app's downloaders and avatar loaders ask for (files/..., avatar/..., avatar_group/...: 404 for a path nothing was stored at).
using System.IO;

namespace ImServer
{
    public static class FileApi
    {
        public static void Register(Server server)
        {
            // The token comes in the multipart fields, which the router reads like form fields.
            server.Route("upload/file", Upload);
            server.PublicPrefix("files/", Download);
            server.PublicPrefix("avatar/", Download);
            server.PublicPrefix("avatar_group/", Download);
        }

        private static object Upload(Request r)
        {
            if (r.File == null)
            {
                throw new ApiError(1010101, "missing parameter file");
            }
            return new { url = Url(r, r.Store.SaveFile(r.File.Name, r.File.Data)) };
        }

        /// <summary>The address a stored file (its path from Store.SaveFile) is served at.</summary>
        internal static string Url(Request r, string served)
        {
            int slash = served.LastIndexOf('/');
            return r.Server.BaseUrl + served.Substring(0, slash + 1) + System.Uri.EscapeDataString(served.Substring(slash + 1));
        }

        private static object Download(Request r)
        {
            string local = r.Store.FindFile(r.Path);
            if (local == null)
            {
                throw new ApiError(404, "not found", 404);
            }
            return new FileInfo(local);
        }
    }
}
