using System;
using System.Runtime.InteropServices;

namespace WinFrmTalk
{
    /// <summary>
    /// The few Windows API calls the controls make. Off Windows (Mono) there is no such API: the
    /// library is not found, the caret stays and no window DC is given, so callers take their
    /// plain path.
    /// </summary>
    public static class APIUtils
    {
        private static readonly bool IsWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;

        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Auto)]
        private static extern IntPtr NativeLoadLibrary(string lpFileName);

        [DllImport("user32.dll", EntryPoint = "HideCaret")]
        private static extern bool NativeHideCaret(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "GetWindowDC")]
        private static extern IntPtr NativeGetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "ReleaseDC")]
        private static extern int NativeReleaseDC(IntPtr hWnd, IntPtr hDC);

        public static IntPtr LoadLibrary(string lpFileName)
        {
            return IsWindows ? NativeLoadLibrary(lpFileName) : IntPtr.Zero;
        }

        public static bool HideCaret(IntPtr hWnd)
        {
            return IsWindows && NativeHideCaret(hWnd);
        }

        public static IntPtr GetWindowDC(IntPtr hWnd)
        {
            return IsWindows ? NativeGetWindowDC(hWnd) : IntPtr.Zero;
        }

        public static int ReleaseDC(IntPtr hWnd, IntPtr hDC)
        {
            return IsWindows && hDC != IntPtr.Zero ? NativeReleaseDC(hWnd, hDC) : 0;
        }
    }
}
