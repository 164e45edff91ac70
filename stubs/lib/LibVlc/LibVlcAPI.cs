// Stand-in for libVLC's C API (the player library can't be had here): no video is decoded or drawn; a player keeps the media it is given, its length (read from an MP4/MOV file's header), the position it is told and its volume, and whether it was told to play.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace WinFrmTalk
{
    public static class LibVlcAPI
    {
        private class Media
        {
            public string Path;
            public long Length;
        }

        private class Player
        {
            public Media Media;
            public long Time;
            public int Volume = 100;
            public bool Playing;
            public bool FullScreen;
        }

        private static readonly Dictionary<IntPtr, object> handles = new Dictionary<IntPtr, object>();
        private static int next;

        public static IntPtr libvlc_new(string[] args)
        {
            return Add(new object());
        }

        public static IntPtr libvlc_media_player_new(IntPtr instance)
        {
            return Add(new Player());
        }

        public static void libvlc_media_player_set_hwnd(IntPtr player, int hwnd)
        {
        }

        public static IntPtr libvlc_media_new_path(IntPtr instance, string path)
        {
            return File.Exists(path) ? Add(new Media { Path = path }) : IntPtr.Zero;
        }

        /// <summary>Reads the length from the file's movie header (mvhd), when there is one.</summary>
        public static void libvlc_media_parse(IntPtr media)
        {
            if (Get(media) is Media m)
            {
                try
                {
                    using (var reader = new BinaryReader(File.OpenRead(m.Path)))
                    {
                        m.Length = MovieLength(reader, reader.BaseStream.Length);
                    }
                }
                catch (IOException)
                {
                    m.Length = 0;
                }
            }
        }

        /// <summary>The length in ms of a media, or of a player's media.</summary>
        public static long libvlc_media_get_duration(IntPtr handle)
        {
            object o = Get(handle);
            return (o as Media)?.Length ?? (o as Player)?.Media?.Length ?? -1;
        }

        public static void libvlc_media_player_set_media(IntPtr player, IntPtr media)
        {
            if (Get(player) is Player p)
            {
                p.Media = Get(media) as Media;
                p.Time = 0;
            }
        }

        public static void libvlc_media_release(IntPtr media)
        {
            lock (handles)
            {
                handles.Remove(media);
            }
        }

        public static void libvlc_media_player_play(IntPtr player)
        {
            Do(player, p => p.Playing = p.Media != null);
        }

        public static void libvlc_media_player_pause(IntPtr player)
        {
            Do(player, p => p.Playing = false);
        }

        public static void libvlc_media_player_stop(IntPtr player)
        {
            Do(player, p =>
            {
                p.Playing = false;
                p.Time = 0;
            });
        }

        public static void libvlc_media_player_release(IntPtr player)
        {
            libvlc_media_release(player);
        }

        public static long libvlc_media_player_get_time(IntPtr player)
        {
            return (Get(player) as Player)?.Time ?? -1;
        }

        public static void libvlc_media_player_set_time(IntPtr player, long time)
        {
            Do(player, p => p.Time = Math.Max(0, time));
        }

        public static int libvlc_audio_get_volume(IntPtr player)
        {
            return (Get(player) as Player)?.Volume ?? -1;
        }

        public static void libvlc_audio_set_volume(IntPtr player, int volume)
        {
            Do(player, p => p.Volume = Math.Max(0, Math.Min(200, volume)));
        }

        public static void libvlc_set_fullscreen(IntPtr player, int fullscreen)
        {
            Do(player, p => p.FullScreen = fullscreen != 0);
        }

        private static IntPtr Add(object o)
        {
            lock (handles)
            {
                var handle = new IntPtr(++next);
                handles[handle] = o;
                return handle;
            }
        }

        private static object Get(IntPtr handle)
        {
            lock (handles)
            {
                handles.TryGetValue(handle, out object o);
                return o;
            }
        }

        private static void Do(IntPtr player, Action<Player> action)
        {
            if (Get(player) is Player p)
            {
                action(p);
            }
        }

        // moov > mvhd: version, flags, times, then timescale and duration
        private static long MovieLength(BinaryReader r, long end)
        {
            Stream s = r.BaseStream;
            while (s.Position + 8 <= end)
            {
                long start = s.Position;
                long size = ReadUInt(r, 4);
                string type = Encoding.ASCII.GetString(r.ReadBytes(4));
                long boxEnd = size == 1 ? start + ReadUInt(r, 8) : size == 0 ? end : start + size;
                if (type == "moov")
                {
                    return MovieLength(r, boxEnd);
                }
                if (type == "mvhd")
                {
                    int version = r.ReadByte();
                    s.Position += 3 + (version == 1 ? 16 : 8);
                    long scale = ReadUInt(r, 4), duration = ReadUInt(r, version == 1 ? 8 : 4);
                    return scale > 0 ? duration * 1000 / scale : 0;
                }
                if (boxEnd <= start)
                {
                    break;
                }
                s.Position = boxEnd;
            }
            return 0;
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
