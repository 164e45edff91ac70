/*
 * Lets the user enter a numeric meeting ID, choose a camera and microphone, and join that meeting.
 * On load the form lists the input devices, picks a default for each and sets the toggle buttons
 * through RefreshDeviceCount and ChangeDeviceUI. Clicking join checks the ID's length, looks the
 * meeting up to learn its type, then calls the join endpoint with audio and camera flags limited
 * by that type. On success it opens a speech or main meeting window, depending on the type in the
 * reply, and closes itself. isAudio and isCamera hold the toggle state, and kernel holds the one
 * live camera preview.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Properties;
using BaseControls;
using MediaLibrary.Utils;
using MediaLibrary;

namespace WinFrmTalk.Meeting
{
    public partial class FrmJoinMeet : FrmBase
    {
        /// <summary>
        /// Names of the selected devices. The Load handler fills them only while they are still
        /// null or empty, so a choice made earlier is kept.
        /// </summary>
        private string audio_checked, video_checked;
        private bool isCamera;
        private bool isAudio;
        /// <summary>
        /// Time of the last accepted camera toggle, in TimeUtils.CurrentIntTime units. It starts at
        /// 0, so the first click is never blocked.
        /// </summary>
        private long click_time;
        private CameraKernel kernel;
        private List<string> audio_name = new List<string>();
        private List<string> video_name = new List<string>();

        /// <summary>
        /// Set from the meeting lookup, or by a caller before the form loads. While it stays
        /// unkown, both AvaliableAudio and AvaliableCamera return false.
        /// </summary>
        public MeetType meetType { get;set;} = MeetType.unkown;

        public FrmJoinMeet()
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
            // Device enumeration is wired to Load only when Program.IsRuning is true. Otherwise
            // both name lists stay empty, and clicking either device button shows the no-devices
            // tip.
            if (Program.IsRuning)
            {
                Load += FrmCreateMeet_Load;
            }
        }

        /// <summary>
        /// Each lookup passes the control's current text as its fallback, so the designer's text
        /// stays if a key is missing.
        /// </summary>
        private void LoadLanguageText()
        {
            if (!Applicate.ENABLE_MULTI_LANGUAGE)
            {
                return;
            }

            BtnCamera.TextDest = LanguageXmlUtils.GetValue("camera", BtnCamera.TextDest);
            BtnAudio.TextDest = LanguageXmlUtils.GetValue("mic", BtnAudio.TextDest);

            btnInviteFrds.Text = LanguageXmlUtils.GetValue("join_meet", btnInviteFrds.Text);
            this.Text = LanguageXmlUtils.GetValue("join_meet", this.Text);
            tv_hint.Text = LanguageXmlUtils.GetValue("please_input_the_meeting_id", tv_hint.Text);
        }

        private void FrmCreateMeet_Load(object sender, EventArgs e)
        {
            video_name.Clear();
            audio_name.Clear();

            // The default camera is the last one listed, while the default microphone further down
            // is the first one listed.
            var device_video = MediaHelper.GetInputCamera();
            if (device_video.IsNull())
            {
                video_checked = "";
            }
            else
            {
                if(device_video.Count > 0)
                {
                    BtnCamera.ShowMore = true;
                }
                foreach (var item in device_video)
                {
                    video_name.Add(item.Name);
                }
                if (video_checked.IsNull())
                {
                    video_checked = device_video[device_video.Count-1].Name;
                } 
            }

            var device_audio = MediaHelper.GetInputAudio();
            if (device_audio.IsNull())
            {
                audio_checked = "";
            }
            else
            {
                if(device_audio.Count > 0)
                {
                    BtnAudio.ShowMore = true;
                }
                foreach (var item in device_audio)
                {
                    audio_name.Add(item.Name);
                }
                if (audio_checked.IsNull())
                {
                    audio_checked = device_audio[0].Name;
                }
            }
            // Overrides the ShowMore values set above, so the more arrow only appears when there
            // are two or more devices.
            RefreshDeviceCount();
        }

        private void btnInviteFrds_Click(object sender, EventArgs e)
        {
            string title = tb_title.Text;
            if (title.IsNull())
            {
                ShowTip(LanguageXmlUtils.GetValue("conference_id_cannot_be_empty", "会议ID不能为空"), true);
                return;
            }
            // IDs of 5 to 25 characters pass. For example "1234" is rejected here and "12345"
            // reaches the lookup.
            if (title.Length < 5)
            {
                ShowTip(LanguageXmlUtils.GetValue("conference_id_cannot_be_less_than_6_characters", "会议ID不能少于6位"), true);
                return;
            }
            if (title.Length > 25)
            {
                ShowTip(LanguageXmlUtils.GetValue("conference_id_cannot_be_greater_than_25_digits", "会议ID不能大于25位"), true);
                return;
            }
            HttpFindMeet(title);
        }

        private void HttpFindMeet(string MeetId)
        {
            // NoErrorTip suppresses the HTTP helper's own error message, so a failed lookup only
            // shows the not-found tip below.
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "conference/find")
               .AddParams("conferenceID", MeetId)
               .NoErrorTip()
               .Build(false).ExecuteJson<MeetInfo>((sccess,result)=>
               {
                   if (sccess)
                   {
                       // meetType must be set before the two availability checks below, because
                       // both read it.
                       meetType = MeetingManager.HttpTypeToMeet(result.type);
                       // A microphone or camera that is switched on is sent as on only when the
                       // meeting type allows it. For example, in a walkie-talkie AvaliableAudio is
                       // false, so audio goes as false even when isAudio is set.
                       bool audio = isAudio && AvaliableAudio();
                       bool camera = isCamera && AvaliableCamera();
                       HttpJoinMeet(MeetId, audio, camera);
                   }
                   else
                   {
                       ShowTip(LanguageXmlUtils.GetValue("this_meeting_cannot_be_found", "找不到此会议"), true);
                   }
               });
        }

        private void HttpJoinMeet(string title, bool audio, bool camera)
        {
            // The toggle states go to the server as "1"/"0" strings.
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "conference/add")
               .AddParams("access_token", Applicate.Access_Token)
               .AddParams("silence", audio ? "1" : "0")
               .AddParams("camera", camera ? "1" : "0")
               .AddParams("conferenceID", title)
               .Build(false).Execute((sccess, result) =>
               {
                   if (sccess)
                   {
                       // A reply of type 3 opens the speech window and any other type opens the
                       // main meeting window. Neither is opened if one is already showing, but
                       // this form still closes. A failed join leaves the form open with no
                       // message.
                       if (UIUtils.DecodeInt(result, "type") == 3)
                       {
                           if (Applicate.GetWindow<FrmMeetingSpeech1>() == null)
                           {
                               FrmMeetingSpeech1 frmMeetingSpeech = new FrmMeetingSpeech1();
                               frmMeetingSpeech.SetContentData(title, "", 0L);
                               frmMeetingSpeech.Show();
                           }
                       }
                       else
                       {
                           if (Applicate.GetWindow<FrmMeetMain>() == null)
                           {
                               FrmMeetMain frmMeetMain = new FrmMeetMain();
                               frmMeetMain.SetContentData(title, "", camera, audio);
                               frmMeetMain.Show();
                           }
                       }
                       this.Close();
                   }
               });
        }

        private void BtnAudio_MouseClick(object sender, MouseEventArgs e)
        {
            if (audio_name.IsNull())
            {
                ShowTip(LanguageXmlUtils.GetValue("no_devices_available", "没有可用的设备"), true);
                return;
            }
            // Only the requested audio state is flipped; the camera keeps its current state.
            ChangeDeviceUI(!isAudio, isCamera);
        }

        private void BtnCamera_MouseClick(object sender, MouseEventArgs e)
        {
            if (video_name.IsNull())
            {
                ShowTip(LanguageXmlUtils.GetValue("no_devices_available", "没有可用的设备"), true);
                return;
            }

            // Because meetType stays unkown until a lookup succeeds, this blocks the camera unless
            // a caller set a video type first.
            if (!AvaliableCamera())
            {
                ShowTip(LanguageXmlUtils.GetValue("the_camera_cannot_be_turned_on_in_the_current_mode", "当前模式无法开启摄像头"), true);
                return;
            }

            int nowtime = TimeUtils.CurrentIntTime();
            // Debounce: with click_time 100, a click at 101 is rejected and a click at 102 is
            // accepted.
            if (nowtime - click_time < 2)
            {
                ShowTip(LanguageXmlUtils.GetValue("please_wait", "请稍候"), true);
                return;
            }

            click_time = nowtime;

            bool state = ChangeDeviceUI(isAudio, !isCamera);

            // The preview only starts or stops when ChangeDeviceUI accepted the change, so the
            // picture box follows isCamera.
            if (state)
            {
                if (!isCamera)
                {
                    StopCameraPreview();
                }
                else
                {
                    StartCameraPreview(video_checked);
                }
            }
        }

        /// <summary>
        /// Changes only the devices whose requested state differs from the current one. If the
        /// needed device list is empty, it turns that device off, shows the unavailable icon and
        /// returns false at once. When the camera step fails this way, the audio step is skipped.
        /// </summary>
        private bool ChangeDeviceUI(bool audio, bool camera)
        {
            if (isCamera != camera)
            {
                if (video_name.IsNull())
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
                if (audio_name.IsNull())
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

        private void RefreshDeviceCount()
        {
            if (video_name.IsNull())
            {
                isCamera = false;
                BtnCamera.Image = Resources.ic_meet_camera2;
            }

            BtnCamera.ShowMore = video_name.Count > 1;

            if (audio_name.IsNull())
            {
                isAudio = false;
                BtnAudio.Image = Resources.ic_meet_voice2;
            }

            BtnAudio.ShowMore = audio_name.Count > 1;

            // Turns each device on only if the current meeting type allows it. With meetType
            // unkown, both end up off.
            ChangeDeviceUI(AvaliableAudio(), AvaliableCamera());
        }

        private void BtnAudio_MoreClick(object sender, EventArgs e)
        {
            if (audio_name.IsNull())
            {
                return;
            }
            // Only one device picker can be open at a time, shared by the microphone and camera
            // buttons.
            if (Applicate.GetWindow<FrmMeetSelectText>() != null)
            {
                return;
            }
            FrmMeetSelectText frm = new FrmMeetSelectText();
            Point location = GetCenterPoint(BtnAudio, audio_name);
            // The picker reports the chosen name back through this callback, which updates the
            // matching selection field.
            frm.ItemChecked = Audio_Checked;
            frm.Location = location;
            frm.SetContentData("麦克风", audio_name, audio_checked);
            frm.Show();
        }

        private void BtnCamera_MoreClick(object sender, EventArgs e)
        {
            if (video_name.IsNull())
            {
                return;
            }
            if (Applicate.GetWindow<FrmMeetSelectText>() != null)
            {
                return;
            }
            FrmMeetSelectText frm = new FrmMeetSelectText();
            Point location = GetCenterPoint(BtnCamera, video_name);
            frm.ItemChecked = Camera_Checked;
            frm.Location = location;
            frm.SetContentData("摄像头", video_name, video_checked);
            frm.Show();
        }

        private void Audio_Checked(string obj)
        {
            audio_checked = obj;
        }

        /// <summary>
        /// A new camera choice restarts the preview right away only while the camera is on and the
        /// type allows it. Otherwise the choice is just stored for the next toggle.
        /// </summary>
        private void Camera_Checked(string obj)
        {
            video_checked = obj;
            if (isCamera && AvaliableCamera())
            {
                StartCameraPreview(obj);
            }
        }

        /// <summary>
        /// Places the picker above the button. The height grows 36 per item plus 62, so 2 items
        /// give 134 and Y is the form Y plus the button Y minus 149. X moves 80 left of the
        /// button's offset, which for BtnCamera at 83 gives form X + 3.
        /// </summary>
        private Point GetCenterPoint(MeetTextButton btn, List<string> items)
        {
            int height = items.Count * 36 + 62;
            return new Point()
            {
                X = this.Location.X + btn.Location.X + 45 - 125,
                Y = this.Location.Y + btn.Location.Y - height - 15
            };
        }

        /// <summary>
        /// Both focus handlers reuse the TextChanged logic so the underline colour updates when
        /// focus changes.
        /// </summary>
        private void Tb_title_LostFocus(object sender, EventArgs e)
        {
            tb_title_TextChanged(sender, e);
        }

        private void Tb_title_GotFocus(object sender, EventArgs e)
        {
            tb_title_TextChanged(sender, e);
        }

        private void Tb_title_KeyPress(object sender, KeyPressEventArgs e)
        {
            Console.WriteLine(e.KeyChar);
            // Only the digits 0 to 9 (48 to 57) and backspace (8) get through. For example 'a'
            // (97) and space (32) are marked handled and dropped.
            if ((e.KeyChar == 32) || (e.KeyChar == 13))
            {
                e.Handled = true;
            }
            if ((e.KeyChar < 48) || (e.KeyChar > 57))
            {
                if (e.KeyChar != 8)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// The text box is hidden at first, under the hint label. Clicking the hint shows it on top
        /// and gives it focus.
        /// </summary>
        private void tv_hint_Click(object sender, EventArgs e)
        {
            tb_title.Visible = true;
            tb_title.BringToFront();
            tb_title.Focus();
        }

        /// <summary>
        /// Clicking the form with an empty ID puts the hint back in front and moves focus to the
        /// join button, so the underline turns gray.
        /// </summary>
        private void FrmCreateMeet_Click(object sender, EventArgs e)
        {
            if (tb_title.TextLength == 0)
            {
                tv_hint.BringToFront();
                btnInviteFrds.Focus();
            }
        }

        #region 摄像头初始化
        public void StartCameraPreview(string device_name)
        {
            // Any running preview is stopped before a new kernel replaces it, so only one preview
            // from this form uses the picture box.
            if (kernel != null) if (kernel.Playing) kernel.Stop();
            kernel = new CameraKernel();
            kernel.Play(device_name, pictureBox1);
        }

        private void StopCameraPreview()
        {
            if (kernel != null)
            {
                if (kernel.Playing) kernel.Stop();
            }
            kernel = null;
            // Clears the last frame so the box returns to its blank background.
            pictureBox1.Image = null;
        }

        protected override bool InterceptClose()
        {
            // Stops the camera preview whenever a close is attempted, so the device is not left
            // open after the window goes away.
            StopCameraPreview();
            return false;
        }
        #endregion

        /// <summary>
        /// The camera can be used only in video meetings, and audio only in the voice, video and
        /// class meetings. Every other type, including unkown, disables both devices.
        /// </summary>
        public bool AvaliableCamera()
        {
            MeetType type = meetType;
            return type == MeetType.video;
        }

        public bool AvaliableAudio()
        {
            MeetType type = meetType;
            return type == MeetType.voice || type == MeetType.video || type == MeetType.class_video;
        }

        private void tb_title_TextChanged(object sender, EventArgs e)
        {
            // Red marks an ID at or past the 25-character limit and takes priority over the focus
            // colour. Green shows focus, and gray is used otherwise.
            if (tb_title.TextLength >= 25)
            {
                tv_line.BackColor = Color.Red;
            }
            else if (tb_title.Focused)
            {
                tv_line.BackColor = Color.FromArgb(49, 201, 49);
            }
            else
            {
                tv_line.BackColor = Color.LightGray;
            }
        }

        private void tb_title_KeyPress_1(object sender, KeyPressEventArgs e)
        {

        }
    }
}
