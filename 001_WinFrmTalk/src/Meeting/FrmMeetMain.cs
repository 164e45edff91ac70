/*
 * Runs one meeting session in a window. The caller passes the meeting id, room id and the wanted
 * camera and mic state through SetContentData before the form loads. On Load it subscribes to two
 * messenger channels, lists the input devices, fetches the meeting over HTTP, then joins the media
 * view and the socket room and starts a one-second clock. Incoming messages are moved onto the UI
 * thread and routed by type to the member list, the chat list or the local device state. Local
 * toggles and leaving both follow a fixed order: update local state, tell the media view, then
 * send the HTTP request. ExitMeet tears the session down.
 */
using MediaLibrary;
using MediaLibrary.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;
using WinFrmTalk.View;

namespace WinFrmTalk.Meeting
{
    public partial class FrmMeetMain : FrmBase
    {
        /// <summary>
        /// Local mic and camera state. Only ChangeDeviceAudio, ChangeDeviceCamera and InitMeetView
        /// write these, and the Change methods force them to false when no matching device was
        /// found.
        /// </summary>
        private bool isAudio = false;
        private bool isCamera = false;

        /// <summary>
        /// Starts as the host from conference/find and is replaced by MeetMemberRole messages.
        /// Comparing it with the own user id decides every host-only action below.
        /// </summary>
        private string ManagerId { get; set; }
        private string MeetId { get; set; }
        private string RoomId { get; set; }
        /// <summary>
        /// True when the meeting's start time was still in the future at load. In that case the
        /// host's close button skips the close-tip window and exits directly.
        /// </summary>
        private bool IsAdvanceMeet { get; set; }
        private MeetType meetType { get; set; }
        private string MeetName { get; set; }

        /// <summary>
        /// True while the member list is shown and false while the chat list is shown. The
        /// constructor sets it to true to match the designer, where the chat list starts hidden.
        /// </summary>
        private bool tagMember = false;
        /// <summary>
        /// Set as soon as an exit or terminate request is sent, or by ExitMeet. Once set, incoming
        /// messages are dropped during teardown.
        /// </summary>
        private bool CloseMeeted = false;

        /// <summary>
        /// The camera and mic state asked for by the caller. InitMeetView grants each one only when
        /// a matching input device exists.
        /// </summary>
        public bool askCamera = false;
        public bool askAudio = false;

        /// <summary>
        /// Name of the device last picked in the selection popup. It is handed back to the popup as
        /// its preselected item and cleared when no device is found.
        /// </summary>
        private string video_checked = "";
        private string audio_checked = "";

        /// <summary>
        /// Seconds counted by timer1 since the form loaded; it drives the mm:ss label.
        /// </summary>
        private int timeCount = 0;

        private void LoadLanguageText()
        {
            // When multi-language is off, the designer texts stay as they are. Otherwise each
            // GetValue call falls back to the current text when its key is missing.
            if (!Applicate.ENABLE_MULTI_LANGUAGE)
            {
                return;
            }
            this.BtnMember.TextDest = LanguageXmlUtils.GetValue("participant", this.BtnMember.TextDest);
            this.BtnChat.TextDest = LanguageXmlUtils.GetValue("chat", this.BtnChat.TextDest);
            this.BtnCamera.TextDest = LanguageXmlUtils.GetValue("camera", this.BtnCamera.TextDest);
            this.BtnAudio.TextDest = LanguageXmlUtils.GetValue("mic", this.BtnAudio.TextDest);
            this.BtnClose.TextDest = LanguageXmlUtils.GetValue("leave", this.BtnClose.TextDest);

        }
        /// <summary>
        /// The member list reports clicks through callbacks rather than events, so these
        /// assignments must happen before the list is used. Work that needs the meeting id is
        /// deferred to Load, so SetContentData can run between construction and Show.
        /// </summary>
        public FrmMeetMain()
        {
            InitializeComponent();

            this.TitleNeed = false;
            this.tagMember = true;
            this.Icon = System.Drawing.Icon.FromHandle(WinFrmTalk.Properties.Resources.Icon.Handle);
            LoadLanguageText();
            this.MemberListLayout.AllMute = ClickAllMute;
            this.MemberListLayout.MemberMute = ClickMemberMute;
            this.MemberListLayout.MemberCamera = ClickMemberCamera;
            this.MemberListLayout.MemberInvate = MemberInvate;
            this.BtnAudio.MoreClick += BtnAudio_MoreClick;
            this.BtnCamera.MoreClick += BtnCamera_MoreClick;
            this.Load += FrmMeetMain_Load;
        }

        /// <summary>
        /// Must be called before the form is shown, because FrmMeetMain_Load reads MeetId,
        /// askCamera and askAudio.
        /// </summary>
        public void SetContentData(string meetId, string roomId,bool camera,bool audio)
        {
            this.MeetId = meetId;
            this.RoomId = roomId;
            this.askCamera = camera;
            this.askAudio = audio;
        }

        private void FrmMeetMain_Load(object sender, EventArgs e)
        {
            // Both channels use the same handler, which tells chat messages from control messages
            // by type. Registering here, before the room is joined, lets messages arriving after
            // the join reach the form.
            Messenger.Default.Register<MessageObject>(this, "meet_control_msg", ReceMessageThread);
            Messenger.Default.Register<MessageObject>(this, "meet_normal_chat_msg", ReceMessageThread);
            // The order matters. InitDeviceList sets isAudio and isCamera through InitMeetView,
            // and LoadMeetingData later passes those values to JoinMeet.
            InitDeviceList();
            LoadMeetingData();
            timer1.Start();
        }

        public void ReceMessageThread(MessageObject msg)
        {
            // Messages that arrive after leaving has started are ignored, so a closing form is not
            // updated.
            if (this.CloseMeeted)
            {
                return;
            }
            // Messages raised on a background thread are passed back to this same method on the UI
            // thread through a blocking Invoke. After that, the type check runs on the UI thread.
            if (System.Threading.Thread.CurrentThread.IsBackground && !base.IsDisposed)
            {
                DelegateMessage method = new DelegateMessage(this.ReceMessageThread);
                base.Invoke(method, new object[] { msg });
                return;
            }
            if (msg.type == kWCMessageType.Text)
            {
                HandlerChatMsg(msg);
                return;
            }
            HandlerControlMsg(msg);
        }

        public void HandlerControlMsg(MessageObject msg)
        {
            switch (msg.type)
            {
                case kWCMessageType.MeetMemberJoin:
                    // location_x and location_y carry the joining member's two state flags for
                    // AddMember, where 1 means true.
                    MemberListLayout.AddMember(msg.fromUserId, msg.fromUserName, msg.location_x == 1, msg.location_y == 1);
                    break;
                case kWCMessageType.MeetMemberExit:
                    string userID = msg.fromUserId;
                    // A non-empty content means someone else removed toUserId from the meeting. An
                    // empty content means the sender left on their own. If the user who left is
                    // this user, the whole session is closed.
                    if (!string.IsNullOrEmpty(msg.content))
                    {
                        userID = msg.toUserId;
                    }
                    if (userID == Applicate.MyAccount.userId)
                    {
                        this.ExitMeet();
                        HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("the_host_removed_me_from_the_meeting", "主持人将我移出了会议"));
                    }
                    else
                    {
                        MemberListLayout.ExitMember(userID);
                    }
                    break;
                case kWCMessageType.MeetMemberRole:
                    // The content holds the new host's user id. It updates both the list and
                    // ManagerId, so later host checks follow the new role.
                    MemberListLayout.SetMemberRole(msg.content);
                    ManagerId = msg.content;
                    if (ManagerId == Applicate.MyAccount.userId)
                    {
                        ShowTip($"你已被{ msg.fromUserName}设置为会议新主持人", true);
                    }
                    else
                    {
                        ShowTip($"{ msg.toUserName}成为了新的主持人", true);
                    }
                    break;
                case kWCMessageType.MeetMemberAudio:
                    // A content of "1" means the member's mic is on; any other value means it is
                    // off. The camera case below follows the same rule.
                    MemberListLayout.SetMemberAudio(msg.toUserId, msg.content == "1");
                    break;
                case kWCMessageType.MeetMemberCamera:
                    MemberListLayout.SetMemberCamera(msg.toUserId, msg.content == "1");
                    break;
                case kWCMessageType.MeetRequestCamera:
                    // Only acts when this user is the target and is not the host. With no device
                    // found, only a tip is shown; otherwise a prompt can turn the device on.
                    if (ManagerId != Applicate.MyAccount.userId && msg.toUserId == Applicate.MyAccount.userId)
                    {
                        if (UIUtils.IsNull(video_name))
                        {
                            ShowTip(LanguageXmlUtils.GetValue("the_host_invites_you_to_turn_on_the_camera", "主持人邀请您开启摄像头"), true);
                        }
                        else
                        {
                            ShowPromptTipBox(LanguageXmlUtils.GetValue("invites_open_camera_on_now", "主持人邀请您开启摄像头,是否立即开启?"), "camera");
                        }

                    }
                    break;
                case kWCMessageType.MeetRequestAudio:
                    if (ManagerId != Applicate.MyAccount.userId && msg.toUserId == Applicate.MyAccount.userId)
                    {
                        if (UIUtils.IsNull(audio_name))
                        {
                            ShowTip(LanguageXmlUtils.GetValue("the_host_invites_you_to_turn_on_the_microphone", "主持人邀请您开启麦克风"), true);
                        }
                        else
                        {
                            ShowPromptTipBox(LanguageXmlUtils.GetValue("invites_open_audio_on_now", "主持人邀请您开启麦克风,是否立即开启?"), "audio");
                        }
                    }
                    break;
                case kWCMessageType.MeetMemberListAudio:
                    // A content of "0" means everyone is muted. This matches HttpAllMute, which
                    // sends "0" when muting.
                    if ("0" == msg.content)
                    {
                        ShowTip(LanguageXmlUtils.GetValue("the_host_turned_on_all_mutes", "主持人开启了全体静音"), true);
                    }
                    else
                    {
                        ShowTip(LanguageXmlUtils.GetValue("the_host_canceled_the_silence", "主持人取消了全体静音"), true);
                    }
                    if (msg.content == "0")
                    {
                        // On mute-all, a non-host turns its own mic off locally and in the media
                        // view. The member list marks every member as muted for all users, the
                        // host included.
                        if (ManagerId != Applicate.MyAccount.userId)
                        {
                            ChangeDeviceAudio(false);
                            MeetCoreLayout.ChangeDevice(false, isCamera);
                        }
                        MemberListLayout.SetMemberDisaudio();
                    }
                    else
                    {
                        // When mute-all is lifted, a non-host that has a mic is offered to turn it
                        // back on. Nothing changes until they confirm.
                        if (ManagerId != Applicate.MyAccount.userId && !UIUtils.IsNull(audio_name))
                        {
                            ShowPromptTipBox("主持人取消了全体静音,是否立即开启麦克风?", "audio");
                        }
                    }
                    break;
                case kWCMessageType.MeetClose:
                    // A close message for a different meeting id is ignored.
                    if (msg.objectId == MeetId)
                    {
                        this.ExitMeet();
                        HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("the_host_ended_the_meeting", "主持人结束了会议"));
                    }
                    break;
                default:
                    break;
            }
        }

        private void ShowPromptTipBox(string tip_text,string type)
        {
            // The form is restored from minimized first, so the modal prompt is not hidden behind
            // a minimized owner. On OK the chosen device is turned on, the media view is updated
            // and the server is told, while the other device keeps its current state.
            var _FrmMeetPrompt = new FrmMeetPrompt();
            _FrmMeetPrompt.TipText = tip_text;
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.WindowState = FormWindowState.Normal;
            }
            if (_FrmMeetPrompt.ShowDialog(this) == DialogResult.OK)
            {
                if("audio" == type)
                {
                    ChangeDeviceAudio(true);
                    HttpMemberMute(Applicate.MyAccount.userId, true);
                    MeetCoreLayout.ChangeDevice(true, isCamera);
                }
                else
                {
                    ChangeDeviceCamera(true);
                    HttpMemberCamera(Applicate.MyAccount.userId, true);
                    MeetCoreLayout.ChangeDevice(isAudio, true);
                }
            }
        }
        public void HandlerChatMsg(MessageObject msg)
        {
            this.ChatsListLayout.HandlerMessage(msg);
            // The unread dot is set and redrawn only once while the chat list is hidden. Later
            // messages skip this step until the dot is cleared elsewhere.
            if (!ChatsListLayout.Visible && !BtnChat.DrawDot)
            {
                BtnChat.DrawDot = true;
                BtnChat.RefreshDot();
            }
        }

        private void ClickMemberCamera(MeetUsers data)
        {
            // In a class_video meeting, the camera column can only be toggled on the host's own
            // row; every other row gets a tip.
            if (meetType == MeetType.class_video && data.userId != ManagerId)
            {
                ShowTip(LanguageXmlUtils.GetValue("only_the_host_can_use_the_camera", "只有主持人才可以使用摄像头"), true);
                return;
            }
            // Clicking one's own row behaves like the toolbar camera button. For another member,
            // only the host sends a request, asking for the opposite of that member's current
            // state. The list is not changed locally here.
            if (data.userId == Applicate.MyAccount.userId)
            {
                BtnCamera_Click(null, null);
            }
            else
            {
                if (ManagerId == Applicate.MyAccount.userId)
                {
                    HttpMemberCamera(data.userId, !data.IsCamera);
                }
            }
        }
        private void ClickMemberMute(MeetUsers data)
        {
            // Same routing as the camera column: one's own row acts like the mic button, and only
            // the host can change another member's mic through the server.
            if (data.userId == Applicate.MyAccount.userId)
            {
                this.BtnAudio_Click(null, null);
            }
            else
            {
                if (ManagerId == Applicate.MyAccount.userId)
                {
                    HttpMemberMute(data.userId, !data.IsAudio);
                }
            }
        }

        private void BtnAudio_Click(object sender, EventArgs e)
        {
            // Flips the local state first, then passes both states to the media view, then reports
            // the new mic state for this user to the server. With no recording device, only a tip
            // is shown.
            if (!UIUtils.IsNull(audio_name))
            {
                ChangeDeviceAudio(!isAudio);
                MeetCoreLayout.ChangeDevice(isAudio, isCamera);
                HttpMemberMute(Applicate.MyAccount.userId, isAudio);
            }
            else
            {
                ShowTip(LanguageXmlUtils.GetValue("no_recording_device_found", "未发现录音设备"), true);
            }
        }

        private void BtnCamera_Click(object sender, EventArgs e)
        {
            // In a class_video meeting a non-host cannot toggle the camera, even when a camera
            // exists.
            if (meetType == MeetType.class_video && ManagerId != Applicate.MyAccount.userId)
            {
                ShowTip(LanguageXmlUtils.GetValue("only_the_host_can_use_the_camera", "只有主持人才可以使用摄像头"), true);
                return;
            }
            if (!UIUtils.IsNull(video_name))
            {
                ChangeDeviceCamera(!isCamera);
                MeetCoreLayout.ChangeDevice(isAudio, isCamera);
                HttpMemberCamera(Applicate.MyAccount.userId, isCamera);
            }
            else
            {
                ShowTip(LanguageXmlUtils.GetValue("no_camera_devices_found", "未发现摄像头设备"), true);
            }
        }

        public void ChangeDeviceCamera(bool camera)
        {
            // Shows one of three icons: camera2 when no camera is found (and the state is forced
            // off), camera1 when on, camera0 when off.
            if (UIUtils.IsNull(video_name))
            {
                this.isCamera = false;
                this.BtnCamera.Image = WinFrmTalk.Properties.Resources.ic_meet_camera2;
                return;
            }
            this.isCamera = camera;
            this.BtnCamera.Image = (this.isCamera ? WinFrmTalk.Properties.Resources.ic_meet_camera1 : WinFrmTalk.Properties.Resources.ic_meet_camera0);
        }

        private void ChangeDeviceAudio(bool audio)
        {
            // Uses the same three-icon rule as the camera: voice2 with no mic, voice1 when on,
            // voice0 when off.
            if (UIUtils.IsNull(audio_name))
            {
                this.isAudio = false;
                this.BtnAudio.Image = WinFrmTalk.Properties.Resources.ic_meet_voice2;
                return;
            }
            this.isAudio = audio;
            this.BtnAudio.Image = (this.isAudio ? WinFrmTalk.Properties.Resources.ic_meet_voice1 : WinFrmTalk.Properties.Resources.ic_meet_voice0);
        }

        private void ClickAllMute(bool state)
        {
            HttpAllMute(state);
        }

        private void BtnCloseMeet_Click(object sender, EventArgs e)
        {
            // The host of a meeting that has already started gets a small tip window near the
            // bottom-right corner. For example, a 1024x724 form at (100,50) places it at
            // (672,584). An open tip window is reused and only moved. Everyone else, and the host
            // of a future meeting, sends the exit request directly.
            if (ManagerId == Applicate.MyAccount.userId && !IsAdvanceMeet)
            {
                var _FrmMeetCloseTip = Applicate.GetWindow<FrmMeetCloseTip>();
                Point p;
                p = new Point();
                p.X = this.Location.X + (this.Width - 452);
                p.Y = this.Location.Y + (this.Height - 190);
                if (_FrmMeetCloseTip == null)
                {
                    _FrmMeetCloseTip = new FrmMeetCloseTip();
                    if (Applicate.LANGUAGE_TAG == "en")
                    {
                        _FrmMeetCloseTip.Width = 200;
                    }
                    // On the tip window, the exit choice only reminds the host to hand over the
                    // role, while the close choice ends the meeting for everyone.
                    _FrmMeetCloseTip.ExitClick = TransferManager;
                    _FrmMeetCloseTip.CloseClick = HttpCloseMeet;
                    _FrmMeetCloseTip.Location = p;
                    _FrmMeetCloseTip.Show();
                }
                else
                {
                    _FrmMeetCloseTip.Location = p;
                    _FrmMeetCloseTip.Show();
                }
            }
            else
            {
                HttpExitMeet();
            }
        }



        protected override bool InterceptClose()
        {
            // Returns true to take over the window close, so closing runs through the same leave
            // flow as the close button. ExitMeet later sets isClosed before it calls Close.
            this.BtnCloseMeet_Click(null, null);
            return true;
        }
        private void TransferManager()
        {
            ShowTip(LanguageXmlUtils.GetValue("you_need_to_transfer_your_admin_role", "需要先转让管理员身份,才能离开会议"), true);
        }

        private void LoadMeetingData()
        {
            // On success the meeting fields are filled and Applicate.MeetId is set for the rest of
            // the app. The title is built from the meeting id, not from the name. On failure the
            // callback does nothing, and the form stays open without joining.
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "conference/find").AddParams("conferenceID", this.MeetId).Build(false)
            .ExecuteJson<MeetInfo>(delegate (bool sccess, MeetInfo result)
            {
                if (sccess)
                {
                    Applicate.MeetId = this.MeetId;
                    this.MeetName = result.title;
                    this.ManagerId = result.userId;
                    this.meetType = MeetingManager.HttpTypeToMeet(result.type);
                    this.RoomId = result.roomId;
                    // startTime is compared with the current time in milliseconds; a start time
                    // later than now marks the meeting as booked in advance.
                    this.IsAdvanceMeet = result.startTime > TimeUtils.CurrentTimeMillis();
                    this.tvMeetTitle.Text = LanguageXmlUtils.GetValue("meeting", "会议") + MeetId;
                    MemberListLayout.SetDatas(this.MeetId, result.userId, this.RoomId, true);
                    ChatsListLayout.SetDatas(result);
                    // The host's close button reads as leave and a member's as exit. This replaces
                    // the designer text and any text set by LoadLanguageText.
                    if (ManagerId == Applicate.MyAccount.userId)
                    {
                        this.BtnClose.TextDest = LanguageXmlUtils.GetValue("leave", "离开");
                    }
                    else
                    {
                        this.BtnClose.TextDest = LanguageXmlUtils.GetValue("exit", "退出");
                    }

                    // The media view joins with the device state already settled by
                    // InitDeviceList, then the socket room for this meeting is joined.
                    MeetCoreLayout.JoinMeet(MeetId, isAudio, isCamera);
                    ChatMessageManager.mSocketCore.JoinRoom(this.MeetId, 20L);
                }
            });
        }

        private void HttpMemberMute(string userId, bool audio)
        {
            // Reports one user's mic state to the server, with silence "1" meaning on. The
            // callback is empty, so the local state stays as it is whatever the server replies.
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "conference/silence").AddParams("conferenceID", this.MeetId).AddParams("silence", (audio ? "1" : "0")).AddParams("toUserId", userId).Build(false)
                .Execute(delegate (bool sccess, Dictionary<string, object> data)
                {
                });
        }

        private void HttpMemberCamera(string userId, bool camera)
        {
            // Uses the same endpoint as the mic call but sends a camera parameter, with "1"
            // meaning on. The reply is ignored here too.
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "conference/silence").AddParams("conferenceID", this.MeetId).AddParams("camera", (camera ? "1" : "0")).AddParams("toUserId", userId).Build(false)
            .Execute(delegate (bool sccess, Dictionary<string, object> data)
            {
            });
        }

        private void HttpAllMute(bool mute)
        {
            // The flag is inverted: mute true sends allBanTalk "0". The incoming
            // MeetMemberListAudio message uses the same "0" to mean everyone is muted.
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "conference/all/silence").AddParams("allBanTalk", (mute ? "0" : "1")).AddParams("conferenceID", this.MeetId).Build(false)
            .Execute(delegate (bool sccess, Dictionary<string, object> data)
            {
            });
        }

        private void HttpCloseMeet()
        {
            // CloseMeeted is set before the request, so incoming messages stop at once. The form
            // is only torn down when the terminate request succeeds.
            this.CloseMeeted = true;
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "conference/terminate").AddParams("isterminate", "0").AddParams("conferenceID", this.MeetId).AddParams("toUserId", "").Build(false)
                .Execute(delegate (bool sccess, Dictionary<string, object> data)
                {
                    if (sccess)
                    {
                        this.ExitMeet();
                    }
                });
        }

        private void HttpExitMeet()
        {
            // As with terminating, messages stop when the request is sent, and ExitMeet runs only
            // when the server confirms the exit.
            this.CloseMeeted = true;
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "conference/exit").AddParams("conferenceID", this.MeetId).Build(false)
                .Execute(delegate (bool sccess, Dictionary<string, object> data)
                {
                    if (sccess)
                    {
                        this.ExitMeet();
                    }
                });
        }

        private void ExitMeet()
        {
            // Can be reached from a message handler or an HTTP callback. It clears the global
            // meeting id and unregisters from the messenger, then leaves the media view and the
            // socket room. The timer is stopped and disposed, and isClosed is set before Close, so
            // InterceptClose does not start the leave flow again.
            HttpUtils.Instance.PopView(this);
            Messenger.Default.Send("1", "notify_refresh_meet_record");
            this.CloseMeeted = true;
            Applicate.MeetId = "";
            Messenger.Default.Unregister(this);
            MeetCoreLayout.ExitMeet();
            ChatMessageManager.mSocketCore.ExitRoom(this.MeetId);
            timer1.Stop();
            timer1.Dispose();
            this.isClosed = true;
            this.Close();
        }

        private void BtnMember_Click(object sender, EventArgs e)
        {
            // Does nothing when the member list is already shown; otherwise it swaps the panels
            // and tells the chat list it is hidden.
            if (!tagMember)
            {
                tagMember = true;
                MemberListLayout.Visible = true;
                ChatsListLayout.Visible = false;
                ChatsListLayout.ToggleVisible(false);
            }
        }

        private void BtnChat_Click(object sender, EventArgs e)
        {
            // Mirrors the member button: it only acts when switching away from the member list,
            // and it tells the chat list it is now visible.
            if (tagMember)
            {
                tagMember = false;
                MemberListLayout.Visible = false;
                ChatsListLayout.Visible = true;
                ChatsListLayout.ToggleVisible(true);
            }
        }

        private void btnShare_Click(object sender, EventArgs e)
        {
            // Only one picker window is used; an open one is activated instead of creating
            // another.
            FrmTypeSelect _FrmSelectFriend = Applicate.GetWindow<FrmTypeSelect>();
            if (_FrmSelectFriend != null)
            {
                _FrmSelectFriend.Activate();
                return;
            }
            _FrmSelectFriend = new FrmTypeSelect();
            _FrmSelectFriend.LoadFriendsData(true, true, true, true, true);
            _FrmSelectFriend.Show();
            _FrmSelectFriend.AddConfrmListener(delegate (Dictionary<string, Friend> list)
            {
                // Sends a share bubble for this meeting to each chosen friend. The success tip
                // appears only when at least one friend was picked.
                if (list.Count > 0)
                {
                    foreach (Friend friend in list.Values)
                    {
                        ChatMessageManager.SendMeetShareBubble(friend, this.RoomId, this.MeetId, this.MeetName, this.meetType, true);
                    }
                    ShowTip(LanguageXmlUtils.GetValue("sharing_success", "分享成功"), true);
                }
            });
        }

        private void MemberInvate(Friend friend)
        {
            // Sends two invitations: a server call-out whose result is ignored, and a chat
            // invitation. The tip is shown on the FrmMeetMain window that GetWindow returns.
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "conference/call/out").AddParams("conferenceID", this.MeetId).AddParams("toUserId", friend.UserId).Build(false).Execute(null);

            ChatMessageManager.SendInvateGroupMeeting(friend, this.meetType, this.RoomId, this.MeetId);
            Applicate.GetWindow<FrmMeetMain>().ShowTip("已发送会议邀请...", true);
        }

        #region 音视频设置
        /// <summary>
        /// Names of the found input devices, filled by InitDeviceList. An empty list means no
        /// device, and that blocks every toggle, prompt and popup for that kind of device.
        /// </summary>
        private List<string> video_name = new List<string>();
        private List<string> audio_name = new List<string>();

        private void InitDeviceList()
        {
            video_name.Clear();
            audio_name.Clear();

            // Camera entries are listed by EntireName and mic entries by Name. The popup arrow is
            // shown only when more than one device of a kind exists.
            var camera = MediaHelper.GetInputCamera();
            if (UIUtils.IsNull(camera))
            {
                video_checked = "";
                BtnCamera.ShowMore = false;
            }
            else
            {
                BtnCamera.ShowMore = camera.Count > 1;
                foreach (var c in camera)
                {
                    video_name.Add(c.EntireName());
                }
            }

            var audio = MediaHelper.GetInputAudio();
            if (UIUtils.IsNull(audio))
            {
                audio_checked = "";
                BtnAudio.ShowMore = false;
            }
            else
            {
                BtnAudio.ShowMore = audio.Count > 1;
                foreach (var c in audio)
                {
                    audio_name.Add(c.Name);
                }
            }

            // Both lists are filled before this point. Device state is settled from them, and this
            // user's row is marked for any missing device.
            InitMeetView(UIUtils.IsNull(video_name), UIUtils.IsNull(audio_name));

            MemberListLayout.SetDeviceDisabel(Applicate.MyAccount.userId, UIUtils.IsNull(video_name), UIUtils.IsNull(audio_name));
        }

        private void InitMeetView(bool disCamera, bool disAudio)
        {
            // Each device is on only when it was requested and one exists. For example, askAudio
            // true with no mic gives isAudio false and the voice2 icon.
            if (askAudio)
            {
                if (!disAudio)
                {
                    isAudio = true;
                }
                else
                {
                    isAudio = false;
                }
            }
            else
            {
                isAudio = false;
            }

            if (askCamera)
            {
                if (!disCamera)
                {
                    isCamera = true;
                }
                else
                {
                    isCamera = false;
                }
            }
            else
            {
                isCamera = false;
            }

            ChangeDeviceAudio(isAudio);
            ChangeDeviceCamera(isCamera);
        }

        private void BtnAudio_MoreClick(object sender, EventArgs e)
        {
            // Opens the device popup only when a mic exists and no popup is already open. The last
            // picked name is preselected.
            if (UIUtils.IsNull(audio_name)) return;
            if (Applicate.GetWindow<FrmMeetSelectText>() != null) return;
            var _FrmSelectText = new FrmMeetSelectText();
            var center_point = GetCenterPoint(BtnAudio, audio_name);
            _FrmSelectText.ItemChecked = Audio_Checked;
            _FrmSelectText.Location = center_point;
            _FrmSelectText.SetContentData("麦克风", audio_name, audio_checked);
            _FrmSelectText.Show();
        }

        private void BtnCamera_MoreClick(object sender, EventArgs e)
        {
            if (UIUtils.IsNull(video_name)) return;
            // Like the camera button, choosing a camera in a class_video meeting is limited to the
            // host.
            if (meetType == MeetType.class_video && ManagerId != Applicate.MyAccount.userId)
            {
                ShowTip(LanguageXmlUtils.GetValue("only_the_host_can_use_the_camera", "只有主持人才可以使用摄像头"), true);
                return;
            }

            if (Applicate.GetWindow<FrmMeetSelectText>() != null) return;
            var _FrmSelectText = new FrmMeetSelectText();
            var center_point = GetCenterPoint(BtnCamera, video_name);
            _FrmSelectText.ItemChecked = Camera_Checked;
            _FrmSelectText.Location = center_point;
            _FrmSelectText.SetContentData("摄像头", video_name, video_checked);
            _FrmSelectText.Show();
        }
        private void Audio_Checked(string obj)
        {
            // Stores the pick so the next popup preselects it, and switches the media view to that
            // mic.
            this.audio_checked = obj;
            MeetCoreLayout.SetAudioDevice(obj);
        }
        private void Camera_Checked(string obj)
        {
            // Stores the camera pick for the next popup and switches the media view to that
            // camera.
            this.video_checked = obj;
            MeetCoreLayout.SetVideoDevice(obj);
        }
        private Point GetCenterPoint(Control btn, List<string> items)
        {
            // Places the popup above the given button, left-aligned with it, using 36 pixels per
            // item plus 62. With the form at (100,50) and two mics, the height is 134 and the
            // popup opens at (172,574) for BtnAudio at x 72 in the bottom panel at y 663.
            int height = (items.Count * 36) + 62;
            return new Point
            {
                X = this.Location.X + panel2.Location.X + btn.Location.X,
                Y = this.Location.Y + panel2.Location.Y - height - 5,
            };
        }
        #endregion

        private void timer1_Tick(object sender, EventArgs e)
        {
            timeCount++;
            // Shows minutes and seconds without wrapping the minutes. For example, 3725 seconds
            // shows as 62:05.
            tvTime.Text = $"{timeCount / 60:00}:{timeCount % 60:00}";
        }

        private void FrmMeetMain_SizeChanged(object sender, EventArgs e)
        {
            // After a resize, the media view lays itself out again and the clock label is centred
            // across the window's full width.
            MeetCoreLayout.Meet_SizeChanged();
            tvTime.Location = new Point((this.Width - tvTime.Width) / 2, tvTime.Location.Y);
        }
    }
}
