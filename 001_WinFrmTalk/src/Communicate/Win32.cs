using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WinFrmTalk.Communicate
{
    /// <summary>
    /// Brings a window forward. On Windows through user32; elsewhere (Mono) only a window of this
    /// process can be reached, through its Form.
    /// </summary>
    public static class Win32
    {
        private static readonly bool IsWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;

        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern bool NativeSetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "ShowWindowAsync")]
        private static extern bool NativeShowWindowAsync(IntPtr hWnd, int nCmdShow);

        public static bool SetForegroundWindow(IntPtr hWnd)
        {
            if (IsWindows)
            {
                return NativeSetForegroundWindow(hWnd);
            }
            Form form = Control.FromHandle(hWnd) as Form;
            if (form == null)
            {
                return false;
            }
            form.Activate();
            form.BringToFront();
            return true;
        }

        /// <summary>
        /// nCmdShow as in user32: 0 hides, 2/6/7 minimize, 3 maximizes, others show normally.
        /// </summary>
        public static bool ShowWindowAsync(IntPtr hWnd, int nCmdShow)
        {
            if (IsWindows)
            {
                return NativeShowWindowAsync(hWnd, nCmdShow);
            }
            Form form = Control.FromHandle(hWnd) as Form;
            if (form == null)
            {
                return false;
            }
            form.BeginInvoke(new Action(() =>
            {
                switch (nCmdShow)
                {
                    case 0:
                        form.Hide();
                        break;
                    case 2:
                    case 6:
                    case 7:
                        form.WindowState = FormWindowState.Minimized;
                        break;
                    case 3:
                        form.Show();
                        form.WindowState = FormWindowState.Maximized;
                        break;
                    default:
                        form.Show();
                        if (form.WindowState == FormWindowState.Minimized)
                        {
                            form.WindowState = FormWindowState.Normal;
                        }
                        break;
                }
            }));
            return true;
        }
    }
}
