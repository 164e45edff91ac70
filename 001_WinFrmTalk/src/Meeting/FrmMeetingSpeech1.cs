/*
 * Runs a push-to-talk voice meeting window. SetContentData supplies the meeting id; loading then
 * joins the socket room and the media session, starts a one-second loop timer and announces the
 * join. Meeting messages arriving through Messenger are dropped if older than the last one
 * handled, moved to the UI thread, and then drive the member list (memList plus matching grid
 * items in flowLayoutPanel1) and the current speaker held in AudioUserId. Holding the talk button
 * claims the line for the local user and releasing it frees it; ShowCurrentTalkUser is the only
 * place that switches between idle and speaking. Closing calls the server first, and only a
 * successful reply reaches ExitMeet, which tears everything down.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using WinFrmTalk.Controls;
using WinFrmTalk.Model;
using WinFrmTalk.Properties;
using WinFrmTalk.View;

namespace WinFrmTalk.Meeting
{
    ///本地会议
    public partial class FrmMeetingSpeech1 : FrmBase
    {
        #region 数据

        /// <summary>
        /// Id of whoever currently holds the line; null or empty means idle. It is assigned only at
        /// the end of ShowCurrentTalkUser, so inside that method it still names the previous
        /// speaker.
        /// </summary>
        private string AudioUserId;
        private bool CloseMeeted;
        private LoopMeetTimer mLoopMeet;
        /// <summary>
        /// Seconds the current turn has lasted: one per loop tick while someone speaks, reset to 0
        /// when the line goes idle, and sent with the end-meeting message.
        /// </summary>
        private int total;
        /// <summary>
        /// Loop tick counter, used only to pace keep-alive messages to every fifth tick.
        /// </summary>
        private int ping;

        protected override CreateParams CreateParams
        {
            get
            {
                // Keeps the base form's creation parameters and ORs one extra extended-style flag
                // into them.
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x2000000;
                return cp;
            }
        }

        private bool IsAdvanceMeet { get; set; }

        public string MeetName { get; private set; }

        public string UserId {
            get
            {
                if (mFriend == null)
                {
                    return "";
                }
                return mFriend.UserId;
            }
        }

        private Friend mFriend { get; set; }
        public double HandlerTime { get; private set; }

        #endregion

        private void LoadLanguageText()
        {
            if (!Applicate.ENABLE_MULTI_LANGUAGE) { return; }

        }

        /// <summary>
        /// Keyed by user id; each entry has a matching grid item whose Name is the same id, so
        /// lookups and RemoveByKey on flowLayoutPanel1 find it.
        /// </summary>
        Dictionary<string, SpeechInfo> memList = new Dictionary<string, SpeechInfo>();

        public FrmMeetingSpeech1()
        {
            InitializeComponent();
            TitleNeed = false;
            this.Icon = Icon.FromHandle(Resources.Icon.Handle);
            LoadLanguageText();
            // Load runs after the caller has had a chance to call SetContentData, which must
            // happen first because the Load handler reads mFriend and MeetName.
            Load += new EventHandler(FrmMeetMain_Load);
        }
        //对讲 
        internal void SetContentData(string meetingId, string roomId, long startTime)
        {
            // The meeting id serves as the group's UserId and NickName, so room, message and HTTP
            // calls all key on it.
            mFriend = new Friend() { IsGroup = 1, NickName = meetingId, UserId = meetingId, RoomId = roomId };
            MeetName = meetingId;
            // A start time later than the current time marks an advance meeting, which changes how
            // closing works in BtnCloseMeet_Click.
            IsAdvanceMeet = startTime > TimeUtils.CurrentTimeMillis();
            tvMeetId.Text = string.Format("ID:{0}", meetingId);
        }
        /// <summary>
        /// 加载会议参会
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmMeetMain_Load(object sender, EventArgs e)
        {
            ChatMessageManager.mSocketCore.JoinRoom(mFriend.UserId, 20);
            // Registering before the join message goes out means the ONLINE replies that other
            // members send to TYPE_TALK_JOIN are not missed.
            Messenger.Default.Register<MessageObject>(this, "update_meeting_message", OnReceMessage, false);
            MeetCoreLayout.JoinMeet(MeetName, false, false);
            StartLoopTimer();
            ChatMessageManager.SendTalkJoinMsg(mFriend);
        }

        /// <summary>
        /// 收到透传会议的消息
        /// </summary>
        /// <param name="msg"></param>
        public void OnReceMessage(MessageObject msg)
        {
            if (CloseMeeted || IsDisposed) { return; } ///已离开会议
            // The comparison is strict on purpose: HandlerTime is set before marshaling, so the
            // Invoke re-entry below passes the same message again with an equal timeSend and must
            // not be dropped.
            if (msg.timeSend < HandlerTime) { return; }
            HandlerTime = msg.timeSend;
            // Messages from background threads are re-dispatched through Invoke, so
            // HandlerMeetMessage runs on the form's thread.
            if (Thread.CurrentThread.IsBackground)
            {
                ReceiveMsgEventHandler handler = OnReceMessage;
                Invoke(handler, new object[] { msg });
                return;
            }
            HandlerMeetMessage(msg);
        }

        private void HandlerMeetMessage(MessageObject message)
        {
            // ONLINE is handled before the switch. When it comes from the current speaker it
            // refreshes the loop's LastReceTime, which keeps LoopUpdate from clearing that
            // speaker.
            if (message.type == kWCMessageType.TYPE_TALK_ONLINE)
            {
                if (mLoopMeet != null && AudioUserId == message.fromUserId)
                {
                    mLoopMeet.LastReceTime = TimeUtils.CurrentTime();
                }
                AppendMember(message.fromUserId, message.fromUserName);
                return;
            }
            switch (message.type)
            {
                case kWCMessageType.TYPE_TALK_JOIN:   ////加入会议
                    {
                        AppendMember(message.fromUserId, message.fromUserName);
                        // Replying to someone else's join with an ONLINE message lets the newcomer
                        // add this user to its own list.
                        if (Applicate.MyAccount.userId != message.fromUserId)
                        {
                            ChatMessageManager.SendTalkOnlineMsg(mFriend);
                        }
                        break;
                    }
                case kWCMessageType.TYPE_TALK_ONLINE:
                    {
                        AppendMember(message.fromUserId, message.fromUserName);
                        break;
                    }
                case kWCMessageType.TYPE_TALK_LEFT:   ////离开
                    {
                        RemoveMember(message.fromUserId, message.fromUserName);
                        break;
                    }
                case kWCMessageType.TYPE_TALK_REQUEST:   ///语音会议讲话
                    {
                        if (message.fromUserId != Applicate.MyAccount.userId)
                        {
                            ShowCurrentTalkUser(message.fromUserId, message.fromUserName);
                        }
                        break;
                    }
                case kWCMessageType.TYPE_TALK_RELEASE:   ///语音会议讲话
                    {
                        if (message.fromUserId != Applicate.MyAccount.userId)
                        {
                            ShowCurrentTalkUser("");
                        }
                        break;
                    }
                case kWCMessageType.TYPE_TALK_END:
                    {
                        ExitMeet();
                        break;
                    }
                default: break;
            }
        }
        ///重写关闭
        protected override bool InterceptClose()
        {
            BtnCloseMeet_Click(null, null);
            return true;
        }

        ///关闭会议--快速会议，预会议，语音会议不用开启选择页面。
        private void BtnCloseMeet_Click(object sender, EventArgs e)
        {
            // Example: memList holding only the local user's entry has Count 1, so this branch
            // runs; an advance meeting just quits, otherwise the user is asked whether to
            // terminate.
            if (UIUtils.IsNull(memList) || memList.Count <= 1)
            {
                if (IsAdvanceMeet)
                {
                    HttpQuitMeet();
                    return;
                }
                // An already open prompt is shown again and keeps the ConfirmClick it was given
                // when created.
                FrmMeetPrompt meetPrompt = Applicate.GetWindow<FrmMeetPrompt>();
                if (meetPrompt == null)
                {
                    meetPrompt = new FrmMeetPrompt();
                    meetPrompt.TipText = "会议中其它成员都已经离开,是否要立即结束会议?";
                    meetPrompt.ConfirmClick = () => { HttpDistroyMeet(); };
                    meetPrompt.Show(this);
                }
                else
                {
                    meetPrompt.Show(this);
                }
            }
            else
            {
                HttpQuitMeet();
            }
        }

        /// <summary>
        /// 退出项目代码
        /// </summary>
        private void ExitMeet()
        {
            // Setting CloseMeeted first makes OnReceMessage and LoopUpdate ignore anything that
            // arrives during teardown.
            isClosed = true;
            CloseMeeted = true;
            if (mLoopMeet != null)
            {
                mLoopMeet.StopLoop();
                mLoopMeet = null;
            }
            ChatMessageManager.mSocketCore.ExitRoom(mFriend.UserId);
            Messenger.Default.Unregister(this);
            MeetCoreLayout.ExitMeet();
            Messenger.Default.Send("1", "notify_refresh_meet_record");
            Close();
        }
        ///退出接口
        private void HttpQuitMeet()
        {
            HttpUtils.Instance.Get()
                .Url(Applicate.URLDATA.data.apiUrl + "conference/exit")
                .AddParams("conferenceID", mFriend.UserId)
                .Build(false).Execute((sccess, data) =>
                {
                    // On failure nothing happens, so the form stays open and the user can retry.
                    if (sccess)
                    {
                        ChatMessageManager.SendTalkExitMsg(mFriend);
                        ExitMeet();
                    }
                });
        }
        ///销毁接口
        private void HttpDistroyMeet()
        {
            HttpUtils.Instance.Get()
                .Url(Applicate.URLDATA.data.apiUrl + "conference/terminate")
                .AddParams("isterminate", "0")
                .AddParams("conferenceID", mFriend.UserId)
                .AddParams("toUserId", "")
                .Build(false).Execute((sccess, data) =>
                {
                    if (sccess)
                    {
                        // total is the current turn's seconds, so it is 0 unless someone is
                        // speaking at that moment.
                        ChatMessageManager.SendEndMeetMessage(mFriend, MeetType.tell, total);
                        ExitMeet();
                    }
                });
        }

        #region 循环心跳包

        public void StartLoopTimer()
        {
            // The null check prevents a second timer; LoopUpdate and ExitMeet null the field when
            // they stop it.
            if (mLoopMeet == null)
            {
                mLoopMeet = new LoopMeetTimer(LoopUpdate);
                // UpdateClockText treats each tick as one second.
                mLoopMeet.Interval = 1000;
                mLoopMeet.StartLoop();
            }
        }

        public void LoopUpdate()
        {
            // The timer stops itself once the form is closing or the meeting has been left, even
            // if ExitMeet never ran.
            if (CloseMeeted || Disposing || IsDisposed || isClosed)
            {
                mLoopMeet.StopLoop();
                mLoopMeet = null;
                return;
            }
            ping++;
            // Example: while the local user holds the line, ticks 5, 10, 15 send ONLINE, keeping
            // listeners' LastReceTime fresh well inside the 30-unit limit below.
            if (AudioUserId == Applicate.MyAccount.userId && ping % 5 == 0)
            {
                ChatMessageManager.SendTalkOnlineMsg(mFriend);
            }
            long now = TimeUtils.CurrentTime();
            // If more than 30 units of TimeUtils.CurrentTime pass with no refresh, the speaker is
            // cleared locally; this also just resets LastReceTime when the line is already idle.
            if ((now - mLoopMeet.LastReceTime) > 30)
            {
                mLoopMeet.LastReceTime = now;
                Invoke(new Action<string,string>(ShowCurrentTalkUser), "", "");
            }
            // Example: after 75 ticks of one turn, total is 75 and the clock reads 01:15.
            if (!UIUtils.IsNull(AudioUserId))
            {
                total++;
                Invoke(new Action(UpdateClockText));
            }
        }
        #endregion

        private void MeetCoreLayout_UserChange(string tag, string userId, string name)
        {
            if (string.Equals("user_exit", tag)){return;}
            if (string.Equals("user_join", tag)){return;}
        }
      
        /// <summary>
        /// 新加入成员
        /// </summary>
        /// <param name="userId"></param>
        public void AppendMember(string userId, string nickName)
        {
            // Duplicate ids, such as a JOIN followed by ONLINE from the same user, add nothing.
            if (!memList.ContainsKey(userId))
            {
                SpeechUserGridItem item = new SpeechUserGridItem();
                // The control's Name must equal the user id for SetTopmost, RemoveMember and
                // Item_MouseClick to find it.
                item.Name = userId;
                item.SetItemData(userId, nickName);
                item.Margin = new Padding(2, 5, 0, 0);
                item.MouseClick += Item_MouseClick;
                SpeechInfo user = new SpeechInfo();
                user.userId = userId;
                user.nickName = nickName;
                memList.Add(userId, user);
                flowLayoutPanel1.Controls.Add(item);
                label4.Text = string.Format("参与人{0}", memList.Count);
            }
        }
        /// <summary>
        /// 移除人员
        /// </summary>
        /// <param name="userId"></param>
        public void RemoveMember(string userId, string nickName)
        {
            if (memList.ContainsKey(userId))
            {
                flowLayoutPanel1.Controls.RemoveByKey(userId);
                memList.Remove(userId);
                label4.Text = string.Format("参与人{0}", memList.Count);
            }

        }

        private void TouchSpeack_MouseDown(object sender, MouseEventArgs e)
        {
            // Claims the line locally and announces it before any reply, so the UI switches at
            // once without waiting for the server.
            MeetCoreLayout.ChangeDevice(true, false);
            ChatMessageManager.SendTalkRequestMsg(mFriend);
            ShowCurrentTalkUser(Applicate.MyAccount.userId, "");
        }

        private void TouchSpeack_MouseUp(object sender, MouseEventArgs e)
        {
            MeetCoreLayout.ChangeDevice(false, false);
            ChatMessageManager.SendTalkReleaseMsg(mFriend);
            ShowCurrentTalkUser("", "");
        }
        /// <summary>
        /// An empty id switches to idle, any other id to speaking. Callers use "" for idle; name
        /// only feeds the "is speaking" text for other users.
        /// </summary>
        private void ShowCurrentTalkUser(string fromUserId,string name = "")
        {
            Console.WriteLine("ShowCurrentTalkUser:" + fromUserId);
            if (UIUtils.IsNull(fromUserId))
            {
                total = 0;
                UpdateClockText();
                BackgroundImage = null;
                btnSpeech.Enabled = true;
               tvSpeechState.Visible = true;
               btnSpeech.Image = Resources.ic_meet_touch_btn;
               pictureBox2.Image = Resources.ic_meet_speech_sound;
               tvTouchText.Text = "按住说话";
                // AudioUserId still holds the previous speaker here, so this removes that member's
                // highlight.
                SetTopmost(AudioUserId, false);
                if (!UIUtils.IsNull(AudioUserId))
                {
                    if (memList.ContainsKey(AudioUserId))
                    {
                        long nowTime = UIUtils.CurrentTimeLong();
                        SpeechInfo mSpeech = memList[AudioUserId];
                        // Adds the finished turn to the member's total, in UIUtils.CurrentTimeLong
                        // units.
                        mSpeech.totalCount += (nowTime - mSpeech.lastTime);
                    }
                }
            }
            else
            {
                SetTopmost(fromUserId, true);
                if (Applicate.MyAccount.userId == fromUserId)
                {
                    // The local speaker's button stays enabled so the MouseUp that releases the
                    // line still arrives.
                    btnSpeech.Image = Resources.ic_meet_touch_btn1;
                    tvTouchText.Text = "";
                }
                else
                {
                    // Another user holds the line, so the button is disabled until a release or
                    // timeout re-enables it.
                    btnSpeech.Image = Resources.ic_meet_touch_btn0;
                    tvTouchText.Text = name + "正在说话";
                    btnSpeech.Enabled = false;
                }
                pictureBox2.Image = Resources.ic_meet_speech_sound1;
                tvSpeechState.Visible = false;
                // The speaker's avatar becomes the form background, with the default avatar used
                // if loading fails.
                string heedPath = ImageLoader.Instance.GetHeadUrl(fromUserId, true);
                ImageLoader.Instance
                    .Load(heedPath)
                    .Error(Resources.avatar_default).Background()
                    .CompteListener((bit) => { BackgroundImage = bit; }).Into((bit, path) => { });
                // A start time is recorded only when taking over an idle line; the speaker's
                // keep-alive clock starts then too.
                if (UIUtils.IsNull(AudioUserId))
                {
                    if (mLoopMeet != null)
                    {
                        mLoopMeet.LastReceTime = TimeUtils.CurrentTime();
                    }
                    if (memList.ContainsKey(fromUserId))
                    {
                        long nowTime = UIUtils.CurrentTimeLong();
                        memList[fromUserId].lastTime = nowTime;
                    }
                }
            }
            AudioUserId = fromUserId;
        }

        private void SetTopmost(string fromUserId,bool show)
        {
            // A null or empty id, as when the line was already idle, does nothing.
            if (UIUtils.IsNull(fromUserId))
            {
                return;
            }
            if (flowLayoutPanel1.Controls.ContainsKey(fromUserId))
            {
                Control control = flowLayoutPanel1.Controls[fromUserId];
                if (show)
                {
                    // BringToFront moves the item to child index 0, which puts it first in the
                    // flow panel.
                    control.BringToFront();
                }
                (control as SpeechUserGridItem).SetSpeechBroder(show);
            }
        }
        ///更新计时
        public void UpdateClockText()
        {
            // Example: total 125 gives "02:05"; from 6000 on the minutes take three digits, e.g.
            // "100:00".
            tvClockText.Text = string.Format("{0:00}:{1:00}", total / 60, total % 60);
        }

       
        //分享二维码
        private void btnShare_Click(object sender, EventArgs e)
        {
            // Only one selection window is open at a time; a second click just focuses the
            // existing one.
            FrmTypeSelect frm = Applicate.GetWindow<FrmTypeSelect>();
            if (frm != null)
            {
                frm.Activate();
                return;
            }
            frm = new FrmTypeSelect();
            frm.LoadFriendsData(true, true, true, true, true);
            frm.Show();
            frm.AddConfrmListener((list) =>
            {
                // Each selected friend gets a share bubble, and the tip is shown only if at least
                // one was chosen.
                if (list.Count > 0)
                {
                    foreach (Friend item in list.Values)
                    {
                        ChatMessageManager.SendMeetShareBubble(item, mFriend.RoomId, mFriend.UserId, MeetName, MeetType.tell);
                    }
                    ShowTip(LanguageXmlUtils.GetValue("sharing_success", "分享成功"));
                }
            });
        }

        private void Item_MouseClick(object sender, MouseEventArgs e)
        {
            // Looks up the member by the grid item's UserId and shows that entry's details in a
            // popup at the cursor.
            SpeechUserGridItem gridUser = sender as SpeechUserGridItem;
            if (memList.ContainsKey(gridUser.UserId))
            {
                SpeechInfo user = memList[gridUser.UserId];
                FrmMeetSpeechUser frmMeetSpeechUser = new FrmMeetSpeechUser();
                frmMeetSpeechUser.SetContentData(user);
                frmMeetSpeechUser.StartPosition = FormStartPosition.Manual;
                frmMeetSpeechUser.Location = Cursor.Position;
                frmMeetSpeechUser.Show();
            }
        }

        protected override bool InterceptEsc()
        {
            return true;
        }
    }

    /// <summary>
    /// Per-member talk record held in memList. lastTime is the start of the member's current turn
    /// and totalCount the summed length of past turns, both in UIUtils.CurrentTimeLong units.
    /// </summary>
    public class SpeechInfo {
        public string userId;
        public string nickName;
        public long lastTime; //最后一次说话时间
        public long totalCount;//总共时间
    }

}
