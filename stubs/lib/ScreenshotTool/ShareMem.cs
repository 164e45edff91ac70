// Replacement of ScreenshotTool's shared memory: only the members the app calls. A named memory-mapped file; under Mono (no named maps across processes) one backed by a file in the temp folder.
using System;
using System.IO;
using System.IO.MemoryMappedFiles;

namespace ScreenshotTool
{
    public class ShareMem : IDisposable
    {
        private MemoryMappedFile map;
        private MemoryMappedViewAccessor view;

        /// <summary>
        /// Opens the segment of this name (creating it if missing) of size bytes; 0 = ok, 1 = failed.
        /// Any segment opened before is closed.
        /// </summary>
        public int Init(string name, int size)
        {
            Dispose();
            try
            {
                if (Type.GetType("Mono.Runtime") != null)
                {
                    string path = Path.Combine(Path.GetTempPath(), "sharemem_" + name);
                    map = MemoryMappedFile.CreateFromFile(path, FileMode.OpenOrCreate, null, size);
                }
                else
                {
                    map = MemoryMappedFile.CreateOrOpen(name, size);
                }
                view = map.CreateViewAccessor(0, size);
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine("ShareMem.Init: " + e.Message);
                Dispose();
                return 1;
            }
        }

        /// <summary>
        /// Writes length bytes of data at offset in the segment; 0 = ok, 1 = failed.
        /// </summary>
        public int Write(byte[] data, int offset, int length)
        {
            if (view == null)
            {
                return 1;
            }
            view.WriteArray(offset, data, 0, length);
            return 0;
        }

        /// <summary>
        /// Reads length bytes from offset in the segment into data; 0 = ok, 1 = failed.
        /// </summary>
        public int Read(ref byte[] data, int offset, int length)
        {
            if (view == null)
            {
                return 1;
            }
            view.ReadArray(offset, data, 0, length);
            return 0;
        }

        public void Dispose()
        {
            view?.Dispose();
            map?.Dispose();
            view = null;
            map = null;
        }
    }
}
