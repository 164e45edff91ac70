/*
 * Records one voice clip per window. The constructor starts recording the given microphone into a
 * new .wav file and starts a 200 ms clock that shows the elapsed time as mm:ss. Send stops the
 * recorder, rounds the elapsed seconds, closes the window and then passes the path and seconds to
 * VoiceRecorded, but only if the file exists. Closing any other way reaches OnFormClosed while the
 * recorder is still recording, so it stops the recorder and deletes the file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BaseControls;
using MediaLibrary;

namespace WinFrmTalk.Media
{
    /// <summary>
    /// The voice recorder of the chat toolbar's 录音: from its opening it records the given
    /// microphone (MediaLibrary) into a .wav clip in the audio folder and shows the time; 发送 stops
    /// and hands the clip and its length in seconds to VoiceRecorded, 取消 (or closing) drops it.
    /// </summary>
    public class FrmRecordVoice : FrmBase
    {
        /// <summary>
        /// Gets the path of the recorded clip and its length in seconds.
        /// </summary>
        public Action<string, int> VoiceRecorded;

        private readonly AudioKernel recorder = new AudioKernel();
        private readonly Timer clock = new Timer { Interval = 200 };
        private readonly Label lblTime;
        /// <summary>
        /// The file name uses the milliseconds at which the form was created, so each window writes
        /// its own file.
        /// </summary>
        private readonly string path = AppDirectory.AudioFolderPath + "voice_" + TimeUtils.CurrentTimeMillis() + ".wav";
        /// <summary>
        /// Timing counts from the form's creation, just before Record is called in the constructor.
        /// Both the label and the length sent are measured from this point.
        /// </summary>
        private readonly DateTime start = DateTime.Now;

        public FrmRecordVoice(string microphone)
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            Font = Applicate.myFont;
            ClientSize = new Size(300, 160);
            Text = LanguageXmlUtils.GetValue("tip_record", "录音");
            lblTime = new Label
            {
                AutoSize = false,
                Bounds = new Rectangle(20, 50, 260, 50),
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font(Applicate.myFont.FontFamily, 20f, GraphicsUnit.Pixel),
                ForeColor = Color.FromArgb(51, 51, 51),
                Text = "00:00"
            };
            var btnSend = new ButtonEx
            {
                Text = LanguageXmlUtils.GetValue("btn_send", "发送"),
                Bounds = new Rectangle(110, 116, 80, 30),
                Raduis = 3,
                Cursor = Cursors.Hand,
                FillColor = Applicate.BackColor,
                EnterColor = Applicate.EnterColor,
                FrameColor = Applicate.FrameColor,
                ForeColor = Color.White
            };
            btnSend.Click += (s, e) => Send();
            var btnCancel = new ButtonEx
            {
                Text = LanguageXmlUtils.GetValue("btn_cancel", "取消"),
                Bounds = new Rectangle(200, 116, 80, 30),
                Raduis = 3,
                Cursor = Cursors.Hand,
                FillColor = Color.White,
                EnterColor = Color.FromArgb(240, 240, 240),
                FrameColor = Color.FromArgb(210, 210, 210),
                ForeColor = Color.FromArgb(51, 51, 51)
            };
            btnCancel.Click += (s, e) => Close();
            Controls.Add(lblTime);
            Controls.Add(btnSend);
            Controls.Add(btnCancel);
            clock.Tick += (s, e) =>
            {
                // Truncated, so 125.7 s shows as 125 s, which is "02:05".
                int seconds = (int)(DateTime.Now - start).TotalSeconds;
                lblTime.Text = string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
            };
            recorder.Record(microphone, path);
            clock.Start();
        }

        private void Send()
        {
            // Stopped before Close: OnFormClosed deletes the clip only while recorder.Recording
            // holds.
            recorder.Stop();
            // Rounded rather than truncated, so 2.6 s is sent as 3 even though the label showed
            // 00:02. A clip shorter than half a second is sent as 0.
            int seconds = (int)Math.Round((DateTime.Now - start).TotalSeconds);
            // The handler is read before Close and invoked after it, so the window is already
            // closed when the receiver gets the clip.
            Action<string, int> recorded = VoiceRecorded;
            Close();
            // If nothing was written, nothing is handed on.
            if (File.Exists(path))
            {
                recorded?.Invoke(path, seconds);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Disposed first so no tick updates lblTime while the form tears down.
            clock.Dispose();
            if (recorder.Recording)
            {
                // cancelled: the clip is dropped
                recorder.Stop();
                File.Delete(path);
            }
            base.OnFormClosed(e);
        }
    }
}
