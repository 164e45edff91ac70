using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Controls;
using WinFrmTalk.Helper;

namespace WinFrmTalk.View
{
    /// <summary>
    /// A small player window for a voice clip of a record row (userVoiceplayer1 plays it). The
    /// clip stops when the window closes; with SetAutoClose it closes once it loses the focus.
    /// </summary>
    public class FrmvoiceTest : FrmBase
    {
        public UserVoiceplayer userVoiceplayer1;

        public FrmvoiceTest()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            PushStack = false;
            BackColor = Color.White;
            Icon = Properties.Resources.Icon;
            Text = LanguageXmlUtils.GetValue("Voice", "语音");
            ClientSize = new Size(260, 90);
            userVoiceplayer1 = new UserVoiceplayer { Location = new Point(0, 40), Size = new Size(260, 50) };
            Controls.Add(userVoiceplayer1);
            FormClosed += (s, e) => StopPlay();
        }

        /// <summary>False when the system has no speakers to play through.</summary>
        public bool GetDevicde()
        {
            return MP3Player.GetCurrentSpeakerVolume() != -1;
        }

        public void StopPlay()
        {
            userVoiceplayer1.Stop();
        }

        public void SetAutoClose()
        {
            Deactivate += (s, e) => Close();
        }
    }
}
