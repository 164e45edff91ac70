using System;
using Microsoft.Win32;

namespace WinFrmTalk.Meeting
{
    /// <summary>
    /// Whether the meeting page may use the camera and microphone. On Windows that is the user's
    /// privacy consent (HKCU ...\CapabilityAccessManager\ConsentStore\webcam and microphone: not
    /// "Deny"); other systems keep no such consent, so there it is granted.
    /// </summary>
    public class SelfPermission
    {
        private const string ConsentStore = @"Software\Microsoft\Windows\CurrentVersion\CapabilityAccessManager\ConsentStore\";

        public static SelfPermission Instance { get; } = new SelfPermission();

        private SelfPermission()
        {
        }

        /// <summary>Set by RequestOpenVideoPermission: the camera and microphone may be opened.</summary>
        public bool VideoPermission { get; private set; }

        public bool RequestOpenVideoPermission()
        {
            VideoPermission = Allowed("webcam") && Allowed("microphone");
            if (!VideoPermission)
            {
                LogUtils.Log("SelfPermission: the system denies this user the camera or microphone");
            }
            return VideoPermission;
        }

        private static bool Allowed(string capability)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return true;
            }
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ConsentStore + capability))
            {
                return !string.Equals(key?.GetValue("Value") as string, "Deny", StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
