/*
 * Shows a card inviting the user to join a company, filled from a message by SetData_Company, and
 * reports left clicks on any child control through LeftClickAct. ChangeState switches the join
 * label between a blue clickable prompt and a grey joined notice, and the Paint handler draws a
 * rounded border around the card.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Properties;

namespace WinFrmTalk.Controls
{
    public partial class InvateComfirmPanel : UserControl
    {
        private Model.MessageObject msg_share;
        public InvateComfirmPanel()
        {
            InitializeComponent();
        }

        public Action LeftClickAct;

        public void SetData_Company(Model.MessageObject msg)
        {
            this.msg_share = msg;
            this.lblTitle.Text = "邀请你加入公司";
            this.lblTip.Text = msg.content;
            this.picImg.Image = Resources.ic_Company;
            // A message whose isDownload is 0 shows the active prompt; any other value, such as 1,
            // shows the joined state.
            this.ChangeState(msg.isDownload == 0);
        }

        public void ChangeState(bool active)
        {
            if (active)
            {
                this.lblInput.Text = "点击加入";
                this.lblInput.ForeColor = Color.FromArgb(18, 183, 245);
            }
            else
            {
                this.lblInput.Text = "已加入公司";
                this.lblInput.ForeColor = Color.Gainsboro;
            }
        }

        private void InputMeeting_Click(object sender, MouseEventArgs e)
        {
            // Clicks made before SetData_Company has supplied a message are ignored, as are
            // non-left clicks.
            if (e.Button != MouseButtons.Left || this.msg_share == null)
            {
                return;
            }
            if (this.LeftClickAct != null)
                LeftClickAct();
        }

        private void ShareMeetingPanel_Paint(object sender, PaintEventArgs e)
        {
            Pen normalPen = new Pen(Color.FromArgb(207, 219, 226));
            var path = EQControlManager.CreateRoundRectanglePath(5, Width - 1, Height - 1);
            e.Graphics.DrawPath(normalPen, path);
        }
    }
}
