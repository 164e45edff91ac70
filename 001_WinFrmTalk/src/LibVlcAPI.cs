/*
 * Declares entry points of the native libVLC library for platform invoke, with a few managed
 * overloads that adapt argument types. Every handle comes back as an IntPtr owned by the caller
 * and is given back with the matching release call. The usual order is: an instance from
 * libvlc_new, then a player from it, then media from a path on that instance attached with
 * set_media, then play, pause, stop or seek. Native calls run on the calling thread, and nothing
 * here checks a handle before passing it on.
 */
using System;
using System.Runtime.InteropServices;

namespace WinFrmTalk
{
    /// <summary>
    /// libVLC's C API, version 3 (libvlc.dll on Windows; libvlc.so from Debian's libvlc-dev and
    /// libvlc5 elsewhere): the calls VlcPlayer makes. Times are in milliseconds, the volume in percent.
    /// </summary>
    public static class LibVlcAPI
    {
        /// <summary>
        /// The name has no extension, so the runtime looks for the platform's file name for it,
        /// such as libvlc.dll or libvlc.so.
        /// </summary>
        private const string LibVlc = "libvlc";

        /// <summary>
        /// Private, with its EntryPoint spelled out, so the public overload of the same name can
        /// take only the array. The strings are marshalled as an array of C strings.
        /// </summary>
        [DllImport(LibVlc, EntryPoint = "libvlc_new")]
        private static extern IntPtr libvlc_new(int argc, string[] argv);

        /// <summary>A libVLC instance started with these command-line options.</summary>
        public static IntPtr libvlc_new(string[] args)
        {
            // argc comes from the array's length, so a null array throws before any native call,
            // and an empty one starts an instance with default options.
            return libvlc_new(args.Length, args);
        }

        [DllImport(LibVlc)]
        public static extern IntPtr libvlc_media_player_new(IntPtr instance);

        /// <summary>
        /// Private native form. The public overload below turns an int window handle into a
        /// pointer-sized value.
        /// </summary>
        [DllImport(LibVlc, EntryPoint = "libvlc_media_player_set_hwnd")]
        private static extern void libvlc_media_player_set_hwnd(IntPtr player, IntPtr drawable);

        /// <summary>The window (a Windows HWND) the video is drawn in.</summary>
        public static void libvlc_media_player_set_hwnd(IntPtr player, int hwnd)
        {
            libvlc_media_player_set_hwnd(player, new IntPtr(hwnd));
        }

        /// <summary>The window (an X11 window id) the video is drawn in.</summary>
        [DllImport(LibVlc)]
        public static extern void libvlc_media_player_set_xwindow(IntPtr player, uint drawable);

        /// <summary>
        /// UTF8 marshalling hands libVLC the path bytes as UTF-8, so non-ASCII file names survive.
        /// A null handle comes back when no media can be made.
        /// </summary>
        [DllImport(LibVlc)]
        public static extern IntPtr libvlc_media_new_path(IntPtr instance, [MarshalAs(UnmanagedType.LPUTF8Str)] string path);

        /// <summary>
        /// Reads the media's metadata first, so the duration asked for next can be known.
        /// </summary>
        [DllImport(LibVlc)]
        public static extern void libvlc_media_parse(IntPtr media);

        [DllImport(LibVlc)]
        public static extern long libvlc_media_get_duration(IntPtr media);

        [DllImport(LibVlc)]
        public static extern void libvlc_media_player_set_media(IntPtr player, IntPtr media);

        [DllImport(LibVlc)]
        public static extern void libvlc_media_release(IntPtr media);

        /// <summary>
        /// Returns 0 when playback starts and -1 on error.
        /// </summary>
        [DllImport(LibVlc)]
        public static extern int libvlc_media_player_play(IntPtr player);

        [DllImport(LibVlc)]
        public static extern void libvlc_media_player_pause(IntPtr player);

        [DllImport(LibVlc)]
        public static extern void libvlc_media_player_stop(IntPtr player);

        [DllImport(LibVlc)]
        public static extern void libvlc_media_player_release(IntPtr player);

        /// <summary>
        /// Nonzero while playing, 0 otherwise.
        /// </summary>
        [DllImport(LibVlc)]
        public static extern int libvlc_media_player_is_playing(IntPtr player);

        [DllImport(LibVlc)]
        public static extern long libvlc_media_player_get_length(IntPtr player);

        [DllImport(LibVlc)]
        public static extern long libvlc_media_player_get_time(IntPtr player);

        [DllImport(LibVlc)]
        public static extern void libvlc_media_player_set_time(IntPtr player, long time);

        [DllImport(LibVlc)]
        public static extern int libvlc_audio_get_volume(IntPtr player);

        /// <summary>
        /// Volume in percent; returns 0 on success and -1 otherwise.
        /// </summary>
        [DllImport(LibVlc)]
        public static extern int libvlc_audio_set_volume(IntPtr player, int volume);

        /// <summary>
        /// Any nonzero flag turns full screen on, and 0 turns it off.
        /// </summary>
        [DllImport(LibVlc)]
        public static extern void libvlc_set_fullscreen(IntPtr player, int fullscreen);
    }
}
