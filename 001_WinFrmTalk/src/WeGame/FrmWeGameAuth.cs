using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.WeGame
{
    /// <summary>
    /// Asks the user to grant a mini program a permission (scope). Allow keeps the grant under the key
    /// gameId + scope (LocalDataUtils), which ShareAppInterface.skAuthorize reads so that it asks only
    /// once, and closes with DialogResult.OK; Refuse keeps nothing and closes with Cancel.
    /// </summary>
    public class FrmWeGameAuth : FrmBase
    {
        private readonly PictureBox picIcon = new PictureBox();
        private readonly Label lblName = new Label();
        private readonly Label lblScope = new Label();
        private readonly BaseControls.ButtonEx btnAllow = new BaseControls.ButtonEx();
        private readonly BaseControls.ButtonEx btnRefuse = new BaseControls.ButtonEx();
        private string gameId, scope;

        public FrmWeGameAuth()
        {
            Text = "授权";
            TitleNeed = false;
            PushStack = false;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            ClientSize = new Size(320, 200);
            Font font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            picIcon.Bounds = new Rectangle(20, 20, 40, 40);
            picIcon.SizeMode = PictureBoxSizeMode.Zoom;
            lblName.Bounds = new Rectangle(70, 28, 230, 24);
            lblName.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            lblScope.Bounds = new Rectangle(20, 75, 280, 60);
            lblScope.Font = font;
            lblScope.ForeColor = Color.FromArgb(85, 86, 88);
            SetButton(btnAllow, "允许", new Rectangle(150, 150, 68, 28), Applicate.BackColor, Color.White);
            SetButton(btnRefuse, "拒绝", new Rectangle(230, 150, 68, 28), Color.White, Color.FromArgb(153, 153, 153));
            btnAllow.Font = btnRefuse.Font = font;
            btnAllow.MouseClick += (sender, e) =>
            {
                LocalDataUtils.SetBoolData(gameId + scope, true);
                DialogResult = DialogResult.OK;
            };
            btnRefuse.MouseClick += (sender, e) => DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { picIcon, lblName, lblScope, btnAllow, btnRefuse });
        }

        private static void SetButton(BaseControls.ButtonEx button, string text, Rectangle bounds, Color fill, Color fore)
        {
            button.Text = text;
            button.Bounds = bounds;
            button.FillColor = fill;
            button.FrameColor = fore == Color.White ? fill : fore;
            button.EnterColor = fore == Color.White ? Applicate.EnterColor : Color.FromArgb(236, 236, 236);
            button.ForeColor = fore;
            button.Raduis = 6;
        }

        /// <summary>The mini program gameId (named gameName, with the icon address icon) asks for scope.</summary>
        public void SetDaata(string gameId, string gameName, string scope, string icon)
        {
            this.gameId = gameId;
            this.scope = scope;
            lblName.Text = gameName;
            lblScope.Text = "申请获取以下权限：\r\n" + (scope != null && scope.Contains("userInfo") ? "获得你的公开信息（昵称、头像等）" : scope);
            if (!UIUtils.IsNull(icon))
            {
                ImageLoader.Instance.DisplayImage(icon, picIcon);
            }
        }
    }
}
