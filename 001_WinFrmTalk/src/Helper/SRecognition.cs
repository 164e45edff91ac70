// Stand-in for an online cloud service (speech to text): it can't be had here, so no clip is sent
// anywhere and every recognition ends with no text (the reason is kept in Error and logged).
using System;
using System.IO;

namespace WinFrmTalk.Helper
{
    /// <summary>
    /// Speech to text of a .wav clip. BeginRec answers through RecognizeCompleted, later on the
    /// caller's (UI) thread; BaiduRecognition answers at once. The answer is "" when nothing was
    /// recognised, which the voice bubble shows as "content not recognised".
    /// </summary>
    public class SRecognition
    {
        private readonly string wavPath;

        public SRecognition(string wavPath)
        {
            this.wavPath = wavPath;
        }

        public event Action<string> RecognizeCompleted;

        /// <summary>
        /// Why the last recognition gave no text.
        /// </summary>
        public string Error { get; private set; }

        public void BeginRec()
        {
            var context = UiThread.Capture();
            string text = BaiduRecognition();
            // posted, so that a handler added right after BeginRec still gets it
            UiThread.Post(context, () => RecognizeCompleted?.Invoke(text));
        }

        public string BaiduRecognition()
        {
            if (!File.Exists(wavPath))
            {
                Error = "file not found: " + wavPath;
            }
            else if (!AppDataConst.EnabelBaiduAudio)
            {
                Error = "no speech recognition key configured";
            }
            else
            {
                Error = "the speech recognition service is not available";
            }
            LogUtils.Log("speech to text: " + Error);
            return "";
        }
    }
}
