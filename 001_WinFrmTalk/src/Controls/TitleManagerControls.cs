/*
 * Stacks up to four banners above a conversation with the room set by SetFriend: a link list, a
 * live notice, a scrolling notice and a meeting tip. DecodeJson and the Show and Hide methods
 * toggle single banners, and each change ends in RefreshLayout, which stacks the visible ones,
 * resizes the control to fit and hides it when none remain. MeasureHeight reports that same height
 * to the host. The public Show and Hide methods move themselves onto the UI thread with Invoke,
 * and a notice the user closes is remembered locally by its id.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WinFrmTalk.Model;
using Newtonsoft.Json;
using System.Drawing;
using WinFrmTalk.Controls.CustomControls;
using CefSharp;
using WinFrmTalk.Properties;
using System.Threading;
using WinFrmTalk.View;
using System.Net.Sockets;

namespace WinFrmTalk.Controls
{
    public class TitleManagerControls : UserControl
    {
        /// <summary>
        /// mfriend stays null until SetFriend runs; UserId then returns an empty string.
        /// </summary>
        public Friend mfriend;
        public string UserId
        {
            get
            {
                if (mfriend == null)
                {
                    return "";
                }
                else
                {
                    return mfriend.UserId;
                }
            }
        }

        /// <summary>
        /// CurrentRole is handed to the notice window each time the notice banner is clicked.
        /// </summary>
        public int CurrentRole = 0;

        private System.ComponentModel.IContainer components = null;
        private RoomUrlListControls roomLink;
        private Roomannounce roomNotice;
        private LiveRoomNotice roomLive;
        private GroupMeetingTip roomMeeting;

        /// <summary>
        /// 初始化群信息
        /// </summary>
        /// <param name="friend"></param>
        /// <param name="Role"></param>
        public void SetFriend(Friend friend, int Role)
        {
            this.roomLive.RoomData = friend;
            this.mfriend = friend;
            this.CurrentRole = Role;
        }

        public TitleManagerControls()
        {
            InitializeComponent();
            // The handlers and the messenger registration are wired once per instance.
            this.roomNotice.CloseClick += RoomNotice_CloseClick;
            this.roomNotice.Click += RoomNotice_Click;
            RegistNotiy();
        }

        private void RoomNotice_Click(object sender, EventArgs e)
        {
            // A window that is already open is reused: a new one is shown before LoadData, while
            // an open one is reloaded with the current room and role and then brought forward.
            FrmGrouptips tipsWindow = Applicate.GetWindow<FrmGrouptips>();
            if (tipsWindow == null)
            {
                tipsWindow = new FrmGrouptips();
                tipsWindow.SetData(this.mfriend);
                tipsWindow.CurrentRole = CurrentRole;
                tipsWindow.Show();
                tipsWindow.LoadData();
            }
            else
            {
                tipsWindow.SetData(this.mfriend);
                tipsWindow.CurrentRole = CurrentRole;
                tipsWindow.LoadData();
                tipsWindow.Activate();
                tipsWindow.BringToFront();
            }
        }

        private void RoomNotice_CloseClick(object sender, EventArgs e)
        {
            this.roomNotice.Visible = false;
            RefreshLayout();
            // The flag is keyed by notice id, so DecodeJson keeps skipping this notice on later
            // loads while a notice with a new id still appears.
            LocalDataUtils.SetBoolData("close_notice_" + this.roomNotice.NoticeId, true);
        }

        private void RegistNotiy()
        {
            // The message content carries the deleted notice's id, and HideRoomNotice hides the
            // banner only when it matches the id on screen.
            Messenger.Default.Register<MessageObject>(this, "room_notice_delete", delegate (MessageObject item)
            {
                this.HideRoomNotice(item.content, "");
            }, false);
        }

        /// <summary>
        /// Shows the notice text unless its id was closed before, and shows the live banner for any
        /// liveStatus other than null, empty or "0", then relays out. The returned text has each CR
        /// and LF turned into a space so it scrolls as one line, so "a\r\nb" becomes "a  b"; it is
        /// empty when no notice is shown.
        /// </summary>
        public string DecodeJson(string json_notice, string room_urls, string liveUserName, string liveStatus)
        {
            int shows = 0;
            string scrollText = string.Empty;
            if (!UIUtils.IsNull(json_notice))
            {
                Dictionary<string, object> obj_notice = JsonConvert.DeserializeObject<Dictionary<string, object>>(json_notice);
                GroupNotices _Notice = JsonConvert.DeserializeObject<GroupNotices>(json_notice);
                if (obj_notice.ContainsKey("text"))
                {
                    string id = UIUtils.DecodeString(obj_notice, "id");
                    if (!LocalDataUtils.GetBoolData("close_notice_" + id))
                    {
                        scrollText = UIUtils.DecodeString(obj_notice, "text").Replace("\r", " ").Replace("\n", " ");
                        ShowRoomNotice(id, scrollText);
                        shows += 1;
                    }
                    else
                    {
                        roomNotice.Visible = false;
                    }
                }
                else
                {
                    this.roomNotice.Visible = false;
                }
            }
            else
            {
                this.roomNotice.Visible = false;
            }

            if (UIUtils.IsNull(liveStatus) || liveStatus.Equals("0"))
            {
                this.roomLive.Visible = false;
            }
            else
            {
                shows += 1;
                if (!this.Visible)
                {
                    this.Visible = true;
                }
                this.roomLive.Visible = true;
                this.roomLive.UpdateRoomLiveNotice(liveUserName, liveStatus);
            }

            RefreshLayout();

            return scrollText;
        }
        public delegate void DelegateString(string id, string content);
        public void ShowRoomNotice(string id, string content)
        {
            // Called off the UI thread, the method re-invokes itself through DelegateString and
            // returns, so the code below runs only on the UI thread; the other Show and Hide
            // methods do the same.
            if (InvokeRequired)
            {
                DelegateString d = new DelegateString(ShowRoomNotice);
                this.Invoke(d, id, content);
                return;
            }

            // Visibility is only switched on for non-empty content, yet UpdateData runs either
            // way, so a banner already showing takes the new id and text.
            if (!UIUtils.IsNull(content) && !this.roomNotice.Visible)
            {
                if (!this.Visible)
                {
                    this.Visible = true;
                }
                this.roomNotice.Visible = true;
            }
            this.roomNotice.UpdateData(id, content);
            RefreshLayout();
        }

        public void HideRoomNotice(string id, string content)
        {
            if (InvokeRequired)
            {
                DelegateString d = new DelegateString(HideRoomNotice);
                this.Invoke(d, id, content);
                return;
            }

            // Matching the id keeps a delete for another notice from hiding this one, and
            // scrolling stops before the banner hides.
            if (this.roomNotice.Visible && string.Equals(this.roomNotice.NoticeId, id))
            {
                this.roomNotice.StopScroll();
                this.roomNotice.Visible = false;
                RefreshLayout();
            }
        }

        public void ShowRoomLive(string state, string liveUserName = "")
        {
            if (InvokeRequired)
            {
                DelegateString d = new DelegateString(ShowRoomLive);
                this.Invoke(d, state, liveUserName);
                return;
            }

            // Only "0" hides the live banner; any other state, null included, shows it.
            if (state == "0")
            {
                this.roomLive.Visible = false;
            }
            else
            {
                this.roomLive.UpdateRoomLiveNotice(liveUserName, Convert.ToString(state));
                this.Visible = true;
                this.roomLive.Visible = true;
            }
            RefreshLayout();
        }
        public void HideRoomMeet()
        {
            if (InvokeRequired)
            {
                Action hide = new Action(() =>
                {
                    this.HideRoomMeet();
                });
                this.Invoke(hide);
                return;
            }
            else
            {
                // Besides hiding the banner, the meeting data is cleared and the held room's
                // meetingStatus goes back to 0.
                this.roomMeeting.Visible = false;
                this.roomMeeting.ClearData();
                if (mfriend != null)
                {
                    mfriend.meetingStatus = 0;
                }
                this.RefreshLayout();
            }
        }
        public delegate void DelegateFriend(Friend fd, string content);
        public delegate void DelegateMeet(Friend fd, string url, int meetType);
        public void ShowRoomMeet(Friend room, string mOpenUrl, int meetType)
        {
            if (InvokeRequired)
            {
                DelegateMeet d = new DelegateMeet(ShowRoomMeet);
                this.Invoke(d, room, mOpenUrl, meetType);
                return;
            }
            this.Visible = true;
            this.roomMeeting.Visible = true;
            this.roomMeeting.SetMeetingData(mOpenUrl, room, meetType);
            // the toolbar's meeting buttons send the user to this banner while it shows
            room.meetingStatus = Math.Max(1, meetType);
            // Math.Max keeps the status at 1 or more, so meetType 0 gives 1 and 2 gives 2. It is
            // copied to mfriend only when both share a UserId, since room can be a different
            // Friend object than the one this bar holds.
            if (mfriend != null && mfriend.UserId == room.UserId)
            {
                mfriend.meetingStatus = room.meetingStatus;
            }
            this.RefreshLayout();
        }
        /// <summary>
        /// 获取顶部的 高度
        /// </summary>
        /// <returns></returns>
        public int MeasureHeight()
        {
            // Returns 0 while the bar is hidden. Otherwise it sums the link, live, notice and
            // meeting heights plus one pixel each.
            if (!this.Visible)
            {
                return 0;
            }
            else
            {
                // This sum has to stay in step with RefreshLayout, which stacks the same four
                // banners with the same one-pixel gap.
                int height = 0;
                if (roomLink.Visible)
                {
                    height = roomLink.Height + 1;
                }
                if (roomLive.Visible)
                {
                    height += roomLive.Height + 1;
                }
                if (roomNotice.Visible)
                {
                    height += roomNotice.Height + 1;
                }
                if (roomMeeting.Visible)
                {
                    height += roomMeeting.Height + 1;
                }
                return height;
            }
        }

        /// <summary>
        /// Each visible banner goes at the running offset, one pixel below the previous, and the
        /// control takes the total height. With the link hidden and live and notice at 33 px, live
        /// sits at y 0, notice at y 34 and the height is 68. With nothing visible the control
        /// hides; when it reappears it is brought to the front above its siblings.
        /// </summary>
        private void RefreshLayout()
        {
            int left = 0;
            int height = 0;
            if (this.roomLink.Visible)
            {
                this.roomLink.Location = new Point(0, left);
                height = this.roomLink.Height + 1;
                left += this.roomLink.Height + 1;
            }
            if (this.roomLive.Visible)
            {
                this.roomLive.Location = new Point(0, left);
                height += this.roomLive.Height + 1;
                left += this.roomLive.Height + 1;
            }
            if (this.roomNotice.Visible)
            {
                this.roomNotice.Location = new Point(0, left);
                height += this.roomNotice.Height + 1;
                left += this.roomNotice.Height + 1;
            }
            if (this.roomMeeting.Visible)
            {
                this.roomMeeting.Location = new Point(0, left);
                height += this.roomMeeting.Height + 1;
                left += this.roomMeeting.Height + 1;
            }
            if (height > 0)
            {
                if (this.Height != height)
                {
                    this.Height = height;
                }
                if (!this.Visible)
                {
                    this.Visible = true;
                    this.BringToFront();
                }
            }
            else
            {
                this.Visible = false;
            }
        }

        /// <summary>
        /// 清空数据显示状态
        /// </summary>
        public void Clear()
        {
            // RefreshLayout is not called and the meeting banner keeps its state, so a later
            // RefreshLayout shows the bar again if a meeting is visible.
            this.roomLink.Visible = false;
            this.roomLive.Visible = false;
            this.roomNotice.Visible = false;
            this.Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// RefreshLayout replaces these designer locations on its first call, only the meeting
        /// banner starts hidden, and AutoScaleMode.None keeps the 33 px heights that the layout
        /// adds up.
        /// </summary>
        private void InitializeComponent()
        {
            this.roomLink = new RoomUrlListControls();
            this.roomNotice = new Roomannounce();
            this.roomLive = new LiveRoomNotice();
            this.roomMeeting = new GroupMeetingTip();
            this.SuspendLayout();
            // 
            // roomLink
            // 
            this.roomLink.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.roomLink.BackColor = Color.White;
            this.roomLink.Location = new Point(0, 0);
            this.roomLink.Margin = new Padding(0);
            this.roomLink.Name = "roomLink";
            this.roomLink.Size = new Size(611, 33);
            this.roomLink.TabIndex = 4;
            // 
            // roomNotice
            // 
            this.roomNotice.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.roomNotice.BackColor = Color.White;
            this.roomNotice.Content = null;
            this.roomNotice.Location = new Point(0, 68);
            this.roomNotice.Margin = new Padding(0, 1, 0, 0);
            this.roomNotice.Name = "roomNotice";
            this.roomNotice.NoticeId = null;
            this.roomNotice.Size = new Size(611, 33);
            this.roomNotice.TabIndex = 5;
            // 
            // roomLive
            // 
            this.roomLive.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.roomLive.BackColor = Color.White;
            this.roomLive.Location = new Point(0, 34);
            this.roomLive.Name = "roomLive";
            this.roomLive.RoomData = null;
            this.roomLive.Size = new Size(611, 33);
            this.roomLive.TabIndex = 6;
            // 
            // roomMeeting
            // 
            this.roomMeeting.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.roomMeeting.BackColor = Color.White;
            this.roomMeeting.Location = new Point(0, 102);
            this.roomMeeting.Name = "roomMeeting";
            this.roomMeeting.Size = new Size(611, 33);
            this.roomMeeting.TabIndex = 7;
            this.roomMeeting.Visible = false;
            // 
            // TitleManagerControls
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.roomMeeting);
            this.Controls.Add(this.roomLink);
            this.Controls.Add(this.roomNotice);
            this.Controls.Add(this.roomLive);
            this.Name = "TitleManagerControls";
            this.Size = new Size(611, 136);
            this.ResumeLayout(false);
        }
    }
}
