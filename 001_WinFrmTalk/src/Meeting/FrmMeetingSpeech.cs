/*
 * Runs a push-to-talk voice room: it joins a meeting through MeetCoreLayout, keeps a member list,
 * and shows which user currently holds the floor. Holding the mouse on the talk picture enables
 * the device and sends a talk request, and releasing it sends a talk release. Messages on the
 * "update_meeting_message" channel are moved to the UI thread and then handled by type. In
 * one-to-one rooms a loop timer rebroadcasts this user's online state while they hold the floor,
 * and it clears the speaker after their online messages stop. SetMeetingData must be called before
 * the form loads, and every way out goes through ExitMeet.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Controls;
using WinFrmTalk.Model;
using WinFrmTalk.Properties;
namespace WinFrmTalk.Meeting
{
    public class FrmMeetingSpeech : FrmBase
    {
        /// <summary>
        /// True from a handled TYPE_TALK_REQUEST until a TYPE_TALK_RELEASE, whoever sent it; while
        /// it is true, pressing the talk picture sends nothing.
        /// </summary>
        private bool AudioActive = false;
        /// <summary>
        /// Id of the user shown as the current speaker, or an empty string when idle; it is
        /// compared with this account's id to decide whether release and online rebroadcasts apply.
        /// </summary>
        private string AudioUserId = null;

        /// <summary>
        /// Set only by ExitMeet; OnReceMessage and LoopUpdate check it so that late messages or
        /// timer ticks do nothing after exit starts.
        /// </summary>
        private bool CloseMeeted = false;
        /// <summary>
        /// Created only for one-to-one rooms with a friend, so it is null in group rooms and code
        /// that uses it checks for null first.
        /// </summary>
        private LoopMeetTimer mLoopMeet;
        #region ------------------UI组件变量------------------
        private IContainer components;
        private ImageViewxSpeak picHead;
        private PictureBox picSpeack;
        private Panel pnlbrows;
        private Label label1;
        private FlowLayoutPanel pnlmembers;
        private MeetCoreView MeetCoreLayout;
        #endregion
        private string MeetName { get; set; }
        private MeetType MeetType { get; set; }
        private bool isGroup { get; set; }
        private Friend mFriend { get; set; }
        /// <summary>
        /// Empty string when no friend has been set.
        /// </summary>
        public string UserId
        {
            get
            {
                if (mFriend != null)
                {
                    return mFriend.UserId;
                }
                return "";
            }
        }
        #region ------------------属性或本地变量------------------

        /// <summary> 显示对应的语言文本   </summary>
        private void LoadLanguageText()
        {
            if (!Applicate.ENABLE_MULTI_LANGUAGE)
            {
                return;
            }
        }
        /// <summary>
        /// Ids of the members shown in pnlmembers; each item's Name is its user id, which lets
        /// RemoveMember find it by key.
        /// </summary>
        List<string> memList = new List<string>();
        #endregion
        #region ------------------方法区域------------------
        public FrmMeetingSpeech()
        {
            InitializeComponent();

            this.TitleNeed = false;
            this.Icon = Icon.FromHandle(Resources.Icon.Handle);

            LoadLanguageText();

            MeetCoreLayout.UserChange += MeetCoreLayout_UserChange;

            this.Load += FrmMeetMain_Load;

        }
        /// <summary>
        /// Only stores its values, and FrmMeetMain_Load reads them, so it has to be called before
        /// the form is shown.
        /// </summary>
        internal void SetMeetingData(Friend friend, MeetType meetType, string meet_url, bool isGroup)
        {
            this.mFriend = friend;
            this.MeetName = meet_url;
            this.isGroup = isGroup;
            this.MeetType = meetType;

        }
        private void FrmMeetMain_Load(object sender, EventArgs e)
        {
            // Registers for messages before joining and announcing, so join and online replies
            // that answer the announcement are not missed.
            Messenger.Default.Register<MessageObject>(this, "update_meeting_message", OnReceMessage, false);
            MeetCoreLayout.JoinMeet(MeetName, false, false);
            if (mFriend != null && !isGroup)
            {
                StartLoopTimer();
            }
            ChatMessageManager.SendTalkJoinMsg(mFriend, null);
        }

        /// <summary>
        /// AudioActive is not set here; it changes only when a TYPE_TALK_REQUEST message is
        /// handled.
        /// </summary>
        private void TouchSpeack_MouseDown(object sender, MouseEventArgs e)
        {
            if (!AudioActive)
            {
                MeetCoreLayout.ChangeDevice(true, false);
                ChatMessageManager.SendTalkRequestMsg(mFriend, null);
            }
        }

        private void TouchSpeack_MouseUp(object sender, MouseEventArgs e)
        {
            // Only the user recorded as speaker releases, so a release by someone who never got
            // the floor sends nothing.
            if (AudioActive && AudioUserId == Applicate.MyAccount.userId)
            {
                MeetCoreLayout.ChangeDevice(false, false);
                ChatMessageManager.SendTalkReleaseMsg(mFriend, null);
            }
        }
       

        public void OnReceMessage(MessageObject msg)
        {
            if (CloseMeeted || this.IsDisposed)
            {
                return;
            }
            // Invoke runs this same method again on the UI thread and waits for it; there the
            // thread is not a background one, so the message falls through to HandlerMeetMessage.
            if (System.Threading.Thread.CurrentThread.IsBackground)
            {
                ReceiveMsgEventHandler d = new ReceiveMsgEventHandler(OnReceMessage);
                this.Invoke(d, new object[] { msg });
                return;
            }
            HandlerMeetMessage(msg);
        }
        
       

        private void HandlerMeetMessage(MessageObject message)
        {
            if (message.type == kWCMessageType.TYPE_TALK_ONLINE)
            {
                // Only online messages from the current speaker refresh the timer, so the timeout
                // in LoopUpdate measures how long the speaker has been silent; the switch below
                // still adds any online sender as a member.
                if (mLoopMeet != null && AudioUserId==message.fromUserId)
                {
                    mLoopMeet.LastReceTime = TimeUtils.CurrentTime();
                }
            }
            switch (message.type)
            {
                case kWCMessageType.TYPE_TALK_JOIN://别人加入
                        AppendMember(message.fromUserId, message.fromUserName);
                        // Answers other users' joins with an online message so that newcomers add
                        // this user; this user's own join gets no reply.
                        if(Applicate.MyAccount.userId!=message.fromUserId)
                        {//反播在线状态
                            ChatMessageManager.SendTalkOnlineMsg(mFriend, null);
                        }
                        break;
                case kWCMessageType.TYPE_TALK_ONLINE:
                        AppendMember(message.fromUserId, message.fromUserName);
                        break;
                case kWCMessageType.TYPE_TALK_LEFT:
                        RemoveMember(message.fromUserId, message.fromUserName);
                        break;
                case kWCMessageType.TYPE_TALK_REQUEST://发消息
                        AudioActive = true;
                        ShowCurrentTalkUser(message.fromUserId);
                        break;
                case kWCMessageType.TYPE_TALK_RELEASE://释放或超时
                        AudioActive = false;
                        ShowCurrentTalkUser("");
                        break;
            }
            // The other side already ended the meeting, so this user leaves without sending
            // another end message.
            if (message.type == kWCMessageType.AudioChatEnd || message.type == kWCMessageType.VideoChatEnd || message.type == kWCMessageType.ScreenMeetEnd)
            {
                //对方结束了会议
                ExitMeet(send_end: false);
            }
        }

        void ShowCurrentTalkUser(string fromUserId)
        {
            AudioUserId = fromUserId;
            // A null or empty id resets the head picture to the idle image; any other id loads
            // that user's avatar asynchronously and turns the speaking border on in the callback.
            if (UIUtils.IsNull(fromUserId))
            {
                picHead.SpeeakBorder = false;
                picHead.Image = Resources.ic_TalkHead;
                return;
            }
            ImageLoader2.Instance.DisplayAvatar(fromUserId, (Bitmap bitmap) =>
            {
                picHead.SpeeakBorder = true;
                picHead.Image = bitmap;
            }, false);
        }
        protected override bool InterceptClose()
        {
            // Closing the window runs the same steps as the close button, including the group
            // prompt.
            BtnCloseMeet_Click(null, null);
            return true;
        }
        //关闭会议
        private void BtnCloseMeet_Click(object sender, EventArgs e)
        {
            if (isGroup)
            {
                // When this user is the last one in a group meeting, a prompt asks whether to end
                // it, and an open prompt window is reused; otherwise the user just leaves without
                // ending the meeting for others.
                if (MeetCoreLayout.IsLastExited())
                {//执行结单会议
                    FrmMeetPrompt frm = Applicate.GetWindow<FrmMeetPrompt>();
                    if (frm == null)
                    {
                        frm = new FrmMeetPrompt();
                        frm.TipText = "会议中其它成员都已经离开,是否要立即结束会议?" ;
                        frm.ConfirmClick = new Action(HttpCloseMeet);
                        frm.Show(this);
                    }
                    else
                    {
                        frm.Show(this);
                    }
                }
                else
                {
                    ExitMeet(send_end: false);
                }
            }
            else
            {
                // One-to-one meetings always send an end message when left.
                ExitMeet(send_end: true);
            }
        }
        private void ExitMeet(bool send_end)
        {
            // Set before unregistering and closing so that handlers already queued stop early.
            CloseMeeted = true;

            Messenger.Default.Unregister(this);

            // The end message goes out only when both a friend is set and the caller asked for it.
            if (mFriend != null & send_end)
            {//发送会议结束的消息
                SendEndMessage();
            }

            MeetCoreLayout.ExitMeet();
            this.Close();
        }
        void HttpCloseMeet()
        {//结束会议            
            // Asks the server to mark the room's meeting with type "0"; the window exits only on
            // success and otherwise stays open.
            string URL = Applicate.URLDATA.data.apiUrl + "room/updateMeetingStaus";
            HttpUtils.Instance.Get().Url(URL)
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("roomId", mFriend.RoomId)
                .AddParams("type", "0").Build(false)
                .Execute((bool success, Dictionary<string, object> result) => {
                    if (success)
                    {
                        ExitMeet(send_end: true);
                    }
                });
        }
        private void SendEndMessage()
        {
            if (isGroup)
            {
                ChatMessageManager.SendGroupEndMeetMessage(mFriend, MeetType);
            }
            else
            {
                if (mFriend != null)
                {//通知好友会议结束
                    // Elapsed meeting time, for example 1000 now minus a start of 940 gives 60, in
                    // the units of TimeUtils.CurrentIntTime.
                    int duration = TimeUtils.CurrentIntTime() - MeetCoreLayout.StartTime;
                    ChatMessageManager.SendEndMeetMessage(mFriend, MeetType, duration);
                }
            }
        }
       
        public void StartLoopTimer()
        {
            if (mLoopMeet == null)
            {
                mLoopMeet = new LoopMeetTimer(LoopUpdate);
                // LastReceTime is seeded with the current time so the first tick does not treat
                // the speaker as already silent.
                mLoopMeet.LastReceTime = TimeUtils.CurrentTime();
                mLoopMeet.Interval = 5000;
                mLoopMeet.StartLoop();
            }
        }
        //发送消息,对方可知道状态
        public void LoopUpdate()
        {
            // The timer stops and drops itself once the form is closing or gone, and
            // StartLoopTimer would then create a new one.
            if (CloseMeeted || mFriend == null  || this.Disposing || this.IsDisposed)
            {
                mLoopMeet.StopLoop();
                mLoopMeet = null;
                return;
            }
            if (AudioUserId== Applicate.MyAccount.userId)
            {
                ChatMessageManager.SendTalkOnlineMsg(mFriend, null);
            }
            // For example, with LastReceTime 100 and the current time 116, the gap is 16, which is
            // more than 15, so the displayed speaker and AudioUserId are cleared.
            if ((TimeUtils.CurrentTime() - mLoopMeet.LastReceTime) >15)
            {
                ShowCurrentTalkUser("");
            }
        }
        private void MeetCoreLayout_UserChange(string tag, string userId, string name)
        {
            // Tags come from MeetCoreView's UserChange event; any tag other than these two is
            // ignored.
            if (string.Equals("user_exit", tag))
            {
                RemoveMember(userId, name);
                //刷新列表类表
            }
            else if (string.Equals("user_join", tag))
            {
                AppendMember(userId, name);
                //刷新列表类表
            }
        }
        /// <summary>
        ///  添加成员
        /// </summary>
        public void AppendMember(string userId, string nickName)
        {
            // Duplicate ids are ignored, so join and online messages for the same user add only
            // one item.
            if (!memList.Contains(userId))
            {
                SpeechUserGridItem item = new SpeechUserGridItem();
                item.Name = userId;
                item.BackColor = Color.FromArgb(19, 51, 107);
                item.SetItemData(userId, nickName);
                this.memList.Add(userId);
                pnlmembers.Controls.Add(item);
            }
        }
        public void RemoveMember(string userId, string nickName)
        {
            if (this.memList.Contains(userId))
            {
                // Works because AppendMember set the item's Name to the user id.
                pnlmembers.Controls.RemoveByKey(userId);
                this.memList.Remove(userId);
            }
        }
        //ESC键不生效
        protected override bool InterceptEsc()
        {
            // Returning true makes Esc leave the window open.
            return true;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// MeetCoreLayout is 10 by 10 at x -10, so it sits entirely outside the visible client area
        /// while still running the meeting.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmMeetingSpeech));
            picHead = new ImageViewxSpeak();
            picSpeack = new PictureBox();
            pnlbrows = new Panel();
            label1 = new Label();
            pnlmembers = new FlowLayoutPanel();
            MeetCoreLayout = new MeetCoreView();
            ((System.ComponentModel.ISupportInitialize)picHead).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picSpeack).BeginInit();
            SuspendLayout();
            // 
            // picHead
            // 
            picHead.BackColor = Color.FromArgb(16, 33, 77);
            picHead.Location = new Point(185, 76);
            picHead.Name = "picHead";
            picHead.Size = new Size(96, 96);
            picHead.SizeMode = PictureBoxSizeMode.StretchImage;
            picHead.SpeeakBorder = false;
            picHead.TabIndex = 0;
            picHead.TabStop = false;
            // 
            // picSpeack
            // 
            picSpeack.BackColor = Color.Transparent;
            picSpeack.Image = Resources.ic_talkfree;
            picSpeack.Location = new Point(175, 586);
            picSpeack.Name = "picSpeack";
            picSpeack.Size = new Size(116, 116);
            picSpeack.SizeMode = PictureBoxSizeMode.StretchImage;
            picSpeack.TabIndex = 13;
            picSpeack.TabStop = false;
            picSpeack.MouseDown += TouchSpeack_MouseDown;
            picSpeack.MouseUp += TouchSpeack_MouseUp;
            // 
            // pnlbrows
            // 
            pnlbrows.Location = new Point(7, 118);
            pnlbrows.Name = "pnlbrows";
            pnlbrows.Size = new Size(2, 2);
            pnlbrows.TabIndex = 18;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.BackColor = Color.Transparent;
            label1.Font = new Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Pixel);
            label1.ForeColor = Color.White;
            label1.Location = new Point(196, 184);
            label1.Name = "label1";
            label1.Size = new Size(74, 21);
            label1.TabIndex = 25;
            label1.Text = "对讲机闲";
            // 
            // pnlmembers
            // 
            pnlmembers.BackColor = Color.FromArgb(19, 51, 107);
            pnlmembers.Location = new Point(31, 266);
            pnlmembers.Name = "pnlmembers";
            pnlmembers.Size = new Size(411, 273);
            pnlmembers.TabIndex = 1;
            // 
            // MeetCoreLayout
            // 
            MeetCoreLayout.Location = new Point(-10, 0);
            MeetCoreLayout.Name = "MeetCoreLayout";
            MeetCoreLayout.Size = new Size(10, 10);
            MeetCoreLayout.Status = MeetStatus.init;
            MeetCoreLayout.TabIndex = 0;
            // 
            // FrmMeetingSpeech
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackgroundImage = Resources.ic_speakbg;
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new Size(466, 732);
            Controls.Add(MeetCoreLayout);
            Controls.Add(pnlmembers);
            Controls.Add(label1);
            Controls.Add(picHead);
            Controls.Add(pnlbrows);
            Controls.Add(picSpeack);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            KeyPreview = true;
            MaximizeBox = false;
            Name = "FrmMeetingSpeech";
            ShadowColor = Color.FromArgb(15, 242, 245, 71);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "对讲机";
            TitleNeed = false;
            ((System.ComponentModel.ISupportInitialize)picHead).EndInit();
            ((System.ComponentModel.ISupportInitialize)picSpeack).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
