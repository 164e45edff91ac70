using System;
using System.Runtime.InteropServices;

namespace WinFrmTalk.Helper
{
    /// <summary>
    /// The speakers' state as the voice bubble asks it. On Windows it is read from the wave-out
    /// device (winmm); elsewhere (Mono) there is no such call and the player (System.Media's
    /// SoundPlayer) finds the sound device itself, so the answer is full volume.
    /// </summary>
    public static class MP3Player
    {
        [DllImport("winmm.dll")]
        private static extern int waveOutGetNumDevs();

        [DllImport("winmm.dll")]
        private static extern int waveOutGetVolume(IntPtr hwo, out uint volume);

        /// <summary>
        /// The speaker volume in percent (0..100), or -1 when there is no output device.
        /// </summary>
        public static int GetCurrentSpeakerVolume()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return 100;
            }
            try
            {
                if (waveOutGetNumDevs() == 0 || waveOutGetVolume(IntPtr.Zero, out uint volume) != 0)
                {
                    return -1;
                }
                // the low word is the left channel, 0..0xFFFF
                return (int)((volume & 0xFFFF) * 100 / 0xFFFF);
            }
            catch (Exception)
            {
                return -1;
            }
        }
    }
}
