using System;
using System.Drawing;
using System.Windows.Forms;
using BaseControls;

namespace WinFrmTalk.Media
{
    /// <summary>
    /// The short-video recorder (Mediax.OpenRecordVideo, from the chat toolbar's record button,
    /// which the toolbar keeps hidden). The camera here is MediaLibrary's stand-in, which records
    /// nothing: the window says that no camera recording is available, and videoInfo, which would
    /// get the recorded file's path, is never called.
    /// </summary>
    public class FrmRecordVideo : FrmBase
    {
        /// <summary>
        /// Gets the path of a recorded video.
        /// </summary>
        public Action<string> videoInfo;

        public FrmRecordVideo()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            Font = Applicate.myFont;
            ClientSize = new Size(320, 170);
            Text = LanguageXmlUtils.GetValue("tip_video", "录像");
            var label = new Label
            {
                AutoSize = false,
                Bounds = new Rectangle(20, 50, 280, 60),
                TextAlign = ContentAlignment.MiddleCenter,
                ForeColor = Color.FromArgb(51, 51, 51),
                Text = LanguageXmlUtils.GetValue("no_camera_recording", "没有可用的摄像头录像，无法录制视频")
            };
            var btnClose = new ButtonEx
            {
                Text = LanguageXmlUtils.GetValue("btn_ok", "确定"),
                Bounds = new Rectangle(220, 126, 80, 30),
                Raduis = 3,
                Cursor = Cursors.Hand,
                FillColor = Applicate.BackColor,
                EnterColor = Applicate.EnterColor,
                FrameColor = Applicate.FrameColor,
                ForeColor = Color.White
            };
            btnClose.Click += (s, e) => Close();
            Controls.Add(label);
            Controls.Add(btnClose);
        }
    }
}
