/*
 * Collects a title, a topic and an uploaded cover image for a new live broadcast, then creates the
 * room and opens the live window. The two text boxes show gray hint text managed by their Enter
 * and Leave handlers, and validation treats that hint as empty. Choosing a cover uploads the file
 * first, and only a successful upload sets coverUrl, which the start button requires. Starting
 * creates a chat group over the socket and passes its jid to the liveRoom/create request. On a
 * non-empty reply the form checks capture devices, starts FrmLive and closes itself with OK or
 * Cancel.
 */
namespace WinFrmTalk.Live
{
    using BaseControls;
    using MediaLibrary;
    using MediaLibrary.Utils;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class FrmCreateLive : FrmBase
    {
        private IContainer components;
        /// <summary>
        /// Remote URL reported by the upload callback. It stays null until an upload succeeds, and
        /// btnStartLive_MouseClick refuses to continue while it is null or empty.
        /// </summary>
        private string coverUrl;
        private BaseControls.ButtonEx btnStartLive;
        private Label lblAddImg;
        private Label lblCover;
        private Label lblFormTitle;
        private Label lblNotice;
        private Label lblTitle;
        private BaseControls.ButtonEx pnlNotice;
        private BaseControls.ButtonEx pnlTitle;
        private Controls.PictureBoxEx picCover;
        private TextBox txtNotice;
        private TextBox txtTitle;

        /// <summary>The group (its room id) the live is created in; empty for none.</summary>
        public string LiveRoomId { get; set; }

        public FrmCreateLive()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Handles clicks on both picCover and lblAddImg (both wired in InitializeComponent), so
        /// clicking the overlay label also opens the picker. Only left clicks act.
        /// </summary>
        private void btnCover_MouseClick(object sender, MouseEventArgs e)
        {
            OpenFileDialog dialog;
            if (e.Button == MouseButtons.Left)
            {
                dialog = new OpenFileDialog
                {
                    Filter = "所有图像文件|*.bmp;*.pcx;*.png;*.jpg;*.jpeg",
                    Title = "选择图像文件",
                    Multiselect = false
                };
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The preview changes only when the upload reports success; on failure
                    // coverUrl and the picture keep their earlier values. The local file is
                    // reloaded and clipped to the picture box size for display.
                    UploadEngine.Instance.From(dialog.FileName).UploadFile(delegate(bool success, string url)
                    {
                        if (success)
                        {
                            this.coverUrl = url;
                            this.picCover.Image = (Image) EQControlManager.ClipImage(Image.FromFile(dialog.FileName), this.picCover.Width, this.picCover.Height, true);
                            this.lblAddImg.Visible = false;
                        }
                    }, null, true);
                }
            }
        }

        /// <summary>
        /// Checks the title, then the topic, then the cover, and shows only the first failing
        /// message. The room is created only when all three pass.
        /// </summary>
        private void btnStartLive_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                string str = this.txtTitle.Text.Trim();
                string str2 = this.txtNotice.Text.Trim();
                // The trimmed text catches blank or whitespace-only input, and the untrimmed
                // comparison catches the hint text that txtTitle_Leave puts back.
                if (string.IsNullOrEmpty(str) || this.txtTitle.Text.Equals("输入标题更吸引粉丝"))
                {
                    base.ShowTip(LanguageXmlUtils.GetValue("the_title_cannot_be_empty", "标题不能为空", false), true);
                }
                else if (string.IsNullOrEmpty(str2) || this.txtNotice.Text.Equals("请输入直播专题"))
                {
                    base.ShowTip(LanguageXmlUtils.GetValue("topic_cannot_be_empty", "专题不能为空", false), true);
                }
                else if (string.IsNullOrEmpty(this.coverUrl))
                {
                    base.ShowTip(LanguageXmlUtils.GetValue("cover_cannot_be_empty", "封面不能为空", false), true);
                }
                else
                {
                    this.CreatLiveRoom(str, str2, this.coverUrl);
                }
            }
        }

        /// <summary>
        /// Clears the gray hint on focus so the user types into an empty, black-text box; text the
        /// user typed is left alone.
        /// </summary>
        private void txtNotice_Enter(object sender, EventArgs e)
        {
            if (this.txtNotice.Text.Equals("请输入直播专题"))
            {
                this.txtNotice.Text = "";
                this.txtNotice.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Restores the hint only when the box is truly empty. Whitespace-only text stays and is
        /// later rejected by the trimmed check.
        /// </summary>
        private void txtNotice_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.txtNotice.Text))
            {
                this.txtNotice.Text = "请输入直播专题";
                this.txtNotice.ForeColor = Color.FromArgb(0xbb, 0xbb, 0xbb);
            }
        }

        private void txtTitle_Enter(object sender, EventArgs e)
        {
            if (this.txtTitle.Text.Equals("输入标题更吸引粉丝"))
            {
                this.txtTitle.Text = "";
                this.txtTitle.ForeColor = Color.Black;
            }
        }

        private void txtTitle_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.txtTitle.Text))
            {
                this.txtTitle.Text = "输入标题更吸引粉丝";
                this.txtTitle.ForeColor = Color.FromArgb(0xbb, 0xbb, 0xbb);
            }
        }

        private void CreatLiveRoom(string title, string notice, string cover)
        {
            // The group is created before the HTTP request because its jid is one of the request
            // parameters. A null LiveRoomId is sent as an empty string.
            string jid = ChatMessageManager.mSocketCore.CreateGroup(title, notice, null);
            HttpUtils.Instance.InitHttp(this);
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "liveRoom/create").AddParams("access_token", Applicate.Access_Token).AddParams("userId", Applicate.MyAccount.userId).AddParams("nickName", Applicate.MyAccount.nickname).AddParams("jid", jid).AddParams("name", title).AddParams("notice", notice).AddParams("img", cover).AddParams("liveRoomId", LiveRoomId ?? "").Build(false).Execute(delegate(bool success, Dictionary<string, object> result)
            {
                // A failed request or a null or empty result does nothing here and leaves this
                // form open.
                if ((success && (result != null)) && (result.Count > 0))
                {
                    List<DeviceInfo> inputCamera = MediaHelper.GetInputCamera();
                    List<DeviceInfo> inputAudio = MediaHelper.GetInputAudio();
                    if (UIUtils.IsNull<DeviceInfo>(inputCamera) || UIUtils.IsNull<DeviceInfo>(inputAudio))
                    {
                        HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("missing_audio_and_video_devices", "缺少音视频设备", false), false);
                    }
                    else
                    {
                        bool obs_push = false;
                        // The chooser opens only when there is more than one camera or more than
                        // one microphone. Its choices are copied into MediaHelper before
                        // DialogResult is checked, so a cancelled chooser still overwrites them
                        // and then returns with this form left open.
                        if (inputCamera.Count > 1 || inputAudio.Count > 1)
                        {
                            WinFrmTalk.View.FrmDevicesChoose choose = new WinFrmTalk.View.FrmDevicesChoose();
                            choose.ShowDialog();
                            obs_push = choose.obs_push;
                            MediaHelper.audio_name = choose.audio_name;
                            MediaHelper.video_name = choose.video_name;
                            if (choose.DialogResult != DialogResult.OK)
                            {
                                return;
                            }
                        }
                        else
                        {
                            // With exactly one device of each kind, the first camera and
                            // microphone are used directly.
                            MediaHelper.audio_name = inputAudio[0].Name;
                            MediaHelper.video_name = inputCamera[0].Name;
                        }
                        // Serializing the result dictionary and deserializing it again maps the
                        // server reply onto LiveCardBean.
                        WinFrmTalk.Model.LiveCardBean bean = JsonConvert.DeserializeObject<WinFrmTalk.Model.LiveCardBean>(JsonConvert.SerializeObject(result));
                        try
                        {
                            FrmLive live = new FrmLive();
                            live.LiveStart(bean.url, bean, 0, obs_push);
                            live.Show();
                            bean.isOpen = true;
                            Applicate.isliveopen = true;
                            base.DialogResult = DialogResult.OK;
                        }
                        catch (Exception exception)
                        {
                            base.DialogResult = DialogResult.Cancel;
                            LogHelper.log.Error("----------------打开直播间失败:", exception);
                        }
                        finally
                        {
                            // Runs whether or not opening the live window threw, so this form
                            // always closes at this point. DialogResult tells the caller whether
                            // the live started.
                            base.Close();
                        }
                    }
                }
            });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Both text boxes start out holding their hint text in the same gray that
        /// the Leave handlers restore.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(FrmCreateLive));
            this.lblTitle = new Label();
            this.txtTitle = new TextBox();
            this.pnlTitle = new BaseControls.ButtonEx();
            this.pnlNotice = new BaseControls.ButtonEx();
            this.txtNotice = new TextBox();
            this.lblNotice = new Label();
            this.lblCover = new Label();
            this.btnStartLive = new BaseControls.ButtonEx();
            this.lblFormTitle = new Label();
            this.picCover = new Controls.PictureBoxEx();
            this.lblAddImg = new Label();
            this.pnlTitle.SuspendLayout();
            this.pnlNotice.SuspendLayout();
            ((ISupportInitialize) this.picCover).BeginInit();
            base.SuspendLayout();
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblTitle.Location = new Point(0x44, 0x4a);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(0x38, 0x11);
            this.lblTitle.TabIndex = 6;
            this.lblTitle.Text = "直播标题";
            this.txtTitle.Anchor = AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtTitle.BorderStyle = BorderStyle.None;
            this.txtTitle.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.txtTitle.ForeColor = Color.FromArgb(0xbb, 0xbb, 0xbb);
            this.txtTitle.Location = new Point(6, 7);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new Size(0xde, 0x10);
            this.txtTitle.TabIndex = 0x98;
            this.txtTitle.Text = "输入标题更吸引粉丝";
            this.txtTitle.Enter += new EventHandler(this.txtTitle_Enter);
            this.txtTitle.Leave += new EventHandler(this.txtTitle_Leave);
            this.pnlTitle.BackColor = Color.White;
            this.pnlTitle.Controls.Add(this.txtTitle);
            this.pnlTitle.EnterColor = Color.Empty;
            this.pnlTitle.FillColor = Color.White;
            this.pnlTitle.FrameColor = Color.FromArgb(210, 210, 210);
            this.pnlTitle.Location = new Point(0x83, 0x44);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Raduis = 2;
            this.pnlTitle.Size = new Size(230, 0x1c);
            this.pnlTitle.TabIndex = 0x9d;
            this.pnlNotice.BackColor = Color.White;
            this.pnlNotice.Controls.Add(this.txtNotice);
            this.pnlNotice.EnterColor = Color.Empty;
            this.pnlNotice.FillColor = Color.White;
            this.pnlNotice.FrameColor = Color.FromArgb(210, 210, 210);
            this.pnlNotice.Location = new Point(0x83, 0x70);
            this.pnlNotice.Name = "pnlNotice";
            this.pnlNotice.Raduis = 2;
            this.pnlNotice.Size = new Size(230, 0x1c);
            this.pnlNotice.TabIndex = 0x9f;
            this.txtNotice.Anchor = AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtNotice.BorderStyle = BorderStyle.None;
            this.txtNotice.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.txtNotice.ForeColor = Color.FromArgb(0xbb, 0xbb, 0xbb);
            this.txtNotice.Location = new Point(6, 7);
            this.txtNotice.Name = "txtNotice";
            this.txtNotice.Size = new Size(0xde, 0x10);
            this.txtNotice.TabIndex = 0x98;
            this.txtNotice.Text = "请输入直播专题";
            this.txtNotice.Enter += new EventHandler(this.txtNotice_Enter);
            this.txtNotice.Leave += new EventHandler(this.txtNotice_Leave);
            this.lblNotice.AutoSize = true;
            this.lblNotice.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblNotice.Location = new Point(0x44, 0x76);
            this.lblNotice.Name = "lblNotice";
            this.lblNotice.Size = new Size(0x38, 0x11);
            this.lblNotice.TabIndex = 0x9e;
            this.lblNotice.Text = "直播专题";
            this.lblCover.AutoSize = true;
            this.lblCover.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblCover.Location = new Point(0x44, 0xa1);
            this.lblCover.Name = "lblCover";
            this.lblCover.Size = new Size(0x38, 0x11);
            this.lblCover.TabIndex = 0xa1;
            this.lblCover.Text = "添加封面";
            this.btnStartLive.Anchor = AnchorStyles.Bottom;
            this.btnStartLive.EnterColor = Applicate.EnterColor;
            this.btnStartLive.FillColor = Applicate.BackColor;
            this.btnStartLive.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.btnStartLive.ForeColor = Color.White;
            this.btnStartLive.FrameColor = Applicate.FrameColor;
            this.btnStartLive.Location = new Point(0xb1, 0xfc);
            this.btnStartLive.Name = "btnStartLive";
            this.btnStartLive.Raduis = 3;
            this.btnStartLive.Size = new Size(0x48, 0x1c);
            this.btnStartLive.TabIndex = 0xa2;
            this.btnStartLive.Text = "发起直播";
            this.btnStartLive.MouseClick += new MouseEventHandler(this.btnStartLive_MouseClick);
            this.lblFormTitle.AutoSize = true;
            this.lblFormTitle.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblFormTitle.ForeColor = Color.FromArgb(0x8a, 0x8a, 0x8a);
            this.lblFormTitle.Location = new Point(14, 0x10);
            this.lblFormTitle.Name = "lblFormTitle";
            this.lblFormTitle.Size = new Size(0x38, 0x11);
            this.lblFormTitle.TabIndex = 0xa4;
            this.lblFormTitle.Text = "创建直播";
            this.picCover.BackColor = Color.FromArgb(0xe9, 0xe9, 0xe9);
            this.picCover.BorderColor = Color.FromArgb(0xc6, 0xc6, 0xc6);
            this.picCover.Location = new Point(0x83, 0x9c);
            this.picCover.Name = "picCover";
            this.picCover.ShowBorder = true;
            this.picCover.Size = new Size(80, 80);
            this.picCover.SizeMode = PictureBoxSizeMode.Zoom;
            this.picCover.TabIndex = 0xa6;
            this.picCover.TabStop = false;
            this.picCover.MouseClick += new MouseEventHandler(this.btnCover_MouseClick);
            this.lblAddImg.BackColor = Color.FromArgb(0xe9, 0xe9, 0xe9);
            this.lblAddImg.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblAddImg.ForeColor = Color.FromArgb(0x99, 0x99, 0x99);
            this.lblAddImg.Image = Properties.Resources.addLbl;
            this.lblAddImg.ImageAlign = ContentAlignment.TopCenter;
            this.lblAddImg.Location = new Point(0x8d, 0xb0);
            this.lblAddImg.Name = "lblAddImg";
            this.lblAddImg.Size = new Size(60, 40);
            this.lblAddImg.TabIndex = 0xa8;
            this.lblAddImg.Text = "上传照片";
            this.lblAddImg.TextAlign = ContentAlignment.BottomCenter;
            this.lblAddImg.MouseClick += new MouseEventHandler(this.btnCover_MouseClick);
            base.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(0xf2, 0xf2, 0xf2);
            base.ClientSize = new Size(0x1a9, 0x12b);
            base.Controls.Add(this.lblAddImg);
            base.Controls.Add(this.picCover);
            base.Controls.Add(this.lblFormTitle);
            base.Controls.Add(this.btnStartLive);
            base.Controls.Add(this.lblCover);
            base.Controls.Add(this.pnlNotice);
            base.Controls.Add(this.lblNotice);
            base.Controls.Add(this.pnlTitle);
            base.Controls.Add(this.lblTitle);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.KeyPreview = true;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FrmCreateLive";
            this.Text = "创建直播";
            base.TitleNeed = false;
            this.pnlTitle.ResumeLayout(false);
            this.pnlTitle.PerformLayout();
            this.pnlNotice.ResumeLayout(false);
            this.pnlNotice.PerformLayout();
            ((ISupportInitialize) this.picCover).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
