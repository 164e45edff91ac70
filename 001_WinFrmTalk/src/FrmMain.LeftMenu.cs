using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Controls.CustomControls;

namespace WinFrmTalk
{
    /// <summary>
    /// The main window's menu: "≡" at the foot of the navigation strip opens the left menu
    /// (LeftLayout_List: sign-in, meetings, personal storage, settings, sign-out) beside it, over
    /// the window; it closes when it loses the focus or on an item.
    /// </summary>
    public partial class FrmMain
    {
        private readonly LeftLayout_List leftMenu = new LeftLayout_List { Visible = false };

        partial void InitLeftMenu()
        {
            var btnMenu = new Label
            {
                Text = "≡",
                Size = new Size(64, 48),
                Margin = Padding.Empty,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font(Applicate.myFont.FontFamily, 16f),
                ForeColor = Color.FromArgb(200, 200, 200),
                Cursor = Cursors.Hand
            };
            btnMenu.MouseClick += (sender, e) =>
            {
                if (leftMenu.Visible)
                {
                    leftMenu.Visible = false;
                    return;
                }
                Point foot = PointToClient(btnMenu.PointToScreen(new Point(btnMenu.Width, btnMenu.Height)));
                leftMenu.Location = new Point(foot.X, System.Math.Max(0, foot.Y - leftMenu.Height));
                leftMenu.Visible = true;
                leftMenu.BringToFront();
                leftMenu.Focus();
            };
            nav.Controls.Add(btnMenu);
            Controls.Add(leftMenu);
        }
    }
}
