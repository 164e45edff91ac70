// Replacement of MediaLibrary.Utils' device description: only the members the app calls.
namespace MediaLibrary.Utils
{
    public class DeviceInfo
    {
        public DeviceInfo(string name, string monikerString)
        {
            Name = name;
            MonikerString = monikerString;
        }

        public string Name { get; }

        /// <summary>
        /// The device's unique id (what GetCameraResolution takes).
        /// </summary>
        public string MonikerString { get; }

        /// <summary>
        /// The name with the device id, telling apart devices of the same name.
        /// </summary>
        public string EntireName()
        {
            return Name + " (" + MonikerString + ")";
        }
    }

    public class Resolution
    {
        public Resolution(int frameWidth, int frameHeight)
        {
            FrameWidth = frameWidth;
            FrameHeight = frameHeight;
        }

        public int FrameWidth { get; }

        public int FrameHeight { get; }
    }
}
