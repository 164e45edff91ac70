using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace WinFrmTalk.Deskpan
{
    /// <summary>
    /// The net-disk window: DeskpanMainLayout filling it. SetData opens it on the signed-in
    /// user's own drive (personal, type 2, which can switch to the organisation's); UserId tells
    /// whose drive an open window shows. Closing while files still upload asks first.
    /// </summary>
    public class FrmDeskpan : FrmBase
    {
        private readonly DeskpanMainLayout layout = new DeskpanMainLayout { Dock = DockStyle.Fill };

        public FrmDeskpan()
        {
            Text = LanguageXmlUtils.GetValue("personal_storage", "个人网盘");
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            // Mono scales the pages' places to the layout's font but keeps their designed sizes:
            // each page is stretched to the layout's edges again, as its anchors mean.
            foreach (UserControl page in layout.Controls.OfType<UserControl>().Where(p => p.Anchor.HasFlag(AnchorStyles.Right | AnchorStyles.Bottom)))
            {
                page.Size = new Size(layout.Width - page.Left, layout.Height - page.Top);
            }
            ClientSize = layout.Size;
            MinimumSize = new Size(700, 500);
            Controls.Add(layout);
            layout.FrmMode();
        }

        /// <summary>The account whose drive this window shows.</summary>
        public string UserId { get; private set; }

        /// <summary>我的网盘: the signed-in user's personal drive.</summary>
        public void SetData()
        {
            UserId = Applicate.MyAccount.userId;
            layout.SetPanType(2, "");
        }

        protected override bool InterceptClose()
        {
            return layout.ExistUpload && !ShowPromptBox(LanguageXmlUtils.GetValue("uploading_close_confirm", "还有文件正在上传，确定关闭吗?"));
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Messenger.Default.Unregister(layout);
            base.OnFormClosed(e);
        }
    }
}
