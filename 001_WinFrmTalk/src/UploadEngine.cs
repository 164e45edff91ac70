using System;
using System.Collections.Generic;

namespace WinFrmTalk
{
    /// <summary>
    /// The uploads of this session by id (a message id, or a new one): From registers one, Get
    /// finds it again while it has not ended (a bubble built anew re-attaches to it).
    /// </summary>
    public class UploadEngine
    {
        private readonly Dictionary<string, UploadFileBuild> uploads = new Dictionary<string, UploadFileBuild>();

        public static UploadEngine Instance { get; } = new UploadEngine();

        private UploadEngine()
        {
        }

        public UploadFileBuild From(string filePath, string id = null)
        {
            var upload = new UploadFileBuild(filePath, UIUtils.IsNull(id) ? Guid.NewGuid().ToString("N") : id);
            lock (uploads)
            {
                uploads[upload.Id] = upload;
            }
            return upload;
        }

        public UploadFileBuild Get(string id)
        {
            lock (uploads)
            {
                return id != null && uploads.TryGetValue(id, out UploadFileBuild upload) ? upload : null;
            }
        }

        internal void Remove(UploadFileBuild upload)
        {
            lock (uploads)
            {
                if (Get(upload.Id) == upload)
                {
                    uploads.Remove(upload.Id);
                }
            }
        }
    }
}
