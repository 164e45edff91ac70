/*
 * A Windows Forms dialog that collects a meeting title and microphone and camera choices, then
 * creates a conference over HTTP and joins it. On load it lists the input cameras and microphones
 * by name, picks default devices, and may start a live camera preview in the picture box. The
 * meeting type set through SetMeetType decides which devices can be switched on. The start button
 * checks the title, stops the preview and calls conference/create. On success it calls
 * conference/add, which opens a meeting window, rings and messages each invited friend, and closes
 * the form. The isAudio and isCamera flags are shared by the toggle handlers, ChangeDeviceUI and
 * both requests.
 */
using BaseControls;
using MediaLibrary;
using MediaLibrary.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;
using WinFrmTalk.Properties;

namespace WinFrmTalk.Meeting
{
    public class FrmCreateMeet : FrmBase
    {
        /// <summary>
        /// Device names from the last load. An empty list means no device, so the toggles show the
        /// disabled icon and refuse to switch on.
        /// </summary>
        List<string> audio_name = new List<string>();
        List<string> video_name = new List<string>();
        public MeetType meetType { get; set; }
        /// <summary>
        /// Name of the chosen microphone. Load sets it to the first device when it is empty, and
        /// the selection popup replaces it.
        /// </summary>
        string audio_checked = "";
        /// <summary>
        /// 默认选中项
        /// </summary>
        string video_checked = "";
        /// <summary>
        /// These flags are sent to both requests as "1" or "0": isAudio as the silence parameter
        /// and isCamera as the camera parameter.
        /// </summary>
        bool isCamera = false;
        bool isAudio = false;
        /// <summary>
        /// Time of the last accepted camera toggle, in the units of TimeUtils.CurrentIntTime. It
        /// throttles repeated toggles.
        /// </summary>
        long click_time = 0;

        private IContainer components;
        public ButtonEx btnInviteFrds;
        private PictureBox pictureBox1;
        private Label tv_hint;
        private Label tv_line;
        private MeetTextButton BtnAudio;
        private MeetTextButton BtnCamera;
        private TextBox tb_title;
        private PictureBox iv_tip;
        private ToolTip toolTip1;

        /// <summary>
        /// The Load handler is attached only when Program.IsRuning is true; otherwise no devices
        /// are listed and no preview starts.
        /// </summary>
        public FrmCreateMeet()
        {
            InitializeComponent();
            TitleNeed = false;
            Icon = Icon.FromHandle(Resources.Icon.Handle);
            Click += FrmCreateMeet_Click;
            tb_title.GotFocus += Tb_title_GotFocus;
            tb_title.LostFocus += Tb_title_LostFocus;
            tb_title.KeyPress += Tb_title_KeyPress;
            BtnCamera.MoreClick += BtnCamera_MoreClick;
            BtnAudio.MoreClick += BtnAudio_MoreClick;
            BtnCamera.MouseClick += BtnCamera_MouseClick;
            BtnAudio.MouseClick += BtnAudio_MouseClick;
            LoadLanguageText();
            if (Program.IsRuning) Load += FrmCreateMeet_Load;
        }
        /// <summary>
        /// Returns early when multi-language is off, so the designer texts stay. The second
        /// argument of GetValue is the fallback text.
        /// </summary>
        private void LoadLanguageText()
        {
            if (!Applicate.ENABLE_MULTI_LANGUAGE) return;
            BtnCamera.TextDest = LanguageXmlUtils.GetValue("camera", BtnCamera.TextDest);
            BtnAudio.TextDest = LanguageXmlUtils.GetValue("mic", BtnAudio.TextDest);
            btnInviteFrds.Text = LanguageXmlUtils.GetValue("create_meet", btnInviteFrds.Text);
            Text = LanguageXmlUtils.GetValue("create_meet", Text);
            tv_hint.Text = LanguageXmlUtils.GetValue("please_input_the_meeting_title", tv_hint.Text);
        }
        /// <summary>
        /// The lists are cleared first, so a repeated load does not add duplicate names.
        /// AvaliableCamera reads meetType, so whether the preview starts depends on the type set
        /// before the form is shown.
        /// </summary>
        private void FrmCreateMeet_Load(object sender, EventArgs e)
        {
            video_name.Clear();
            audio_name.Clear();
            List<DeviceInfo> videos = MediaHelper.GetInputCamera();
            if (UIUtils.IsNull(videos))
                video_checked = "";
            else
            {
                // This is set for any device count, but RefreshDeviceCount then resets ShowMore so
                // it is true only when there are two or more devices.
                if (videos.Count > 0) BtnCamera.ShowMore = true;
                foreach (var item in videos)
                    video_name.Add(item.Name);
                if (UIUtils.IsNull(video_checked))
                    video_checked = videos[videos.Count - 1].Name;
                // The preview always uses the last camera's name, even when video_checked already
                // held another device.
                if (AvaliableCamera()) StartCameraPreview(videos[videos.Count - 1].Name);
            }

            List<DeviceInfo> audios = MediaHelper.GetInputAudio();
            if (UIUtils.IsNull(audios))
                audio_checked = "";
            else
            {
                if (audios.Count > 0) BtnAudio.ShowMore = true;
                foreach (var item in audios)
                    audio_name.Add(item.Name);
                // The default microphone is the first device, while the default camera is the last
                // one.
                if (UIUtils.IsNull(audio_checked))
                    audio_checked = audios[0].Name;
            }
            RefreshDeviceCount();
        }

        /// <summary>
        /// The title is trimmed before both checks. A title of 24 characters passes, but 25 is
        /// refused, even though the text box allows 25 characters.
        /// </summary>
        private void btnInviteFrds_Click(object sender, EventArgs e)
        {
            string title = tb_title.Text.Trim();
            if (UIUtils.IsNull(title))
            {
                ShowTip(LanguageXmlUtils.GetValue("the_meeting_cannot_empty", "会议主题不能为空"), true);
                return;
            }
            if (title.Length >= 25)
            {
                ShowTip(LanguageXmlUtils.GetValue("cannot_exceed_digits", "会议主题不能大于25位"), true);
                return;
            }
            HttpCreateMeet(title, "1");
        }
        /// <summary>
        /// The type parameter comes from ToTypeInt, and roomId is the value given to SetMeetType,
        /// which is null unless that overload was called. Error code 1020101 shows the
        /// end-current-meeting tip, and other errors show the server message. On success the new
        /// meetId is joined with the current device flags.
        /// </summary>
        void HttpCreateMeet(string title, string desc)
        {
            StopCameraPreview();
            HttpUtils.Instance.Get()
                .Url(Applicate.URLDATA.data.apiUrl + "conference/create")
                .AddParams("details", "")
                .AddParams("roomId", RoomId)
                .AddParams("title", title)
                .AddParams("type", ToTypeInt().ToString())
                .AddParams("silence", isAudio ? "1" : "0")
                .AddParams("camera", isCamera ? "1" : "0")
                .NoErrorTip().Build(false)
                .AddErrorListener((code, err) =>
                {
                    if (1020101 == code)
                        ShowTip(LanguageXmlUtils.GetValue("please_end_the_current_meeting", "请先结束当前正在进行的会议"), true);
                    else
                        ShowTip(err, true);
                })
                .ExecuteJson<MeetInfo>((sccess, result) =>
                {
                    if (sccess)
                    {
                        string meetId = result.meetId;
                        JoinMeeting(meetId, isAudio, isCamera);
                    }
                });
        }

        /// <summary>
        /// 加入会议请求
        /// </summary>
        /// <param name="meetId"></param>
        void JoinMeeting(string meetId, bool audio, bool camera)
        {
            // PopView and Close run whether or not the request succeeds, so the form closes after
            // every reply. On success the tell type opens the speech window with the server start
            // time. Other types open FrmMeetMain only when none is already open.
            HttpUtils.Instance.Get()
                .Url(Applicate.URLDATA.data.apiUrl + "conference/add")
                .AddParams("access_token",Applicate.Access_Token)
                .AddParams("silence", audio ? "1" : "0")
                .AddParams("camera", camera ? "1" : "0")
                .AddParams("conferenceID", meetId)
                .Build(false)
                .Execute((sccess, result) =>
                {
                    HttpUtils.Instance.PopView(this);
                    if (sccess)
                    {
                        // Tells any listeners on this channel to reload their meeting records.
                        Messenger.Default.Send("", "notify_refresh_meet_record");
                        string roomid = UIUtils.DecodeString(result, "roomId");
                        if (MeetType.tell == meetType)
                        {
                            var FrmTell = new FrmMeetingSpeech1();
                            FrmTell.SetContentData(meetId, roomid, UIUtils.DecodeLong(result, "startTime"));
                            FrmTell.Show();
                        }
                        else if (null == Applicate.GetWindow<FrmMeetMain>())
                        {
                            var multi = new FrmMeetMain();
                            multi.SetContentData(meetId, roomid, camera, audio);
                            multi.Show();
                        }
                        // Each invited friend gets a conference/call/out request and a chat
                        // invitation that carries the roomId from the join reply.
                        if (!UIUtils.IsNull(inviteFriends))
                        {
                            foreach (var item in inviteFriends)
                            {
                                HttpUtils.Instance.Get()
                                   .Url(Applicate.URLDATA.data.apiUrl + "conference/call/out")
                                   .AddParams("conferenceID", meetId)
                                   .AddParams("toUserId", item.UserId)
                                   .Build(false).Execute();
                                ChatMessageManager.SendInvateGroupMeeting(item, meetType, roomid, meetId);
                            }                            
                        }
                    }
                    Close();
                });
        }
        /// <summary>
        /// Set through SetInviteFriend. When it is null or empty, the invitation step is skipped.
        /// </summary>
        public List<Friend> inviteFriends { get; set; }
        internal void SetInviteFriend(List<Friend> invite)
        {
            inviteFriends = invite;
        }
        string RoomId { get; set; }
        /// <summary>
        /// This overload leaves the window title and hint unchanged. A non-empty title reveals the
        /// text box through tv_hint_Click and fills it.
        /// </summary>
        internal void SetMeetType(MeetType tab, string title = "", string roomId = "")
        {
            RoomId = roomId;
            meetType = tab;
            if (!UIUtils.IsNull(title))
            {
                tv_hint_Click(null, null);
                tb_title.Text = title;
            }
            ChangeDeviceUI(AvaliableAudio(), AvaliableCamera());
        }

        /// <summary>
        /// Sets the window title from the type. The hint comes from the language file for English;
        /// otherwise it is built from the title text.
        /// </summary>
        internal void SetMeetType(MeetType tab)
        {
            meetType = tab;
            switch (tab)
            {
                case MeetType.voice: Text = LanguageXmlUtils.GetValue("audio_meet", "语音会议"); break;
                case MeetType.video: Text = LanguageXmlUtils.GetValue("video_meet", "视频会议"); break;
                case MeetType.tell: Text = LanguageXmlUtils.GetValue("tip_speank_chat", "对讲机"); break;
                case MeetType.class_video: Text = LanguageXmlUtils.GetValue("class_meet", "视频课堂"); break;
            }
            if (Applicate.LANGUAGE_TAG == "en")
                tv_hint.Text = LanguageXmlUtils.GetValue("please_input_the_meeting_title", tv_hint.Text);
            else
                tv_hint.Text = "请输入您的" + Text + "主题";
            // For example, the video type calls ChangeDeviceUI(true, true), which switches both
            // devices on if any are listed. The tell type switches both off.
            ChangeDeviceUI(AvaliableAudio(), AvaliableCamera());
        }

        /// <summary>
        /// Flips the microphone state, unless no microphone is listed.
        /// </summary>
        private void BtnAudio_MouseClick(object sender, MouseEventArgs e)
        {
            if (UIUtils.IsNull(audio_name))
            {
                ShowTip(LanguageXmlUtils.GetValue("no_devices_available", "没有可用的设备"), true);
                return;
            }
            ChangeDeviceUI(!isAudio, isCamera);
        }

        /// <summary>
        /// Refuses when no camera is listed, when the meeting type allows no camera, or when the
        /// click comes too soon after the last accepted one. The preview follows the new state only
        /// when ChangeDeviceUI reports success.
        /// </summary>
        private void BtnCamera_MouseClick(object sender, MouseEventArgs e)
        {
            if (UIUtils.IsNull(video_name))
            {
                ShowTip(LanguageXmlUtils.GetValue("no_devices_available", "没有可用的设备"), true);
                return;
            }
            if (!AvaliableCamera())
            {
                ShowTip(LanguageXmlUtils.GetValue("unable_to_turn_on_the_camera", "无法开启摄像头"), true);
                return;
            }
            // For example, after an accepted click at 100, a click at 101 gives 1 < 2 and is
            // refused, while a click at 102 is accepted.
            long nowtime = TimeUtils.CurrentIntTime();
            if ((nowtime - click_time) < 2)
            {
                ShowTip(LanguageXmlUtils.GetValue("please_wait", "请稍后"), true);
                return;
            }
            this.click_time = nowtime;
            if (ChangeDeviceUI(isAudio, !isCamera))
            {
                if (isCamera)
                    StartCameraPreview(video_checked);
                else
                    StopCameraPreview();
            }
        }

        /// <summary>
        /// Changes only a device whose requested state differs from the current one. If that
        /// device's list is empty, it forces the device off, shows icon 2 and returns false. A
        /// failed camera change returns before audio is looked at. Icon 1 means on, 0 means off, 2
        /// means no device.
        /// </summary>
        private bool ChangeDeviceUI(bool audio, bool camera)
        {
            if (isCamera != camera)
            {
                if (UIUtils.IsNull(video_name))
                {
                    isCamera = false;
                    BtnCamera.Image = Resources.ic_meet_camera2;
                    return false;
                }
                isCamera = camera;
                BtnCamera.Image = isCamera ? Resources.ic_meet_camera1 : Resources.ic_meet_camera0;
            }
            if (isAudio != audio)
            {
                if (UIUtils.IsNull(audio_name))
                {
                    isAudio = false;
                    BtnAudio.Image = Resources.ic_meet_voice2;
                    return false;
                }
                isAudio = audio;
                BtnAudio.Image = isAudio ? Resources.ic_meet_voice1 : Resources.ic_meet_voice0;
            }
            return true;
        }
        /// <summary>
        /// Marks devices with no entries as off, then applies the defaults for the meeting type.
        /// </summary>
        private void RefreshDeviceCount()
        {
            if (UIUtils.IsNull(video_name))
            {
                isCamera = false;
                BtnCamera.Image = Resources.ic_meet_camera2;
            }
            BtnCamera.ShowMore = video_name.Count > 1;
            if (UIUtils.IsNull(audio_name))
            {
                isAudio = false;
                BtnAudio.Image = Resources.ic_meet_voice2;
            }
            BtnAudio.ShowMore = audio_name.Count > 1;
            ChangeDeviceUI(AvaliableAudio(), AvaliableCamera());
        }
        /// <summary>
        /// Only one selection popup can be open at a time. The chosen name comes back through
        /// Audio_Checked.
        /// </summary>
        private void BtnAudio_MoreClick(object sender, EventArgs e)
        {
            if (UIUtils.IsNull(audio_name)) return;
            if (Applicate.GetWindow<FrmMeetSelectText>() != null) return;
            FrmMeetSelectText frm = new FrmMeetSelectText();
            var point = GetCenterPoint(BtnAudio, audio_name);
            frm.ItemChecked = Audio_Checked;
            frm.Location = point;
            frm.SetContentData("麦克风", audio_name, audio_checked);
            frm.Show();
        }

        /// <summary>
        /// Unlike the audio popup, this one is also refused when the meeting type allows no camera.
        /// </summary>
        private void BtnCamera_MoreClick(object sender, EventArgs e)
        {
            if (UIUtils.IsNull(video_name)) return;
            if (!AvaliableCamera())
            {
                ShowTip(LanguageXmlUtils.GetValue("unable_to_turn_on_the_camera", "无法开启摄像头"), true);
                return;
            }
            if (Applicate.GetWindow<FrmMeetSelectText>() != null) return;
            FrmMeetSelectText frm = new FrmMeetSelectText();
            var point = GetCenterPoint(BtnCamera, video_name);
            frm.ItemChecked = Camera_Checked;
            frm.Location = point;
            frm.SetContentData("摄像头", video_name, video_checked);
            frm.Show();
        }
        private void Audio_Checked(string obj)
        {
            audio_checked = obj;
        }
        /// <summary>
        /// Choosing a camera restarts the preview on it right away, even if the camera toggle is
        /// off.
        /// </summary>
        private void Camera_Checked(string obj)
        {
            video_checked = obj;
            StartCameraPreview(obj);
        }
        /// <summary>
        /// Places the popup above the button. The height allows 36 per item plus 62. For two items
        /// the height is 134, so Y = form Y + button Y - 149, and X = form X + button X - 80.
        /// </summary>
        private Point GetCenterPoint(MeetTextButton btn, List<string> items)
        {
            int height = items.Count * 36 + 32 + 30;
            return new Point()
            {
                X = this.Location.X + btn.Location.X + 45 - 125,
                Y = this.Location.Y + btn.Location.Y - height - 15
            };
        }
        /// <summary>
        /// Focus changes reuse the TextChanged handler to recolor the underline.
        /// </summary>
        private void Tb_title_LostFocus(object sender, EventArgs e)
        {
            tb_title_TextChanged(sender, e);
        }

        private void Tb_title_GotFocus(object sender, EventArgs e)
        {
            tb_title_TextChanged(sender, e);
        }

        /// <summary>
        /// Spaces and Enter are swallowed, so they cannot be typed into the title.
        /// </summary>
        private void Tb_title_KeyPress(object sender, KeyPressEventArgs e)
        {
            Console.WriteLine(e.KeyChar);
            if (e.KeyChar == ' ' ||
                e.KeyChar == '\r')
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The text box starts hidden under the hint label. Clicking the hint shows it and gives it
        /// focus.
        /// </summary>
        private void tv_hint_Click(object sender, EventArgs e)
        {
            tb_title.Visible = true;
            tb_title.BringToFront();
            tb_title.Focus();
        }
        /// <summary>
        /// Clicking the form with an empty title puts the hint back on top and moves focus to the
        /// start button.
        /// </summary>
        private void FrmCreateMeet_Click(object sender, EventArgs e)
        {
            if (tb_title.TextLength == 0)
            {
                tv_hint.BringToFront();
                btnInviteFrds.Focus();
            }
        }

        /// <summary>
        /// The only preview kernel. It is replaced on every start and set to null on stop.
        /// </summary>
        CameraKernel kernel;
        /// <summary>
        /// Any playing kernel is stopped before a new one plays into pictureBox1, so one preview
        /// runs at a time.
        /// </summary>
        public void StartCameraPreview(string device_name)
        {
            if (kernel != null && kernel.Playing) kernel.Stop();
            kernel = new CameraKernel();
            kernel.Play(device_name, pictureBox1);
        }
        /// <summary>
        /// The image is cleared so the last frame does not stay on screen.
        /// </summary>
        private void StopCameraPreview()
        {
            if (kernel != null && kernel.Playing) kernel.Stop(true);
            kernel = null;
            pictureBox1.Image = null;
        }
        /// <summary>
        /// Stops the preview whenever the base form asks about closing, then returns false.
        /// </summary>
        protected override bool InterceptClose()
        {
            StopCameraPreview();
            return false;
        }

        /// <summary>
        /// Maps the meeting type to the server's type code. Any value not listed falls back to 1,
        /// the same code as video.
        /// </summary>
        public int ToTypeInt()
        {
            switch (meetType)
            {
                case MeetType.voice: return 2;
                case MeetType.video: return 1;
                case MeetType.tell: return 3;
                case MeetType.class_video: return 4;
            }
            return 1;
        }

        /// <summary>
        /// 是否可用视频
        /// </summary>
        /// <returns></returns>
        public bool AvaliableCamera()
        {
            switch (meetType)
            {
                case MeetType.voice: break;
                case MeetType.video: return true;
                case MeetType.tell: break;
                case MeetType.class_video:
                    return true;
            }
            return false;
        }
        /// <summary>
        /// 是否可用音频
        /// </summary>
        /// <returns></returns>
        public bool AvaliableAudio()
        {
            switch (meetType)
            {
                case MeetType.voice: return true;
                case MeetType.video: return true;
                case MeetType.tell: break;
                case MeetType.class_video:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The underline turns red at 25 characters or more. Otherwise it is green when the box has
        /// focus and light gray when it does not.
        /// </summary>
        private void tb_title_TextChanged(object sender, EventArgs e)
        {
            if (tb_title.TextLength >= 25)
            {
                tv_line.BackColor = Color.Red;
                return;
            }
            tv_line.BackColor = tb_title.Focused ?
                Color.FromArgb(49, 201, 49) : Color.LightGray;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The title box is hidden and limited to 25 characters, and the warning
        /// icon is hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmCreateMeet));
            this.btnInviteFrds = new ButtonEx();
            this.pictureBox1 = new PictureBox();
            this.tv_hint = new Label();
            this.tv_line = new Label();
            this.BtnAudio = new MeetTextButton();
            this.BtnCamera = new MeetTextButton();
            this.tb_title = new TextBox();
            this.iv_tip = new PictureBox();
            this.toolTip1 = new ToolTip(this.components);
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((ISupportInitialize)(this.iv_tip)).BeginInit();
            this.SuspendLayout();
            // 
            // btnInviteFrds
            // 
            this.btnInviteFrds.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnInviteFrds.EnterColor = Color.FromArgb(26, 173, 25);
            this.btnInviteFrds.FillColor = Color.FromArgb(49, 201, 49);
            this.btnInviteFrds.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.btnInviteFrds.ForeColor = Color.White;
            this.btnInviteFrds.FrameColor = Color.FromArgb(49, 201, 49);
            this.btnInviteFrds.Location = new Point(266, 353);
            this.btnInviteFrds.Name = "btnInviteFrds";
            this.btnInviteFrds.Raduis = 3;
            this.btnInviteFrds.Size = new Size(124, 40);
            this.btnInviteFrds.TabIndex = 93;
            this.btnInviteFrds.Text = "开始会议";
            this.btnInviteFrds.Click += new EventHandler(this.btnInviteFrds_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = Color.WhiteSmoke;
            this.pictureBox1.Location = new Point(29, 85);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(426, 238);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 98;
            this.pictureBox1.TabStop = false;
            // 
            // tv_hint
            // 
            this.tv_hint.Font = new Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.tv_hint.ForeColor = Color.DarkGray;
            this.tv_hint.Location = new Point(44, 42);
            this.tv_hint.Name = "tv_hint";
            this.tv_hint.Size = new Size(390, 23);
            this.tv_hint.TabIndex = 99;
            this.tv_hint.Text = "请输入您的会议主题";
            this.tv_hint.TextAlign = ContentAlignment.MiddleCenter;
            this.tv_hint.Click += new EventHandler(this.tv_hint_Click);
            // 
            // tv_line
            // 
            this.tv_line.BackColor = Color.LightGray;
            this.tv_line.Location = new Point(29, 72);
            this.tv_line.Name = "tv_line";
            this.tv_line.Size = new Size(426, 1);
            this.tv_line.TabIndex = 100;
            // 
            // BtnAudio
            // 
            this.BtnAudio.BackColor = Color.White;
            this.BtnAudio.DrawDot = false;
            this.BtnAudio.Image = Resources.ic_meet_voice0;
            this.BtnAudio.Location = new Point(155, 353);
            this.BtnAudio.Margin = new Padding(0);
            this.BtnAudio.Name = "BtnAudio";
            this.BtnAudio.ShowMore = false;
            this.BtnAudio.Size = new Size(60, 40);
            this.BtnAudio.TabIndex = 108;
            this.BtnAudio.TextDest = "麦克风";
            // 
            // BtnCamera
            // 
            this.BtnCamera.BackColor = Color.White;
            this.BtnCamera.DrawDot = false;
            this.BtnCamera.Image = Resources.ic_meet_camera0;
            this.BtnCamera.Location = new Point(83, 353);
            this.BtnCamera.Margin = new Padding(0);
            this.BtnCamera.Name = "BtnCamera";
            this.BtnCamera.ShowMore = false;
            this.BtnCamera.Size = new Size(60, 40);
            this.BtnCamera.TabIndex = 109;
            this.BtnCamera.TextDest = "摄像头";
            // 
            // tb_title
            // 
            this.tb_title.BorderStyle = BorderStyle.None;
            this.tb_title.Font = new Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.tb_title.Location = new Point(83, 42);
            this.tb_title.MaxLength = 25;
            this.tb_title.Name = "tb_title";
            this.tb_title.Size = new Size(297, 22);
            this.tb_title.TabIndex = 112;
            this.tb_title.TextAlign = HorizontalAlignment.Center;
            this.tb_title.Visible = false;
            this.tb_title.TextChanged += new EventHandler(this.tb_title_TextChanged);
            // 
            // iv_tip
            // 
            this.iv_tip.Image = Resources.ic_warning;
            this.iv_tip.Location = new Point(434, 43);
            this.iv_tip.Name = "iv_tip";
            this.iv_tip.Size = new Size(20, 20);
            this.iv_tip.SizeMode = PictureBoxSizeMode.StretchImage;
            this.iv_tip.TabIndex = 115;
            this.iv_tip.TabStop = false;
            this.toolTip1.SetToolTip(this.iv_tip, "和好友输入相同的会议id将进入相同的房间");
            this.iv_tip.Visible = false;
            // 
            // FrmCreateMeet
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.ClientSize = new Size(490, 427);
            this.Controls.Add(this.iv_tip);
            this.Controls.Add(this.BtnCamera);
            this.Controls.Add(this.BtnAudio);
            this.Controls.Add(this.tv_line);
            this.Controls.Add(this.tv_hint);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnInviteFrds);
            this.Controls.Add(this.tb_title);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmCreateMeet";
            this.ShowBorder = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "创建会议";
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            ((ISupportInitialize)(this.iv_tip)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
