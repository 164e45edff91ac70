/*
 * Displays a finished or running live session's figures and lets the host restart the broadcast.
 * SetData must be called first: it stores the LiveHistory in lh and fills the labels and cover.
 * The restart button reads lh, picks capture devices, builds a LiveCardBean from the history,
 * opens a FrmLive window and then closes this form. Device names are stored in the static
 * MediaHelper.audio_name and video_name fields, so they carry over to the live window.
 */
namespace WinFrmTalk.View
{
    using BaseControls;
    using Live;
    using MediaLibrary;
    using Model;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using WinFrmTalk.Controls;
    using WinFrmTalk.Properties;

    public class FrmMyLiveRestart : FrmBase
    {
        /// <summary>
        /// History record set by SetData; while it is null the restart button does nothing.
        /// </summary>
        private LiveHistory lh;
        private IContainer components = null;
        private ImageViewx picCover;
        private System.Windows.Forms.Label lblStatus;
        private ButtonEx btnStartLive;
        private System.Windows.Forms.Label lblAudience;
        private System.Windows.Forms.Label lblShare;
        private System.Windows.Forms.Label lblReward;
        private System.Windows.Forms.Label lblSplite0;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblSplite1;

        public FrmMyLiveRestart()
        {
            this.InitializeComponent();
            // Only direct children are wired, so clicks on any nested control are not forwarded to
            // OnMouseClick.
            foreach (System.Windows.Forms.Control control in base.Controls)
            {
                control.MouseClick += (sender, e) => this.OnMouseClick(e);
            }
        }

        private void btnStartLive_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Guards against a click before SetData has supplied a history.
                if (this.lh == null)
                {
                    return;
                }
                System.Collections.Generic.List<MediaLibrary.Utils.DeviceInfo> inputCamera = MediaLibrary.MediaHelper.GetInputCamera();
                System.Collections.Generic.List<MediaLibrary.Utils.DeviceInfo> inputAudio = MediaLibrary.MediaHelper.GetInputAudio();
                // Both a camera and a microphone are required; if either list is reported empty, a
                // localized tip is shown and nothing starts.
                if (UIUtils.IsNull<MediaLibrary.Utils.DeviceInfo>(inputCamera) || UIUtils.IsNull<MediaLibrary.Utils.DeviceInfo>(inputAudio))
                {
                    HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("missing_audio_and_video_devices", "缺少音视频设备", false), false);
                    return;
                }
                bool obs_push = false;
                // A chooser dialog appears only when there is more than one camera or more than
                // one microphone. The chosen names and push flag are copied before the dialog
                // result is checked.
                if ((inputCamera.Count > 1) || (inputAudio.Count > 1))
                {
                    FrmDevicesChoose choose = new FrmDevicesChoose();
                    choose.ShowDialog();
                    obs_push = choose.obs_push;
                    MediaLibrary.MediaHelper.audio_name = choose.audio_name;
                    MediaLibrary.MediaHelper.video_name = choose.video_name;
                    if (choose.DialogResult != System.Windows.Forms.DialogResult.OK)
                    {
                        return;
                    }
                }
                else
                {
                    // With exactly one device of each kind, those devices are used without asking.
                    MediaLibrary.MediaHelper.audio_name = inputAudio[0].Name;
                    MediaLibrary.MediaHelper.video_name = inputCamera[0].Name;
                }
                LiveCardBean bean = Live.LiveHistoryUtils.ToLiveCardBean(this.lh);
                // The count is lowered by one but never below zero, so 3 becomes 2 and 0 stays 0.
                if (bean.numbers >= 1)
                {
                    bean.numbers--;
                }
                try
                {
                    Console.WriteLine("===========开始打开直播间===========" + bean.url);
                    FrmLive live = new FrmLive();
                    Console.WriteLine("===========初始化FrmLive对象完成===========");
                    // LiveStart gets mode 0 when the bean has no liveRoomId and mode 2 when it has
                    // one.
                    if (string.IsNullOrEmpty(bean.liveRoomId))
                    {
                        live.LiveStart(bean.url, bean, 0, obs_push);
                    }
                    else
                    {
                        live.LiveStart(bean.url, bean, 2, obs_push);
                    }
                    Console.WriteLine("===========直播开始===========");
                    live.Show();
                    Console.WriteLine("===========显示直播窗体完成===========");
                }
                catch (System.Exception exception)
                {
                    // A failure while opening the live window is only logged. Execution continues
                    // below.
                    LogHelper.log.Error("----------------打开直播间失败:", exception);
                }
                // Runs whether or not the live window opened, so the bean is marked open and this
                // form always closes after a left click that passed the device checks.
                bean.isOpen = true;
                base.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMyLiveRestart));
            this.picCover = new ImageViewx();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnStartLive = new ButtonEx();
            this.lblAudience = new System.Windows.Forms.Label();
            this.lblShare = new System.Windows.Forms.Label();
            this.lblReward = new System.Windows.Forms.Label();
            this.lblSplite0 = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblSplite1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picCover)).BeginInit();
            base.SuspendLayout();
            this.picCover.isRound = true;
            this.picCover.Location = new System.Drawing.Point(184, 68);
            this.picCover.MTextFont = new System.Drawing.Font("微软雅黑", 11.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0x86);
            this.picCover.Name = "picCover";
            this.picCover.Size = new System.Drawing.Size(0x38, 0x38);
            this.picCover.TabIndex = 5;
            this.picCover.TabStop = false;
            this.picCover.UnreadCount = 0;
            this.picCover.UnreadMargin = 0;
            this.picCover.UnreadSize = 20;
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblStatus.ForeColor = System.Drawing.Color.FromArgb(0xff, 0x6a, 0x6a);
            this.lblStatus.Location = new System.Drawing.Point(0xb3, 0x84);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(0x44, 0x11);
            this.lblStatus.TabIndex = 6;
            this.lblStatus.Text = "直播已结束";
            this.btnStartLive.Anchor = AnchorStyles.Bottom;
            this.btnStartLive.EnterColor = Applicate.EnterColor;
            this.btnStartLive.FillColor = Applicate.BackColor;
            this.btnStartLive.Font = new System.Drawing.Font("微软雅黑", 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnStartLive.ForeColor = System.Drawing.Color.White;
            this.btnStartLive.FrameColor = Applicate.FrameColor;
            this.btnStartLive.Location = new System.Drawing.Point(0xb0, 0xf7);
            this.btnStartLive.Name = "btnStartLive";
            this.btnStartLive.Raduis = 3;
            this.btnStartLive.Size = new System.Drawing.Size(0x48, 0x1c);
            this.btnStartLive.TabIndex = 0x1a;
            this.btnStartLive.Text = "重新开播";
            this.btnStartLive.MouseClick += new MouseEventHandler(this.btnStartLive_MouseClick);
            this.lblAudience.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblAudience.AutoSize = true;
            this.lblAudience.Location = new System.Drawing.Point(0x54, 0xab);
            this.lblAudience.Name = "lblAudience";
            this.lblAudience.Size = new System.Drawing.Size(0x35, 0x24);
            this.lblAudience.TabIndex = 0x1b;
            this.lblAudience.Text = "8\r\n\r\n观看人数";
            this.lblAudience.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblShare.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblShare.AutoSize = true;
            this.lblShare.Location = new System.Drawing.Point(0xbb, 0xab);
            this.lblShare.Name = "lblShare";
            this.lblShare.Size = new System.Drawing.Size(0x35, 0x24);
            this.lblShare.TabIndex = 0x1c;
            this.lblShare.Text = "0\r\n\r\n分享人数";
            this.lblShare.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblReward.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblReward.AutoSize = true;
            this.lblReward.Location = new System.Drawing.Point(0x120, 0xab);
            this.lblReward.Name = "lblReward";
            this.lblReward.Size = new System.Drawing.Size(0x35, 0x24);
            this.lblReward.TabIndex = 0x1d;
            this.lblReward.Text = "0\r\n\r\n礼物总额";
            this.lblReward.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblSplite0.BackColor = System.Drawing.Color.FromArgb(0xd9, 0xd9, 0xd9);
            this.lblSplite0.Location = new System.Drawing.Point(0xa2, 0xb5);
            this.lblSplite0.Name = "lblSplite0";
            this.lblSplite0.Size = new System.Drawing.Size(1, 0x16);
            this.lblSplite0.TabIndex = 30;
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(0x55, 0x56, 0x58);
            this.lblTitle.Location = new System.Drawing.Point(0x10, 14);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(0x38, 0x11);
            this.lblTitle.TabIndex = 0x1f;
            this.lblTitle.Text = "直播详情";
            this.lblSplite1.BackColor = System.Drawing.Color.FromArgb(0xd9, 0xd9, 0xd9);
            this.lblSplite1.Location = new System.Drawing.Point(0x107, 0xb5);
            this.lblSplite1.Name = "lblSplite1";
            this.lblSplite1.Size = new System.Drawing.Size(1, 0x16);
            this.lblSplite1.TabIndex = 0x20;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(0xf2, 0xf2, 0xf2);
            base.ClientSize = new System.Drawing.Size(0x1a9, 0x12b);
            base.Controls.Add(this.lblSplite1);
            base.Controls.Add(this.lblTitle);
            base.Controls.Add(this.lblSplite0);
            base.Controls.Add(this.lblReward);
            base.Controls.Add(this.lblShare);
            base.Controls.Add(this.lblAudience);
            base.Controls.Add(this.btnStartLive);
            base.Controls.Add(this.lblStatus);
            base.Controls.Add(this.picCover);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            base.KeyPreview = true;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FrmMyLiveRestart";
            this.Text = "直播详情";
            base.TitleNeed = false;
            ((System.ComponentModel.ISupportInitialize)(this.picCover)).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Status 1 shows as running; 2 (ended) and -1 (disabled) show as ended. The cover uses the passed image
        /// first, then the placeholder when there is no image url, and otherwise loads from the
        /// url.
        /// </summary>
        public void SetData(LiveHistory lh, System.Drawing.Image img)
        {
            // Kept for the restart button, which converts it back into a LiveCardBean.
            this.lh = lh;
            // Any status other than 1 gets the ended text and red colour; only 1 gets the green
            // running style.
            this.lblStatus.Text = (lh.status != 1) ? "直播已结束" : "直播进行中";
            this.lblStatus.ForeColor = (lh.status != 1) ? System.Drawing.Color.FromArgb(0xff, 0x6a, 0x6a) : System.Drawing.Color.FromArgb(0x79, 0xd4, 0x59);
            this.lblAudience.Text = $"{lh.audienceCount}\r\n\r\n观看人数";
            this.lblShare.Text = $"{lh.shareCount}\r\n\r\n分享次数";
            this.lblReward.Text = $"{lh.rewardCount}\r\n\r\n礼物总额";
            this.picCover.SizeMode = PictureBoxSizeMode.Zoom;
            // A caller-supplied image takes priority over the history's own img url.
            if (!BitmapUtils.IsNull(img))
            {
                this.picCover.Image = img;
            }
            else if (string.IsNullOrEmpty(lh.img))
            {
                this.picCover.Image = Resources.ic_black_rect;
            }
            else
            {
                ImageLoader.Instance.DisplayImage(lh.img, this.picCover);
            }
        }
    }
}
