// Stand-in for MediaLibrary's video frame grabber (no video decoder here): it reads the picture size from an MP4/MOV file's track header but writes no frame, so it always reports false.
using System;
using System.Drawing;
using System.IO;

namespace MediaLibrary.Kernel
{
    public static class FrameKernel
    {
        /// <summary>
        /// Would save the first frame of the video at path to outpath; here only size is filled
        /// (from a local MP4/MOV file) and false is returned, as no frame is written.
        /// </summary>
        public static bool GetVideoFrames(string path, string outpath, ref Size size)
        {
            try
            {
                if (File.Exists(path))
                {
                    using (var reader = new BinaryReader(File.OpenRead(path)))
                    {
                        size = FindSize(reader, reader.BaseStream.Length);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("GetVideoFrames: " + e.Message);
            }
            return false;
        }

        // Walks the boxes moov > trak > tkhd and returns the first track size that is not 0 x 0.
        private static Size FindSize(BinaryReader r, long end)
        {
            Stream s = r.BaseStream;
            while (s.Position + 8 <= end)
            {
                long start = s.Position;
                long length = ReadUInt(r, 4);
                string type = System.Text.Encoding.ASCII.GetString(r.ReadBytes(4));
                long boxEnd = length == 1 ? start + ReadUInt(r, 8) : length == 0 ? end : start + length;
                if (type == "moov" || type == "trak")
                {
                    Size found = FindSize(r, boxEnd);
                    if (!found.IsEmpty)
                    {
                        return found;
                    }
                }
                else if (type == "tkhd")
                {
                    int version = r.ReadByte();
                    s.Position += 3 + (version == 1 ? 84 : 72); // flags, then the fields before width
                    var size = new Size((int)(ReadUInt(r, 4) >> 16), (int)(ReadUInt(r, 4) >> 16));
                    if (size.Width > 0 && size.Height > 0)
                    {
                        return size;
                    }
                }
                if (boxEnd <= start)
                {
                    break;
                }
                s.Position = boxEnd;
            }
            return Size.Empty;
        }

        private static long ReadUInt(BinaryReader r, int bytes)
        {
            long v = 0;
            for (int i = 0; i < bytes; i++)
            {
                v = (v << 8) | r.ReadByte();
            }
            return v;
        }
    }
}
