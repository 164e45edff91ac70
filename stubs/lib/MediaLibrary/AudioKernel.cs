// Stand-in for MediaLibrary's microphone recording (no microphone here): a listed microphone records silence, which Stop writes as a .wav clip (16-bit mono PCM, 8000 samples a second) as long as the recording ran.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace MediaLibrary
{
    public class AudioKernel
    {
        private const int SampleRate = 8000;
        private string path;
        private DateTime start;

        public bool Recording { get; private set; }

        /// <summary>
        /// Starts recording the named microphone into a .wav clip at path; an unlisted name records
        /// nothing.
        /// </summary>
        public void Record(string deviceName, string path)
        {
            Stop();
            if (!MediaHelper.GetInputAudio().Any(d => d.Name == deviceName || d.EntireName() == deviceName))
            {
                return;
            }
            this.path = path;
            start = DateTime.Now;
            Recording = true;
        }

        /// <summary>
        /// Stops the recording and writes the clip.
        /// </summary>
        public void Stop()
        {
            if (!Recording)
            {
                return;
            }
            Recording = false;
            int bytes = (int)((DateTime.Now - start).TotalSeconds * SampleRate) * 2;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write(Encoding.ASCII.GetBytes("RIFF"));
                w.Write(36 + bytes);
                w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                w.Write(16);
                w.Write((short)1); // PCM
                w.Write((short)1); // mono
                w.Write(SampleRate);
                w.Write(SampleRate * 2);
                w.Write((short)2);
                w.Write((short)16);
                w.Write(Encoding.ASCII.GetBytes("data"));
                w.Write(bytes);
                w.Write(new byte[bytes]);
            }
        }
    }
}
