using System;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Controls.SetControls;

namespace WinFrmTalk.View
{
    /// <summary>
    /// 设置: the settings window opened from the main window's left menu, hosting the general
    /// settings page (NewSetGeneral). Its tips and prompts are the page's (ShowTip, ShowPromptBox);
    /// the page closes it with btnCancel_Click after a language change.
    /// </summary>
    public class FrmSet : FrmBase
    {
        private readonly NewSetGeneral setGeneral;

        public FrmSet()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.FromArgb(242, 242, 242);
            Font = Applicate.myFont;
            Text = LanguageXmlUtils.GetValue("settings", "设置");
            setGeneral = new NewSetGeneral { FrmSet = this, Location = new Point(1, 40) };
            ClientSize = new Size(setGeneral.Width + 2, setGeneral.Height + 41);
            Controls.Add(setGeneral);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            setGeneral.LoadAvatar();
        }

        public void btnCancel_Click()
        {
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Messenger.Default.Unregister(setGeneral);
            base.OnFormClosed(e);
        }
    }
}
