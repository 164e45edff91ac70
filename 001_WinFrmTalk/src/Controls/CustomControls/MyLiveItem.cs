/*
 * Shows one live-room history entry as a clickable list row with a cover image, title, live or
 * ended status, viewer, share and gift counts, and the start time. SetData has to run before
 * roomId is read or the row is clicked, because the LiveHistory field stays null until then. A
 * left click on the row or any of its child controls opens a single FrmMyLiveRestart window, or
 * refreshes the one already open, with this entry and the cover currently shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Live;
using WinFrmTalk.View;

namespace WinFrmTalk.Controls.CustomControls
{
    public partial class MyLiveItem : UserControl
    {
        /// <summary>
        /// The designer sizes the row with this height, so lists can stack rows at fixed steps.
        /// </summary>
        public const int ItemHeight = 86;
        LiveHistory lh;
        public string roomId
        {
            get
            {
                return lh.roomId;
            }
        }

        public bool SpliteVisible
        {
            get
            {
                return lblSplite.Visible;
            }

            set
            {
                lblSplite.Visible = value;
            }
        }
        public MyLiveItem()
        {
            InitializeComponent();
            // Child controls cover most of the row, so their clicks and presses are re-raised on
            // the row itself. Controls added after construction do not get this forwarding.
            foreach (Control c in this.Controls)
            {
                c.MouseClick += (sender, e) =>
                {
                    OnMouseClick(e);
                };
                c.MouseDown += (sender, e) =>
                {
                    OnMouseDown(e);
                };
            }
        }



        public void SetData(LiveHistory lh)
        {
            lblDetail.Visible = true;
            this.lh = lh;
            string timeStart = TimeUtils.FromatTime((long)lh.startTime, "yyyy-MM-dd HH:mm");
            string timeEnd = TimeUtils.FromatTime((long)lh.endTime, "yyyy-MM-dd HH:mm");
            lblTitle.Text = lh.name;
            this.toolTip1.SetToolTip(this.lblTitle, lh.name);
            // Status 1 shows as live; 2 (ended) and -1 (disabled) show as ended (LiveHistory.status).
            lblStatus.Text = lh.status != 1 ? "（已结束）" : "（直播中）";
            lblStatus.ForeColor = lh.status != 1 ? Color.FromArgb(255, 106, 106) : Color.FromArgb(121, 212, 89);
            lblTimeEnd.Text = $"开播  {timeStart}";
            lblDetail.Text = $"观看 {lh.audienceCount}  |  分享 {lh.shareCount}  |  礼物总额 {lh.rewardCount}";


            picCover.SizeMode = PictureBoxSizeMode.Zoom;
            // An empty image path shows a built-in placeholder. Otherwise the image loads
            // asynchronously and is clipped to the cover box's size when it arrives.
            if (string.IsNullOrEmpty(lh.img))
            {
                picCover.Image = Properties.Resources.ic_black_rect;
            }
            else
            {
                ImageLoader.Instance.Load(lh.img).NoCache().IsThum().Into((image, path) =>
                {
                    picCover.Image = EQControlManager.ClipImage(image, picCover.Width, picCover.Height, true);
                });
            }
        }

        private void LiveHistoryItem_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // If a window is already open, it is reused and brought to the front rather than
                // opening a second one.
                var frm = Applicate.GetWindow<FrmMyLiveRestart>();
                if (frm == null)
                {
                    frm = new FrmMyLiveRestart();
                    frm.StartPosition = FormStartPosition.CenterScreen;
                    frm.SetData(lh, picCover.Image);
                    frm.Show();
                }
                else
                {
                    frm.SetData(lh, picCover.Image);
                    frm.Show();
                    frm.BringToFront();
                }
            }
        }

        private void lblTitle_SizeChanged(object sender, EventArgs e)
        {
            // Places the status just after the title, overlapping it by 5 px: a title at X 106
            // with width 74 puts the status at X 175.
            lblStatus.Location = new Point(lblTitle.Location.X + lblTitle.Width - 5, 13);
        }
    }
}
