/*
 * A list row for inviting one friend to a meeting, showing the friend's avatar, remark name and
 * how many times they have been called. Assigning itemData fills the labels and avatar. The
 * constructor routes click, enter and leave events from the child controls to the row's own
 * events, so the row highlights and reacts as one unit. Clicking the camera icon is limited to
 * once every 10 time units, raises the friend's MsgNum, updates the subtitle, and then passes the
 * friend to InvateClick.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Controls;
using WinFrmTalk.Model;

namespace WinFrmTalk.Meeting
{
    public partial class MeetingInviateItem : UserControl
    {
        public Friend itemData
        {
            get
            {
                return _ItemData;
            }
            set
            {
                _ItemData = value;
                // Assigning null stores null but leaves the previous labels and avatar on screen.
                if (_ItemData != null)
                {
                    RefreshMemberImage();
                }
            }
        }

        public Action<Friend> InvateClick { get; internal set; }

        public string UserId
        {
            get
            {
                if(itemData != null)
                {
                    return itemData.UserId;
                }
                // Returns an empty string when no friend is set, so callers can compare ids
                // without a null check.
                return "";
            }
        }

        private Friend _ItemData;
        /// <summary>
        /// Starts at 0, so the first camera click is not throttled.
        /// </summary>
        private int inviateTime = 0;

        public MeetingInviateItem()
        {
            InitializeComponent();
            // The camera icon is not wired here, so clicking it never raises the row's Click or
            // MouseClick.
            picAvator.Click += new EventHandler(Parent_Click);
            lblTitle.Click += new EventHandler(Parent_Click);
            lblSubTitle.Click += new EventHandler(Parent_Click);
            picAvator.MouseClick += new MouseEventHandler(Parent_MouseClick);
            lblTitle.MouseClick += new MouseEventHandler(Parent_MouseClick);
            lblSubTitle.MouseClick += new MouseEventHandler(Parent_MouseClick);

            // Moving onto a child raises the row's MouseLeave, then the child's MouseEnter is
            // forwarded back, so the highlight is restored.
            picAvator.MouseLeave += new EventHandler(Parent_MouseLeave);
            iv_camera.MouseLeave += new EventHandler(Parent_MouseLeave);
            lblTitle.MouseLeave += new EventHandler(Parent_MouseLeave);
            lblSubTitle.MouseLeave += new EventHandler(Parent_MouseLeave);

            picAvator.MouseEnter += new EventHandler(Parent_MouseEnter);
            iv_camera.MouseEnter += new EventHandler(Parent_MouseEnter);
            lblTitle.MouseEnter += new EventHandler(Parent_MouseEnter);
            lblSubTitle.MouseEnter += new EventHandler(Parent_MouseEnter);
            iv_camera.MouseClick += Camera_MouseClick;

        }

        private void RefreshMemberImage()
        {
            lblTitle.Text = itemData.GetRemarkName();
            toolTip1.SetToolTip(this.lblTitle, itemData.GetRemarkName());
            AvatarLoader.Instance.DisplayAvatar(itemData, picAvator);

            // MsgNum is shown as the call count.
            lblSubTitle.Text = string.Format(LanguageXmlUtils.GetValue("called_times", "已呼叫{0}次", false), itemData.MsgNum);
        }

        private void Parent_Click(object sender, EventArgs e)
        {
            OnClick(e);
        }

        private void Parent_MouseClick(object sender, MouseEventArgs e)
        {
            OnMouseClick(e);
        }

        public void Parent_MouseLeave(object sender, EventArgs e)
        {
            OnMouseLeave(e);
        }

        public void Parent_MouseEnter(object sender, EventArgs e)
        {
            OnMouseEnter(e);
        }

        public void Item_MouseEnter(object sender, EventArgs e)
        {
            this.BackColor = Color.FromArgb(216, 216, 217);
        }

        public void Item_MouseLeave(object sender, EventArgs e)
        {
            this.BackColor = Color.Transparent;
        }

        private void Camera_MouseClick(object sender, MouseEventArgs e)
        {
            // For example, an invite at 100 and a click at 104 give diff 4, so the tip shows 6 and
            // the click is not counted.
            int diff = TimeUtils.CurrentIntTime() - inviateTime;
            if(diff < 10)
            {
                (this.FindForm() as FrmBase).ShowTip(LanguageXmlUtils.GetValue("please_wait", "请稍候", false) + (10 - diff), true);
                return;
            }
            // The timestamp is taken before the count changes, so every accepted click starts a
            // new wait.
            inviateTime = TimeUtils.CurrentIntTime();
            this.itemData.MsgNum ++;
            // The third and later calls get the longer busy text and a subtitle tooltip.
            if(this.itemData.MsgNum > 2)
            {
                string msg = string.Format(LanguageXmlUtils.GetValue("called_times_busy", "已呼叫{0}次,对方可能不在线或正忙...", false), itemData.MsgNum);
                lblSubTitle.Text = msg;
                toolTip1.SetToolTip(lblSubTitle, msg);
            }else
            {
                lblSubTitle.Text = string.Format(LanguageXmlUtils.GetValue("called_times", "已呼叫{0}次", false), itemData.MsgNum);
            }

            // Runs after the label update, and MsgNum has already been changed on the shared
            // Friend object.
            InvateClick?.Invoke(itemData);
        }
    }
}
