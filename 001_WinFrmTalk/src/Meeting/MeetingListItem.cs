/*
 * A row in the meeting history list. SetItemData picks an icon from the meeting type and builds
 * the title, marked red with a suffix if the current user did not answer. The subtitle shows
 * either the scheduled time range for a future meeting, or the start time plus "ongoing" or the
 * duration. Clicks on child controls are forwarded to the row's MouseClick, which passes the
 * stored MeetInfo to ItemClick. When the title label is resized, the type icon moves along with
 * it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.Meeting
{
    public partial class MeetingListItem : UserControl
    {
        public MeetInfo itemData { get; private set; }
        public Action<MeetInfo> ItemClick { get; internal set; }

        public MeetingListItem()
        {
            InitializeComponent();
            // Uses the designer text as the fallback when no localized value exists.
            tvDetail.Text = LanguageXmlUtils.GetValue("detail", tvDetail.Text, false);
            // Forwarding sends child clicks to MeetingListItem_MouseClick as well.
            picAvator.MouseClick += new MouseEventHandler(Parent_MouseClick);
            lblTitle.MouseClick += new MouseEventHandler(Parent_MouseClick);
            lblSubTitle.MouseClick += new MouseEventHandler(Parent_MouseClick);
            tvDetail.MouseClick += new MouseEventHandler(Parent_MouseClick);
            ivNext.MouseClick += new MouseEventHandler(Parent_MouseClick);
        }

        internal void SetItemData(MeetInfo data)
        {
            this.itemData = data;
            RefreshMeetType();
            // An answer value of 0 for the current user means the call was not answered.
            int state = FindUserState(data, Applicate.MyAccount.userId);
            if(state == 0)
            {
                this.lblTitle.Text = string.Format("{0}({1})", itemData.title, LanguageXmlUtils.GetValue("no_answer", "未接听"));
                this.lblTitle.ForeColor = Color.Red;
            }
            else
            {
                this.lblTitle.Text = itemData.title;
            }

            // Both values are in milliseconds, so a start time later than now marks a scheduled
            // meeting.
            if(data.startTime > TimeUtils.CurrentTimeMillis())
            {
                // Divided by 1000 to give seconds for FromatTime, and the line below overwrites
                // the label.
                string start = this.lblSubTitle.Text = TimeUtils.FromatTime(data.startTime / 1000, "MM-dd HH:mm");
                string end = this.lblSubTitle.Text = TimeUtils.FromatTime(data.endTime2 / 1000, "MM-dd HH:mm");
                this.lblSubTitle.Text = string.Format("{0}-{1} | {2}", start, end, LanguageXmlUtils.GetValue("schedule_meeting", "预约会议"));
                this.lblSubTitle.ForeColor = Color.Green;
            } else
            {
                RefreshMeetDest();
            }
        }

        private int FindUserState(MeetInfo data, string userId)
        {
            if (!UIUtils.IsNull(data.userList))
            {
                foreach (MeetUsers user in data.userList)
                {
                    if (user.userId == userId)
                    {
                        return user.answer;
                    }
                }
            }
            // A null or empty user list, or a missing user, counts as answered, so the title is
            // not marked.
            return 1;
        }

        private void RefreshMeetDest()
        {
            long createTime = itemData.createTime / 1000;
            // Meetings created today show only the time, and older ones also show the date.
            if(TimeUtils.TheSameDay(createTime, TimeUtils.CurrentTime()))
            {
                this.lblSubTitle.Text = TimeUtils.FromatTime(createTime, "HH:mm");
            }
            else
            {
                this.lblSubTitle.Text = TimeUtils.FromatTime(createTime, "MM-dd HH:mm");
            }
            // An endTime of 0 means the meeting is still running, so no duration is appended.
            if(itemData.endTime == 0 )
            {
                this.lblSubTitle.Text = this.lblSubTitle.Text + " | " + LanguageXmlUtils.GetValue("ongoing", "正在进行");
                this.lblSubTitle.ForeColor = Color.Green;
                return;
            }
            long totalTime = itemData.totalTime / 1000;
            string timeStr;
            if (totalTime >= 3600)
            {
                // No zero padding is added, so 3725 seconds gives 1:2:5.
                timeStr = string.Format("{0}:{1}:{2}", totalTime / 3600, (totalTime / 60) % 60, totalTime % 60);
                this.lblSubTitle.Text = string.Format("{0} | {1}", this.lblSubTitle.Text, timeStr);
            }
            else
            {
                // For example, 125 seconds gives 2:5.
                timeStr = string.Format("{0}:{1}", totalTime / 60, totalTime % 60);
                this.lblSubTitle.Text = string.Format("{0} | {1}", this.lblSubTitle.Text, timeStr);
            }
        }

        private void RefreshMeetType()
        {
            // A type outside 1 to 4 keeps the current image, which is the designer's video icon at
            // first.
            switch (itemData.type)
            {
                case 1:
                    picAvator.Image = Properties.Resources.ic_meet_item_video;
                    break;
                case 2:
                    picAvator.Image = Properties.Resources.ic_meet_item_audio;
                    break;
                case 3:
                    picAvator.Image = Properties.Resources.ic_meet_item_talk;
                    break;
                case 4:
                    picAvator.Image = Properties.Resources.ic_meet_item_class;
                    break;
            }
        }

        private void Parent_MouseClick(object sender, MouseEventArgs e)
        {
            OnMouseClick(e);
        }

        private void MeetingListItem_MouseClick(object sender, MouseEventArgs e)
        {
            // itemData is null until SetItemData has been called.
            ItemClick?.Invoke(itemData);
        }

        private void lblTitle_SizeChanged(object sender, EventArgs e)
        {
            // The title label starts at x 16, so this places the icon 2 pixels after the title's
            // right edge.
            picAvator.Location = new Point(this.lblTitle.Width + 18, this.picAvator.Location.Y);
        }
    }
}
