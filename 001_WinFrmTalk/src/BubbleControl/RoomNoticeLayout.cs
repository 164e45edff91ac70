/*
 * Shows a group notice bubble with a read-only rich text body, and forwards a click on any part as
 * a click on the whole control.
 */
using System.Windows.Forms;

namespace WinFrmTalk.BubbleControl
{
    public partial class RoomNoticeLayout : UserControl
    {
        public RoomNoticeLayout()
        {
            this.InitializeComponent();
            this.lblContent.SetReadMode();
            // Read mode and width-based wrapping are set before any text arrives, and then all
            // four children are wired to the same forwarder.
            BubbleLayout.BubbleUtils.WrapAtWidthWhenShown(this.lblContent);
            this.lblTitle.MouseClick += new MouseEventHandler(this.Notice_MouseDown);
            this.lblContent.MouseClick += new MouseEventHandler(this.Notice_MouseDown);
            this.lblDetail.MouseClick += new MouseEventHandler(this.Notice_MouseDown);
            this.lblLine.MouseClick += new MouseEventHandler(this.Notice_MouseDown);
        }
        //设置群公告内容
        internal void SetContent(string other, int height)
        {
            // The caller supplies the body height, because the text box has no scrollbars and is
            // not sized here.
            this.lblContent.Text = other;
            this.lblContent.Height = height;
        }

        //将事件传递给父级 Control_MouseDown不需处理
        private void Notice_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseClick(e);
        }
    }
}
