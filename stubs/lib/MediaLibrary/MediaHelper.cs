// Stand-in for the capture devices of MediaLibrary (a camera and a microphone can't be had here): it lists one stand-in camera and one stand-in microphone; a test may set the lists (e.g. empty) to reach the no-device branches.
using System.Collections.Generic;
using System.Linq;
using MediaLibrary.Utils;

namespace MediaLibrary
{
    public static class MediaHelper
    {
        /// <summary>
        /// Size of the stand-in camera's frames.
        /// </summary>
        public static readonly Resolution FrameSize = new Resolution(640, 480);

        public static List<DeviceInfo> Cameras { get; set; } = new List<DeviceInfo> { new DeviceInfo("Stand-in camera", "stand-in:camera:0") };

        public static List<DeviceInfo> Microphones { get; set; } = new List<DeviceInfo> { new DeviceInfo("Stand-in microphone", "stand-in:microphone:0") };

        /// <summary>
        /// The camera and microphone chosen for recording or a live stream (by Name).
        /// </summary>
        public static string video_name;
        public static string audio_name;

        public static List<DeviceInfo> GetInputCamera()
        {
            return new List<DeviceInfo>(Cameras ?? new List<DeviceInfo>());
        }

        public static List<DeviceInfo> GetInputAudio()
        {
            return new List<DeviceInfo>(Microphones ?? new List<DeviceInfo>());
        }

        public static bool ExistCameraDevice()
        {
            return GetInputCamera().Count > 0;
        }

        public static bool ExistAudioDevice()
        {
            return GetInputAudio().Count > 0;
        }

        /// <summary>
        /// The frame sizes of the camera with this id; empty for an unknown one.
        /// </summary>
        public static List<Resolution> GetCameraResolution(string monikerString)
        {
            var list = new List<Resolution>();
            if (GetInputCamera().Any(d => d.MonikerString == monikerString))
            {
                list.Add(FrameSize);
            }
            return list;
        }

        internal static DeviceInfo FindCamera(string name)
        {
            return GetInputCamera().FirstOrDefault(d => d.Name == name || d.EntireName() == name);
        }
    }
}
