using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.Meeting
{
    /// <summary>
    /// A walkie-talkie member's card at the cursor: name, when the member last took the floor
    /// and how long the member has talked in all. Closes when it loses focus.
    /// </summary>
    public class FrmMeetSpeechUser : FrmSuspension
    {
        private readonly Label tvName, tvLast, tvTotal;

        public FrmMeetSpeechUser()
        {
            BackColor = Color.White;
            ClientSize = new Size(200, 96);
            IsClose = true;
            TopMost = true;
            tvName = NewLabel(10, Applicate.myFont, Color.FromArgb(51, 51, 51));
            var small = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            tvLast = NewLabel(42, small, Color.Gray);
            tvTotal = NewLabel(66, small, Color.Gray);
        }

        private Label NewLabel(int y, Font font, Color color)
        {
            var label = new Label { Bounds = new Rectangle(14, y, ClientSize.Width - 28, 22), Font = font, ForeColor = color, AutoEllipsis = true };
            Controls.Add(label);
            return label;
        }

        /// <summary>user.lastTime and user.totalCount are in milliseconds.</summary>
        public void SetContentData(SpeechInfo user)
        {
            tvName.Text = user.nickName;
            tvLast.Text = LanguageXmlUtils.GetValue("last_speech", "最后发言") + ": " +
                (user.lastTime > 0 ? TimeUtils.FromatTime(user.lastTime / 1000, "HH:mm:ss") : LanguageXmlUtils.GetValue("not_speaking", "未发言"));
            tvTotal.Text = LanguageXmlUtils.GetValue("speech_duration", "发言时长") + ": " + TimeUtils.FromatCountdown((int)(user.totalCount / 1000));
        }
    }
}
