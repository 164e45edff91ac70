/*
 * Runs one audio or video meeting window: SetMeetingData must be called first to supply the
 * conversation, meeting type and meeting name, and the Load handler then lists capture devices,
 * sets the mic and camera flags, joins through MeetCoreView and starts the elapsed-time clock. The
 * bottom-bar buttons switch devices, pick a device from a popup, show or hide the member panel, or
 * leave. Meeting messages arrive through Messenger and are moved onto the UI thread. For
 * one-to-one calls a background loop pings the other side and ends the call when replies stop.
 * Every way out goes through ExitMeet, whose CloseMeeted flag makes late messages and loop ticks
 * do nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;
using WinFrmTalk.View;

namespace WinFrmTalk.Meeting
{
	/// <summary>
	/// 音视频会议窗口
	/// </summary>
	public partial class FrmMeetingVideo : FrmBase
	{
		private string MeetName { get; set; }

		private MeetType MeetType { get; set; }

		/// <summary>
		/// Whether the microphone is on; only ChangeDeviceAudio sets it, and it is forced false
		/// when no recording device is listed.
		/// </summary>
		private bool isAudio;

		private bool isCamera;

		/// <summary>
		/// Flipped on each member-panel toggle.
		/// </summary>
		private bool tagMember;

		/// <summary>
		/// Set at the start of ExitMeet; OnReceMessage and LoopUpdate return early once it is true.
		/// </summary>
		private bool CloseMeeted;

		private bool isGroup { get; set; }

		/// <summary>
		/// True when no conversation was supplied, meaning the meeting was opened by its name alone
		/// rather than from a chat.
		/// </summary>
		private bool isOpenMeet
		{
			get
			{
				return mFriend == null;
			}
		}

		private LoopMeetTimer mLoopMeet;
		/// <summary>
		/// 当前的会话对象
		/// </summary>
		private Friend mFriend { get; set; }
		/// <summary>
		/// Empty string for a meeting opened without a conversation.
		/// </summary>
		public string UserId
		{
			get
			{
				if (!isOpenMeet)
				{
					return mFriend.UserId;
				}
				return "";
			}
		}

		/// <summary>
		/// Each GetValue call receives the designer text as its fallback, so with multi-language
		/// off or a missing key the Chinese captions stay.
		/// </summary>
		private void LoadLanguageText()
		{
			if (!Applicate.ENABLE_MULTI_LANGUAGE)
			{
				return;
			}
			this.BtnMember.TextDest = LanguageXmlUtils.GetValue("participant", this.BtnMember.TextDest, false);
			this.BtnCamera.TextDest = LanguageXmlUtils.GetValue("camera", this.BtnCamera.TextDest, false);
			this.BtnAudio.TextDest = LanguageXmlUtils.GetValue("mic", this.BtnAudio.TextDest, false);
			this.BtnClose.TextDest = LanguageXmlUtils.GetValue("leave", this.BtnClose.TextDest, false);
		}

		/// <summary>
		/// Only wires handlers here; the meeting is joined in the Load handler, after
		/// SetMeetingData has filled the fields it reads.
		/// </summary>
		public FrmMeetingVideo()
		{
			InitializeComponent();
			base.TitleNeed = false;
			this.btnShare.MouseEnter += delegate
			{
				this.btnShare.BackColor = Color.FromArgb(229, 229, 229);
			};
			this.btnShare.MouseLeave += delegate
			{
				this.btnShare.BackColor = Color.Transparent;
			};
			base.Icon = Icon.FromHandle(Properties.Resources.Icon.Handle);
			this.LoadLanguageText();
			this.BtnAudio.MoreClick += this.BtnAudio_MoreClick;
			this.BtnCamera.MoreClick += this.BtnCamera_MoreClick;
			this.MemberListLayout.MemberInvate = new System.Action<Friend>(this.MemberInvate);
			this.MeetCoreLayout.UserChange += this.MeetCoreLayout_UserChange;
			base.Load += this.FrmMeetMain_Load;
			base.SizeChanged += this.FrmMeetingVideo_SizeChanged;
		}

		/// <summary>
		/// 设置会议数据
		/// </summary>
		/// <param name="friend">当前会话对象</param>
		/// <param name="meetType">会议类型</param>
		/// <param name="meet_url">会议链接</param>
		/// <param name="isGroup">isGroup群聊为true</param>
		internal void SetMeetingData(Friend friend, MeetType meetType, string meet_url, bool isGroup)
		{
			this.mFriend = friend;
			this.MeetName = meet_url;
			this.isGroup = isGroup;
			this.MeetType = meetType;
			this.btnShare.Visible = isGroup;
		}

		private void FrmMeetMain_Load(object sender, EventArgs e)
		{
			// Registration happens before joining so that end and ping messages sent during the
			// join are not missed.
			Messenger.Default.Register<MessageObject>(this, "update_meeting_message", new Action<MessageObject>(this.OnReceMessage), false);
			// Must run before JoinMeet: it fills the device lists and sets isAudio and isCamera,
			// which JoinMeet receives.
			this.InitDeviceList();
			this.MeetCoreLayout.JoinMeet(this.MeetName, this.isAudio, this.isCamera);
			// The ping loop is only for one-to-one calls; group and open meetings have no peer to
			// watch.
			if (this.mFriend != null && !this.isGroup)
			{
				this.StartLoopTimer();
			}
			this.MemberListLayout.SetDatas(this.MeetName, "", null, false);
			this.timer1.Start();
		}

		/// <summary>
		/// Sets the starting device state per meeting type; tell and voice start with the mic on
		/// and hide the camera button, video starts with both on, and any other type starts with
		/// both off. The tell case keeps the designer title.
		/// </summary>
		private void InitMeetView()
		{
			switch (this.MeetType)
			{
			case MeetType.tell:
				this.ChangeDeviceAudio(true);
				this.ChangeDeviceCamera(false);
				this.BtnCamera.Visible = false;
				return;
			case MeetType.voice:
				this.tvMeetTitle.Text = LanguageXmlUtils.GetValue("voice_call", "语音通话", false);
				this.ChangeDeviceAudio(true);
				this.ChangeDeviceCamera(false);
				this.BtnCamera.Visible = false;
				return;
			case MeetType.video:
				this.tvMeetTitle.Text = LanguageXmlUtils.GetValue("video_call", "视频通话", false);
				this.ChangeDeviceAudio(true);
				this.ChangeDeviceCamera(true);
				return;
			default:
				this.ChangeDeviceAudio(false);
				this.ChangeDeviceCamera(false);
				return;
			}
		}

		/// <summary>
		/// Messenger may call this from a background thread; in that case it re-enters itself on
		/// the UI thread through Invoke and returns.
		/// </summary>
		public void OnReceMessage(MessageObject msg)
		{
			if (this.CloseMeeted || base.IsDisposed)
			{
				return;
			}
			if (global::System.Threading.Thread.CurrentThread.IsBackground)
			{
				ReceiveMsgEventHandler receiveMsgEventHandler = new ReceiveMsgEventHandler(this.OnReceMessage);
				base.Invoke(receiveMsgEventHandler, new object[]
				{
					msg
				});
				return;
			}
			this.HandlerMeetMessage(msg);
		}

		private void HandlerMeetMessage(MessageObject message)
		{
			// A PhoneCalling message is the peer's ping; it only refreshes the time LoopUpdate
			// compares against.
			if (message.type == kWCMessageType.PhoneCalling)
			{
				if (this.mLoopMeet != null)
				{
					this.mLoopMeet.LastReceTime = TimeUtils.CurrentTime();
				}
				return;
			}
			// The other side ended the call, so the window closes with send_end false and no end
			// message is sent back.
			if (message.type == kWCMessageType.AudioChatEnd || message.type == kWCMessageType.VideoChatEnd || message.type == kWCMessageType.ScreenMeetEnd)
			{
				this.ExitMeet(false);
			}
		}

		private void BtnAudio_Click(object sender, EventArgs e)
		{
			// With no recording device the click only shows a tip; otherwise the flag flips and
			// both current flags go to the core view.
			if (!UIUtils.IsNull<string>(this.audio_name))
			{
				this.ChangeDeviceAudio(!this.isAudio);
				this.MeetCoreLayout.ChangeDevice(this.isAudio, this.isCamera);
				return;
			}
			base.ShowTip(LanguageXmlUtils.GetValue("no_recording_device_found", "未发现录音设备", false), true);
		}

		private void BtnCamera_Click(object sender, EventArgs e)
		{
			if (!UIUtils.IsNull<string>(this.video_name))
			{
				this.ChangeDeviceCamera(!this.isCamera);
				this.MeetCoreLayout.ChangeDevice(this.isAudio, this.isCamera);
				return;
			}
			base.ShowTip(LanguageXmlUtils.GetValue("no_camera_devices_found", "未发现摄像头设备", false), true);
		}

		/// <summary>
		/// The argument is ignored when no camera is listed: the flag is forced false and the
		/// disabled icon shown, so callers can pass true without checking devices.
		/// </summary>
		public void ChangeDeviceCamera(bool camera)
		{
			if (UIUtils.IsNull<string>(this.video_name))
			{
				this.isCamera = false;
				this.BtnCamera.Image = Properties.Resources.ic_meet_camera2;
				return;
			}
			this.isCamera = camera;
			this.BtnCamera.Image = (this.isCamera ? Properties.Resources.ic_meet_camera1 : Properties.Resources.ic_meet_camera0);
		}

		private void ChangeDeviceAudio(bool audio)
		{
			if (UIUtils.IsNull<string>(this.audio_name))
			{
				this.isAudio = false;
				this.BtnAudio.Image = Properties.Resources.ic_meet_voice2;
				return;
			}
			this.isAudio = audio;
			this.BtnAudio.Image = (this.isAudio ? Properties.Resources.ic_meet_voice1 : Properties.Resources.ic_meet_voice0);
		}

		/// <summary>
		/// Returning true claims the window's close; the close button then runs the same leave
		/// logic as the leave button.
		/// </summary>
		protected override bool InterceptClose()
		{
			this.BtnCloseMeet_Click(null, null);
			return true;
		}

		private void BtnCloseMeet_Click(object sender, EventArgs e)
		{
			// In a group, the last member present is asked whether to end the meeting for
			// everyone; an open prompt is shown again rather than opening a second one.
			if (this.isGroup)
			{
				if (this.MeetCoreLayout.IsLastExited())
				{
					FrmMeetPrompt frmMeetPrompt = Applicate.GetWindow<FrmMeetPrompt>();
					if (frmMeetPrompt == null)
					{
						frmMeetPrompt = new FrmMeetPrompt();
						frmMeetPrompt.TipText = "会议中其它成员都已经离开,是否要立即结束会议?";
						frmMeetPrompt.ConfirmClick = new System.Action(this.HttpCloseMeet);
						frmMeetPrompt.Show(this);
						return;
					}
					frmMeetPrompt.Show(this);
					return;
				}
				else
				{
					// Leaving a group meeting that others are still in sends no end message.
					this.ExitMeet(false);
				}
			}
			else
			{
				// A one-to-one call always tells the peer it has ended.
				this.ExitMeet(true);
			}
		}

		private void ExitMeet(bool send_end)
		{
			// The flag is set first so messages or loop ticks that arrive while closing are
			// ignored.
			this.CloseMeeted = true;
			Messenger.Default.Unregister(this);
			// A meeting with no conversation has nobody to send an end message to.
			if (!this.isOpenMeet & send_end)
			{
				this.SendEndMessage();
			}
			this.MeetCoreLayout.ExitMeet();
			this.timer1.Stop();
			this.timer1.Dispose();
			// The close must not come back through InterceptClose (the leave button), which
			// would end the call a second time and send another end message.
			this.isClosed = true;
			base.Close();
		}

		/// <summary>
		/// Asks the server to mark the room's meeting ended (type 0); only on success does the
		/// window exit and send the group end message.
		/// </summary>
		private void HttpCloseMeet()
		{
			HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "room/updateMeetingStaus").AddParams("access_token", Applicate.Access_Token).AddParams("roomId", this.mFriend.RoomId).AddParams("type", "0").Build(false).Execute(delegate(bool success, Dictionary<string, object> result)
			{
				if (success)
				{
					this.ExitMeet(true);
				}
			});
		}

		private void SendEndMessage()
		{
			if (this.isGroup)
			{
				ChatMessageManager.SendGroupEndMeetMessage(this.mFriend, this.MeetType);
				return;
			}
			if (this.mFriend != null)
			{
				// The call length is the current integer time minus the core view's StartTime,
				// sent with the end message.
				int meet_time = TimeUtils.CurrentIntTime() - this.MeetCoreLayout.StartTime;
				ChatMessageManager.SendEndMeetMessage(this.mFriend, this.MeetType, meet_time);
			}
		}

		/// <summary>
		/// Keeps the leave button centred in the bottom bar: with the 738-wide bar and a 60-wide
		/// button, x = (738 - 60) / 2 = 339, the designer position.
		/// </summary>
		private void FrmMeetingVideo_SizeChanged(object sender, EventArgs e)
		{
			this.BtnClose.Location = new Point((this.panel2.Width - this.BtnClose.Width) / 2, 8);
			this.MeetCoreLayout.Meet_SizeChanged();
		}

		private void BtnMember_Click(object sender, EventArgs e)
		{
			base.SuspendLayout();
			// The member panel toggles between 0 and 286 pixels wide, and the video and button
			// panels take the remaining width; since it starts at 286, the first click hides it.
			if (this.panel3.Width == 0)
			{
				this.panel3.Width = 286;
				this.panel2.Width = base.Width - 286;
				this.panel1.Width = base.Width - 286;
			}
			else
			{
				this.panel3.Width = 0;
				this.panel2.Width = base.Width;
				this.panel1.Width = base.Width;
			}
			this.BtnClose.Location = new Point((this.panel2.Width - this.BtnClose.Width) / 2, 8);
			this.MeetCoreLayout.Meet_SizeChanged();
			base.ResumeLayout();
			this.tagMember = !this.tagMember;
		}

		private void MeetCoreLayout_UserChange(string tag, string userId, string name)
		{
			// The member the page reports (a call opened by meeting id has no mFriend).
			if (string.Equals("user_exit", tag))
			{
				this.MemberListLayout.ExitMember(userId);
				return;
			}
			if (string.Equals("user_join", tag))
			{
				this.MemberListLayout.AddMember(userId, name, false, false);
			}
		}

		/// <summary>
		/// An open meeting passes an empty room id and the meeting name; otherwise the
		/// conversation's room id and user id are sent.
		/// </summary>
		private void MemberInvate(Friend friend)
		{
			if (this.isOpenMeet)
			{
				ChatMessageManager.SendInvateGroupMeeting(friend, this.MeetType, "", this.MeetName);
			}
			else
			{
				ChatMessageManager.SendInvateGroupMeeting(friend, this.MeetType, this.mFriend.RoomId, this.mFriend.UserId);
			}
			base.ShowTip(LanguageXmlUtils.GetValue("meeting_invitation_sent", "已发送会议邀请", false), true);
		}

		private void btnShare_Click(object sender, EventArgs e)
		{
			// Only one selection window at a time; a second click while it is open does nothing.
			if (Applicate.GetWindow<FrmTypeSelect>() != null)
			{
				return;
			}
			FrmTypeSelect frmTypeSelect = new FrmTypeSelect();
			frmTypeSelect.LoadFriendsData(true, true, true, true, true);
			frmTypeSelect.Show();
			frmTypeSelect.AddConfrmListener(delegate(Dictionary<string, Friend> list)
			{
				// Each chosen friend gets a share message, and the tip shows only when at least
				// one was chosen.
				if (list.Count > 0)
				{
					foreach (Friend friend in list.Values)
					{
						ChatMessageManager.SendMeetShareBubble(friend, this.mFriend.RoomId, this.MeetName, this.MeetName, this.MeetType, true);
					}
					base.ShowTip(LanguageXmlUtils.GetValue("sharing_success", "分享成功", false), true);
				}
			});
		}

		public void StartLoopTimer()
		{
			// Creates the loop once; the last-receive time starts at now, so the 30-unit window
			// counts from the start, and it ticks every 5000 ms.
			if (this.mLoopMeet == null)
			{
				this.mLoopMeet = new LoopMeetTimer(new global::System.Threading.ThreadStart(this.LoopUpdate));
				this.mLoopMeet.LastReceTime = TimeUtils.CurrentTime();
				this.mLoopMeet.Interval = 5000;
				this.mLoopMeet.StartLoop();
			}
		}

		public void LoopUpdate()
		{
			// Once the window has closed, is disposing, or has no conversation, the loop stops
			// itself and drops its reference.
			if (this.CloseMeeted || this.mFriend == null || base.Disposing || base.IsDisposed)
			{
				this.mLoopMeet.StopLoop();
				this.mLoopMeet = null;
				return;
			}
			ChatMessageManager.SendMeetPingMessage(this.mFriend);
			// Each tick sends a ping and then checks when a PhoneCalling message was last
			// received. If more than 30 units of TimeUtils.CurrentTime have passed, the call is
			// treated as dead and ended with an end message.
			// The loop runs on its own thread: the window is closed on the UI thread.
			if (TimeUtils.CurrentTime() - this.mLoopMeet.LastReceTime > 30L)
			{
				base.BeginInvoke(new Action<bool>(this.ExitMeet), true);
			}
		}

		private void InitDeviceList()
		{
			// The lists are cleared first so a repeat call does not list devices twice.
			this.video_name.Clear();
			this.audio_name.Clear();

			//视频输入列表
			List<MediaLibrary.Utils.DeviceInfo> inputCamera = MediaLibrary.MediaHelper.GetInputCamera();
			if (UIUtils.IsNull<MediaLibrary.Utils.DeviceInfo>(inputCamera))
			{
				this.video_checked = "";
				this.BtnCamera.ShowMore = false;
			}
			else
			{
				// The dropdown arrow appears only with more than one device; camera entries use
				// EntireName while audio entries use Name.
				this.BtnCamera.ShowMore = (inputCamera.Count > 1);
				foreach (MediaLibrary.Utils.DeviceInfo v in inputCamera)
				{
					this.video_name.Add(v.EntireName());
				}
			}

			//音频输入列表
			List<MediaLibrary.Utils.DeviceInfo> inputAudio = MediaLibrary.MediaHelper.GetInputAudio();
			if (UIUtils.IsNull<MediaLibrary.Utils.DeviceInfo>(inputAudio))
			{
				this.audio_checked = "";
				this.BtnAudio.ShowMore = false;
			}
			else
			{
				this.BtnAudio.ShowMore = (inputAudio.Count > 1);
				foreach (MediaLibrary.Utils.DeviceInfo v in inputAudio)
				{
					this.audio_name.Add(v.Name);
				}
			}
            
			// Must follow the list building, because the ChangeDevice methods it calls read these
			// lists.
			this.InitMeetView();

			this.MemberListLayout.SetDeviceDisabel(Applicate.MyAccount.userId, UIUtils.IsNull<string>(this.video_name), UIUtils.IsNull<string>(this.audio_name));
		}

		private void BtnAudio_MoreClick(object sender, EventArgs e)
		{
			if (UIUtils.IsNull<string>(this.audio_name))
			{
				return;
			}
			// At most one device popup is open at a time, whichever button opened it.
			if (Applicate.GetWindow<FrmMeetSelectText>() != null)
			{
				return;
			}
			FrmMeetSelectText frmMeetSelectText = new FrmMeetSelectText();
			Point centerPoint = this.GetCenterPoint(this.BtnAudio, this.audio_name);
			frmMeetSelectText.ItemChecked = new System.Action<string>(this.Audio_Checked);
			frmMeetSelectText.Location = centerPoint;
			frmMeetSelectText.SetContentData(LanguageXmlUtils.GetValue("mic", "麦克风", false), this.audio_name, this.audio_checked);
			frmMeetSelectText.Show();
		}

		private void BtnCamera_MoreClick(object sender, EventArgs e)
		{
			if (UIUtils.IsNull<string>(this.video_name))
			{
				return;
			}
			if (Applicate.GetWindow<FrmMeetSelectText>() != null)
			{
				return;
			}
			FrmMeetSelectText frmMeetSelectText = new FrmMeetSelectText();
			Point centerPoint = this.GetCenterPoint(this.BtnCamera, this.video_name);
			frmMeetSelectText.ItemChecked = new System.Action<string>(this.Camera_Checked);
			frmMeetSelectText.Location = centerPoint;
			frmMeetSelectText.SetContentData(LanguageXmlUtils.GetValue("camera", "摄像头", false), this.video_name, this.video_checked);
			frmMeetSelectText.Show();
		}

		private void Audio_Checked(string obj)
		{
			// The choice is kept so the next popup shows it checked, then passed to the core view.
			this.audio_checked = obj;
			this.MeetCoreLayout.SetAudioDevice(obj);
		}

		private void Camera_Checked(string obj)
		{
			this.video_checked = obj;
			this.MeetCoreLayout.SetVideoDevice(obj);
		}

		/// <summary>
		/// Places the popup above the pressed button, lifted by items*36+62 pixels plus 5; with 3
		/// devices that is 3*36+62 = 170, so Y = form top + bar top - 175.
		/// </summary>
		private Point GetCenterPoint(MeetTextButton btn, List<string> items)
		{
			int num = items.Count * 36 + 62;
			return new Point
			{
				X = base.Location.X + this.panel2.Location.X + btn.Location.X,
				Y = base.Location.Y + this.panel2.Location.Y - num - 5
			};
		}

		/// <summary>
		/// Counts seconds since Load, one per 1000 ms tick, shown as minutes and seconds: 125 gives
		/// "02:05". Minutes are not capped, so 3600 gives "60:00".
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			this.timeCount++;
			this.tvTime.Text = string.Format("{0:00}:{1:00}", this.timeCount / 60, this.timeCount % 60);
		}
		private int timeCount;

		private List<string> video_name = new List<string>();

		private List<string> audio_name = new List<string>();

		private string video_checked;

		private string audio_checked;

		/// <summary>
		/// Returns true on every Esc press, the same value InterceptClose uses to claim a close.
		/// </summary>
		protected override bool InterceptEsc()
		{
			return true;
		}
	}
}
