/*
 * Provides the chat window's input toolbar: a row of picture-box buttons whose click handlers
 * either open helper windows (emoji picker, history, vote, meeting, live, location) or collect
 * input (files, screenshots, photos, audio) and hand it to the host through the public Action
 * fields. SetChooseFriend must be called whenever the conversation changes. It stores the friend
 * in mFriend, which most handlers read, and shows or hides buttons by the friend's UserType and
 * IsGroup. Several handlers instead reach the hosting ShowMsgPanel through Parent.Parent and read
 * its ChooseTarget, so they do nothing unless the control sits two levels below that panel. The
 * screenshot context menu toggles a hide-window preference kept in Applicate.MyAccount.CaptureHide
 * and in local storage.
 */
using MediaLibrary;
using ScreenshotTool;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Live;
using WinFrmTalk.Model;
using WinFrmTalk.Meeting;
using WinFrmTalk.View;

namespace WinFrmTalk.Controls.CustomControls
{
    public partial class ChatxToolsLayout : UserControl
    {
        /// <summary>
        /// Current conversation, set by SetChooseFriend and null before it. The file, history,
        /// vote, live and location handlers read its members directly, so SetChooseFriend is
        /// expected to have run with a real friend first.
        /// </summary>
        private Friend mFriend;
        /// <summary>
        /// Outgoing callbacks assigned by the host; every one is invoked with ?. so an unassigned
        /// one just drops the result. ExpressionAction is not invoked here but is handed to the
        /// emoji tab each time it opens.
        /// </summary>
        public Action<ExpressionType, string> ExpressionAction;
        public Action<string[]> SendFileAction;
        /// <summary>
        /// Receives the capture window itself, and only when its DialogResult is OK.
        /// </summary>
        public Action<FrmCapture> CaptureAction;
        /// <summary>
        /// CameraAction and VideoAction are passed unchanged to Mediax.OpenTakePhoto and
        /// Mediax.OpenRecordVideo, which decide when to call them.
        /// </summary>
        public Action<string> CameraAction;
        public Action AudioAction;
        public Action<string> VideoAction;
        public Action EvaluateAction;

        public ChatxToolsLayout()
        {
            InitializeComponent();
            // ShowAlways lets the tooltips appear even when the containing form is not the active
            // window.
            toolTip.ShowAlways = true;
            btnVideo.Visible = false;//暂时不开放录制视频
            LoadLanguageText();

            // Syncs the menu check mark with the stored preference, where 1 means the parent form
            // is hidden during a capture.
            this.itemHideScreen.Checked = Applicate.MyAccount.CaptureHide == 1;
        }

        private void LoadLanguageText()
        {
            // With multi-language off, the tooltips and menu texts set in InitializeComponent stay
            // as they are.
            if (!Applicate.ENABLE_MULTI_LANGUAGE)
            {
                return;
            }
            this.toolTip.SetToolTip(this.btnEmoji, LanguageXmlUtils.GetValue("exps_default", "表情"));
            this.toolTip.SetToolTip(this.btnFile, LanguageXmlUtils.GetValue("tip_send_file", "发送文件"));
            this.toolTip.SetToolTip(this.btnScreen, LanguageXmlUtils.GetValue("tip_screen", "截图Alt+Z"));
            this.toolTip.SetToolTip(this.btnRecord, LanguageXmlUtils.GetValue("History", "聊天记录"));
            this.toolTip.SetToolTip(this.btnLocation, LanguageXmlUtils.GetValue("tip_send_position", "发送位置"));
            this.toolTip.SetToolTip(this.btnVoice, LanguageXmlUtils.GetValue("tip_record", "录音"));
            this.toolTip.SetToolTip(this.btnCamera, LanguageXmlUtils.GetValue("tip_photograph", "拍照"));
            this.toolTip.SetToolTip(this.btnVideo, LanguageXmlUtils.GetValue("tip_video", "录像"));
            this.toolTip.SetToolTip(this.btnLive, LanguageXmlUtils.GetValue("tip_live", "直播"));
            this.toolTip.SetToolTip(this.btnMeetVoice, LanguageXmlUtils.GetValue("tip_audio_chat", "语音聊天"));
            this.toolTip.SetToolTip(this.btnMeetVideo, LanguageXmlUtils.GetValue("tip_video_chat", "视频聊天"));
            this.toolTip.SetToolTip(this.btnMeetTalk, LanguageXmlUtils.GetValue("tip_speank_chat", "对讲机"));
            this.toolTip.SetToolTip(this.btnVote, LanguageXmlUtils.GetValue("group_voting", "群投票"));
            this.itemSendLocate.Text = LanguageXmlUtils.GetValue("btn_send_position", "发送位置");
            this.itemLocateShare.Text = LanguageXmlUtils.GetValue("location_sharing", "位置共享");
            // Unlike the lines above, this falls back to the current designer text instead of a
            // literal.
            this.itemHideScreen.Text = LanguageXmlUtils.GetValue("hide_window_screenshot", this.itemHideScreen.Text);
        }

        /// <summary>
        /// Suspending the control and both flow panels makes the visibility changes re-flow once at
        /// ResumeLayout instead of once per button. For a null friend or an empty UserId, mFriend
        /// is still replaced but every button keeps its previous visibility.
        /// </summary>
        internal void SetChooseFriend(Friend friend)
        {
            mFriend = friend;
            this.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            flowLayoutPanel2.SuspendLayout();
            if (friend != null && !UIUtils.IsNull(friend.UserId))
            {
                bool isMeet = Applicate.IsMeet;
                // UserType 3 hides the meeting voice and video buttons, 4 shows the evaluate
                // button, and 2 shows the switch button. Example: a group with Applicate.IsMeet
                // true and UserType 0 shows voice, video, talk, live and vote, and hides evaluate
                // and switch.
                bool isSupport = friend.UserType == 3;
                bool isEvaluate = friend.UserType == 4;
                bool isGroup = friend.IsGroup == 1;
                this.btnMeetVoice.Visible = isMeet && !isSupport;
                this.btnMeetVideo.Visible = isMeet && !isSupport;
                this.btnMeetTalk.Visible = isMeet && isGroup;
                this.btnEvaluate.Visible = isEvaluate;
                this.btnLive.Visible = isGroup;
                this.btnVote.Visible = isGroup;
                this.btnSwitch.Visible = (friend.UserType == 2);
            }
            flowLayoutPanel2.ResumeLayout();
            flowLayoutPanel1.ResumeLayout();
            this.ResumeLayout();
        }

        /// <summary>
        /// Copies only the three permission flags into the stored friend in place; mFriend must
        /// already be set. The file handler reads AllowUploadFile from mFriend, while the live and
        /// meeting handlers read these flags from the panel's ChooseTarget.
        /// </summary>
        public void RoomToggleChange(Friend friend)
        {
            mFriend.AllowUploadFile = friend.AllowUploadFile;
            mFriend.AllowConference = friend.AllowConference;
            mFriend.AllowOpenLive = friend.AllowOpenLive;
        }
        /// <summary>
        /// Time of the last accepted emoji click, as returned by TimeUtils.CurrentIntTime. A click
        /// less than 3 of those units after it is ignored; it starts at 0.
        /// </summary>
        int lasttime = 0;
        private void btnEmoji_MouseClick(object sender, MouseEventArgs e)
        {
            int currTime = TimeUtils.CurrentIntTime();
            if (currTime - lasttime < 3) return;
            lasttime = currTime;
            Point point = Control.MousePosition;
            FrmEmojiTab tab = FrmEmojiTab.GetExpressionTab();
            tab.SwitchTabDefault();
            // Screen cursor minus the click offset gives the button's top-left corner, so the tab
            // opens just above the button. Example: cursor at (500, 800), e at (10, 12), tab
            // height 300 gives X = 500-10-8 = 482 and Y = 800-300-12-5 = 483.
            int positionX = point.X - e.X - 8;// 8 窗体默认边距
            int positionY = point.Y - tab.Height - e.Y - 5;
            tab.Location = new Point(positionX, positionY);
            tab.TopMost = true;
            tab.Show(); 
            // Assigned after Show on every opening, so the tab always uses the callback the host
            // holds at this moment.
            tab.expressionAction = ExpressionAction;
        }

        private void btnFile_MouseClick(object sender, MouseEventArgs e)
        {
            // Blocks only a group member with Role 3 when the group's AllowUploadFile is 0; any
            // other role, or a one-to-one chat, reaches the dialog.
            if (mFriend.IsGroup == 1 && mFriend.Role == 3 && mFriend.AllowUploadFile == 0)
            {
                HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("the_administrator_has_prohibited_ordinary_members_from_uploading_group_files", "管理员已禁止普通成员上传群文件"));
                return;
            }
            var dlg = new OpenFileDialog
            {
                Multiselect = true,
                Title = "请选择文件",
                Filter = "所有文件 (*.*)|*.*|图像 (*.jpg;*.jpeg;*.png)|*.jpg;*.jpeg;*.png|视频 (*.avi;*.mp4;*.rmvb;*.flv)|*.avi;*.mp4;*.rmvb;*.flv"
            };
            // Cancelling sends nothing; with Multiselect on, FileNames can hold several paths that
            // go out in one call.
            if (dlg.ShowDialog() != DialogResult.OK) return;
            string[] fileNames = dlg.FileNames;
            SendFileAction?.Invoke(fileNames);
        }

        private void btnScreen_MouseClick(object sender, MouseEventArgs e)
        {
            // Any button other than left opens the screenshot options menu instead of capturing.
            if (e.Button != MouseButtons.Left)
            {
                this.sereenMenuStrip.Show(Cursor.Position);
                return;
            }
            // Within the 30 px button, a left click at X 21 or more also opens the menu; only the
            // part left of that starts a capture.
            if (e.Location.X >= 21)
            {
                this.sereenMenuStrip.Show(Cursor.Position);
                return;
            }
            // The chat window is hidden before capturing so it is left out of the screenshot. It
            // is shown again before this method returns.
            if (Applicate.MyAccount.CaptureHide == 1)
            {
                this.ParentForm.Hide();
            }
            // A new FrmCapture is shown modally and its DialogResult decides the callback. If one
            // already exists it is not shown again; its last layer image is checked and its
            // existing DialogResult is used. Both exit paths call ShowParentAfterCapture.
            var window = Applicate.GetWindow<FrmCapture>();
            if (window == null)
            {
                window = new FrmCapture(false, false);
                window.ShowDialog();
            }
            else
            {
                if (BitmapUtils.IsNull(window.m_imgLastLayer))
                {
                    HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("failed_to_get_screenshot", "获取屏幕截图失败"));
                    ShowParentAfterCapture();
                    return;
                }
            }
            if (window.DialogResult == DialogResult.OK)
            {
                CaptureAction?.Invoke(window);
            }
            ShowParentAfterCapture();
        }

        /// <summary>
        /// Shows the window hidden for a capture again.
        /// </summary>
        private void ShowParentAfterCapture()
        {
            // Reads the setting again instead of remembering whether the form was hidden, so it
            // only undoes the Hide from btnScreen_MouseClick while CaptureHide is unchanged. The
            // main window is restored through MainShow, any other parent form through Show.
            if (Applicate.MyAccount.CaptureHide == 1)
            {
                var mainWindow = this.ParentForm as FrmMain;
                if (mainWindow != null) mainWindow.MainShow();
                else this.ParentForm.Show();
            }
        }

        private void btnRecord_MouseClick(object sender, MouseEventArgs e)
        {
            // An existing history window is reused: restored from minimized, brought forward,
            // activated, then pointed at the current friend.
            if (e.Button != MouseButtons.Left) return;
            FrmHistoryList historyList = Applicate.GetWindow<FrmHistoryList>();
            if (historyList == null)
            {
                historyList = new FrmHistoryList();
                historyList.ShowFriendMsg(mFriend);
                historyList.Show();
            }
            else
            {
                historyList.WindowState = FormWindowState.Normal;
                historyList.BringToFront();
                historyList.Activate();
                historyList.ShowFriendMsg(mFriend);
            }
        }

        private void btnLocation_MouseClick(object sender, MouseEventArgs e)
        {
            // Opens the location menu at the cursor for any mouse button; its items run
            // btnSendLocate_MouseClick and btnLocateShare_MouseClick.
            this.locateMenuStrip.Show(Cursor.Position); 
        }

        private void btnVoice_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            // Without an audio input device, AudioAction is never raised.
            if (!MediaHelper.ExistAudioDevice())
            {
                this.ShowTip(LanguageXmlUtils.GetValue("no_recording_device_found", "未发现录音设备"));
                return;
            }
            AudioAction?.Invoke();
        }

        private void btnCamera_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            if (Mediax.NoCameraFound())
            {
                this.ShowTip(LanguageXmlUtils.GetValue("no_photographic_equipment_found", "未发现拍照设备"));
                return;
            }
            // Returns silently when Applicate.IsOpenRecordView reports true, after the device
            // check.
            if (Applicate.IsOpenRecordView()) return;
            Mediax.OpenTakePhoto(CameraAction);
        }

        private void btnVideo_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            // Video needs both a camera and an audio device; the camera is checked first, so with
            // neither only the camera tip appears.
            if (Mediax.NoCameraFound())
            {
                this.ShowTip(LanguageXmlUtils.GetValue("no_camera_devices_found", "未发现摄像头设备"));
                return;
            }
            if (!MediaHelper.ExistAudioDevice())
            {
                this.ShowTip(LanguageXmlUtils.GetValue("no_recording_device_found", "未发现录音设备"));
                return;
            }
            if (Applicate.IsOpenRecordView()) return;
            Mediax.OpenRecordVideo(VideoAction);
        }

        private void btnVote_MouseClick(object sender, MouseEventArgs e)
        {
            // No mouse-button check here. The vote window is reused if one exists and rebound to
            // the current group's RoomId either way.
            FrmCreateVote createVoteWindow = Applicate.GetWindow<FrmCreateVote>();
            if (createVoteWindow != null)
            {
                createVoteWindow.BindData(mFriend.RoomId);
                createVoteWindow.Activate();
                createVoteWindow.Show();
            }
            else
            {
                createVoteWindow = new FrmCreateVote();
                createVoteWindow.BindData(mFriend.RoomId);
                createVoteWindow.Show();
            }
        }

        private void btnLive_MouseClick(object sender, MouseEventArgs e)
        {
            // Returns silently when the control is not nested under a ShowMsgPanel or the selected
            // target is not a group. Managers, roles 1 or 2 from IsManager, may open a live even
            // when AllowOpenLive is 0.
            ShowMsgPanel panel = this.Parent.Parent as ShowMsgPanel;
            if (panel != null)
            {
                if (panel.ChooseTarget.IsGroup != 1) return;

                if (!IsManager(mFriend.RoomId, Applicate.MyAccount.userId) && panel.ChooseTarget.AllowOpenLive == 0)
                {
                    ShowTip(LanguageXmlUtils.GetValue("this_group_does_not_allow_ordinary_members_to_open_the_live_broadcast", "该群组不允许普通成员开启直播"));
                    return;
                }
                // With no live data for the room, a live list opens at the panel list control's
                // screen position, shifted right by this.Width minus the list width and down 35
                // px. Example: list control at screen (300, 100), width 620, list width 400 gives
                // (520, 135).
                LiveCardBean live_card = LiveRoomNotice.ExistRoomLive(mFriend.RoomId);//原来的直播数据
                if (live_card == null)
                {
                    FrmMyLiveList LiveList = new FrmMyLiveList();
                    Point point = panel.PointToScreen(panel.listControl.Location);
                    point = new Point(point.X + (this.Width - LiveList.Width), point.Y + 35);
                    LiveList.StartPosition = FormStartPosition.Manual;
                    LiveList.Location = point;
                    LiveList.LiveRoomId = panel.ChooseTarget.RoomId;
                    LiveList.Show();
                }
                else
                {
                    // isOpen is set before GetRoom_Live so another click while it is true does
                    // nothing, and is reset on an exception so the user can try again.
                    if (live_card.isOpen == false)
                    {
                        live_card.isOpen = true;
                        try
                        {
                            string roomId = panel.ChooseTarget.RoomId;
                            new RoomLive().GetRoom_Live(roomId);
                        }
                        catch (Exception)
                        {
                            live_card.isOpen = false;
                        }
                    }
                }
            }            
        }

        private void btnEvaluate_MouseClick(object sender, MouseEventArgs e)
        {        
        }

        /// <summary>
        /// Right clicks and an already open record view end the handler. A target with
        /// meetingStatus above 0 gets a tip instead of a second meeting. One-to-one chats send a
        /// meeting request message; groups check AllowConference unless the user is a manager, then
        /// open a FrmCreateMeet centered on this form. Example: form at (100, 50), size 800x600,
        /// and a 400x300 window gives (300, 200).
        /// </summary>
        private void btnMeetVoice_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            if (Applicate.IsOpenRecordView())
            {
                return;
            }
            ShowMsgPanel panel = this.Parent.Parent as ShowMsgPanel;
            if (panel != null)
            {
                if (panel.ChooseTarget.meetingStatus > 0)
                {
                    Applicate.GetWindow<FrmMain>().ShowTip(LanguageXmlUtils.GetValue("please_click_the_title_bar_to_enter_the_meeting", "请点击标题栏进入会议"), true);
                    return;
                }
                if (Applicate.IsOpenRecordView()) return;
                int friendType = panel.ChooseTarget.IsGroup;
                if (friendType == 0)
                {
                    ChatMessageManager.SendAskMeetMessage(panel.ChooseTarget, MeetType.voice);
                }
                else
                {
                    if (panel.ChooseTarget.AllowConference == 0 && !IsManager(mFriend.RoomId, Applicate.MyAccount.userId))
                    {
                        ShowTip(LanguageXmlUtils.GetValue("this_group_does_not_allow_ordinary_members_to_open_voice_conference", "该群组不允许普通成员开启语音会议"));
                        return;
                    }
                    FrmCreateMeet createMeetWin = Applicate.GetWindow<FrmCreateMeet>();
                    var activateForm = this.FindForm();
                    if (createMeetWin == null)
                    {
                        createMeetWin = new FrmCreateMeet();
                    }
                    createMeetWin.SetMeetType(MeetType.voice, "", panel.ChooseTarget.RoomId);
                    createMeetWin.Location = new Point(activateForm.Location.X + (activateForm.Width - createMeetWin.Width) / 2, activateForm.Location.Y + (activateForm.Height - createMeetWin.Height) / 2);
                    createMeetWin.Show();
                    createMeetWin.Activate();
                }
            }
        }

        /// <summary>
        /// Same flow as the voice handler with MeetType.video, except the meeting-in-progress tip
        /// goes through HttpUtils rather than the main window.
        /// </summary>
        private void btnMeetVideo_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            if (Applicate.IsOpenRecordView())
            {
                return;
            }
            ShowMsgPanel panel = this.Parent.Parent as ShowMsgPanel;
            if (panel != null)
            {
                if (panel.ChooseTarget.meetingStatus > 0)
                {
                    HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("please_click_the_title_bar_to_enter_the_meeting", "请点击标题栏进入会议"), true);
                    return;
                }
                if (Applicate.IsOpenRecordView()) return;
                int friendType = panel.ChooseTarget.IsGroup;
                if (friendType == 0)
                {
                    ChatMessageManager.SendAskMeetMessage(panel.ChooseTarget, MeetType.video);
                }
                else
                {
                    if (panel.ChooseTarget.AllowConference == 0 && !IsManager(mFriend.RoomId, Applicate.MyAccount.userId))
                    {
                        ShowTip(LanguageXmlUtils.GetValue("this_group_does_not_allow_ordinary_members_to_open_video_conferences", "该群组不允许普通成员开启视频会议"));
                        return;
                    }
                    FrmCreateMeet createMeetWin = Applicate.GetWindow<FrmCreateMeet>();
                    var activateForm = this.FindForm();
                    if (createMeetWin == null)
                    {
                        createMeetWin = new FrmCreateMeet();
                    }
                    createMeetWin.SetMeetType(MeetType.video, "", panel.ChooseTarget.RoomId);
                    createMeetWin.Location = new Point(activateForm.Location.X + (activateForm.Width - createMeetWin.Width) / 2, activateForm.Location.Y + (activateForm.Height - createMeetWin.Height) / 2);
                    createMeetWin.Show();
                    createMeetWin.Activate();
                }
            }
        }

        /// <summary>
        /// No IsGroup check here; SetChooseFriend makes the button visible only for groups. There
        /// is also no meetingStatus check, unlike the voice and video handlers.
        /// </summary>
        private void btnMeetTalk_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            if (Applicate.IsOpenRecordView())
            {
                return;
            }
            ShowMsgPanel panel = this.Parent.Parent as ShowMsgPanel;
            if (panel != null)
            {
                if (panel.ChooseTarget.AllowConference == 0 && !IsManager(mFriend.RoomId, Applicate.MyAccount.userId))
                {
                    ShowTip("该群组不允许普通成员开启视频会议！");
                    return;
                }
                FrmCreateMeet createMeetWin = Applicate.GetWindow<FrmCreateMeet>();
                var activateForm = this.FindForm();
                if (createMeetWin == null)
                {
                    createMeetWin = new FrmCreateMeet();
                }
                createMeetWin.SetMeetType(MeetType.tell, "", panel.ChooseTarget.RoomId);
                createMeetWin.Location = new Point(activateForm.Location.X + (activateForm.Width - createMeetWin.Width) / 2, activateForm.Location.Y + (activateForm.Height - createMeetWin.Height) / 2);
                createMeetWin.Show();
                createMeetWin.Activate();
            }
        }

        /// <summary>
        /// Changes the panel's dialog box to the OfficialAccount layout; SetChooseFriend shows this
        /// button only for UserType 2.
        /// </summary>
        private void btnSwitch_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            ShowMsgPanel panel = this.Parent.Parent as ShowMsgPanel;
            if (panel != null)
            {
                panel.SetDialogBoxSize(DialogBox.OfficialAccount);
            }
        }

        private void ShowTip(string msg)
        {
            HttpUtils.Instance.ShowTip(msg);
        }

        /// <summary>
        /// Role comes from the local RoomMemberDao; roles 1 and 2 count as manager. A null or empty
        /// roomId, as in one-to-one chats, always gives false.
        /// </summary>
        private bool IsManager(string roomId, string userId)
        {
            if (!string.IsNullOrEmpty(roomId))
            {
                int role = RoomMemberDao.Instance.GetMemberRole(roomId, userId);
                if (role == 1 || role == 2) return true;
                else return false;
            }
            else return false;
        }

        /// <summary>
        /// Shared hover handlers for all fifteen buttons: WhiteSmoke while the pointer is over one,
        /// White on leave to match the control's BackColor.
        /// </summary>
        private void BtnEmoji_MouseEnter(object sender, EventArgs e)
        {
            (sender as Control).BackColor = Color.WhiteSmoke;
        }

        private void BtnEmoji_MouseLeave(object sender, EventArgs e)
        {
            (sender as Control).BackColor = Color.White;
        }
        
        /// <summary>
        /// Three checks run in order (API key configured, ChatMessageManager authenticated, browser
        /// available) and the first that fails shows its tip and stops.
        /// </summary>
        private void btnLocateShare_MouseClick(object sender, EventArgs e)
        {
            if (UIUtils.IsNull(Applicate.BAIDU_API_KEY))
            {
                this.ShowTip("配置百度API_KEY后才能使用该功能");
                return;
            }
            if (!ChatMessageManager.IsAuthenticated())
            {
                this.ShowTip("网络异常，不能定位");
                return;
            }
            if (!Applicate.BrowserEnabel)
            {
                this.ShowTip("浏览器在此系统无法加载!");
                return;
            }
            ShowMsgPanel panel = this.Parent.Parent as ShowMsgPanel;
            if (panel != null)
            {
                // The share request message is broadcast twice through Messenger, to update and to
                // show it in the chat. A new share window is opened with the message content; an
                // existing one is only brought forward, without OpenLocate.
                MessageObject msgObj = ChatMessageManager.SendAskLocateMsg(panel.ChooseTarget);
                Messenger.Default.Send(msgObj, "update_normal_message");
                Messenger.Default.Send(msgObj, "show_single_message");
                FrmLocateShare ShareLocateWin = Applicate.GetWindow<FrmLocateShare>();
                if (ShareLocateWin == null)
                {
                    ShareLocateWin = new FrmLocateShare();
                    ShareLocateWin.OpenLocate(msgObj.content, panel.ChooseTarget);
                }
                else
                {
                    ShareLocateWin.BringToFront();
                    ShareLocateWin.Activate();
                    ShareLocateWin.Show();
                }
            }
        }

        private void btnSendLocate_MouseClick(object sender, EventArgs e)
        {
            if (UIUtils.IsNull(Applicate.BAIDU_API_KEY))
            {
                this.ShowTip("配置百度API_KEY后才能使用该功能");
                return;
            }
            if (!ChatMessageManager.IsAuthenticated())
            {
                this.ShowTip("网络异常，不能定位");
                return;
            }
            if (!Applicate.BrowserEnabel)
            {
                this.ShowTip("浏览器在此系统无法加载!");
                return;
            }
            // Same three checks as location sharing precede this. The map callback gets latitude
            // first, while SendLocationMessage takes longitude first. Its message is broadcast to
            // the chat view before ChatMessageManager.SendMessage sends it.
            var sendLocateWin = FrmSedLocation.CreateInstrance();
            sendLocateWin.InitMapData(
                (double lat, double lng, string address) =>
                {
                    MessageObject messageObject = ChatMessageManager.SendLocationMessage(mFriend, lng, lat, address, false, true);
                    Messenger.Default.Send(messageObject, "update_normal_message");
                    ChatMessageManager.SendMessage(messageObject);
                });
            // A minimized location window is restored so the reused instance becomes visible
            // again.
            if (sendLocateWin.WindowState == FormWindowState.Minimized)
            {
                sendLocateWin.WindowState = FormWindowState.Normal;
            }

        }

        private void MenuItem_HideScreen(object sender, EventArgs e)
        {
            // The new value is the inverse of the current check mark and the check mark is then
            // derived from it, so the two stay in step. Example: Checked true gives CaptureHide 0,
            // then Checked false. The value is stored under Capture_Hide_Current.
            Applicate.MyAccount.CaptureHide = itemHideScreen.Checked ? 0 : 1;
            this.itemHideScreen.Checked = Applicate.MyAccount.CaptureHide == 1;
            LocalDataUtils.SetIntData("Capture_Hide_Current", Applicate.MyAccount.CaptureHide);
        }

        /// <summary>
        /// The right-hand meeting panel is switched as a whole, while the left panel's buttons are
        /// switched one by one except the history button, which stays usable.
        /// </summary>
        internal void SetControlEnabled(bool enable)
        {
            ShowMsgPanel.SetControlEnabled(flowLayoutPanel2, enable);
            foreach (Control control in flowLayoutPanel1.Controls)
            {
                if(control != this.btnRecord)
                    ShowMsgPanel.SetControlEnabled(control, enable);
            }
        }
    }
}
