/*
 * Shows the people in a meeting in a SuperListView that is backed by a MeetMemberAdapter created
 * when the control loads. Outside callers pass a user id to add or remove a member, change their
 * audio or camera flag, set the host, or pin a speaker. Each call finds the row index through the
 * adapter, changes the adapter data, and then tells the list to insert, remove, refresh or move
 * that same row, so view and data stay aligned. A left click on a row records it as CurrentItem
 * and passes its data to MemberItemClick.
 */
using CCWin.SkinControl;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.Meeting
{
    public class LocateMemberListLayout : UserControl
    {
        private Label lblSelect;
        private String MeetID;
        private MeetMemberAdapter mAdapter;
        private MeetingUserItem CurrentItem;
        /// <summary>
        /// Called with the clicked row's MeetUsers on a left click; if no listener is set, the
        /// click is only recorded.
        /// </summary>
        public Action<MeetUsers> MemberItemClick {get; internal set;}

        private IContainer components;
        private Label lblTab1;
        private SkinLine line;
        private Label skinLine1;
        private Panel pl_line;
        private TestListView.SuperListView superListView1;
        private Panel pl_top;

        public LocateMemberListLayout()
        {
            InitializeComponent();
            LoadLanguageText();
            // Marks the single tab as selected during construction, so lblSelect is set before any
            // click arrives.
            SwitchTab(lblTab1);
            // The adapter is only created in Load, so the member methods below throw
            // NullReferenceException if they are called before the control has loaded.
            this.Load += MeetMemberListLayout_Load;
        }

        private void LoadLanguageText()
        {
            if (!Applicate.ENABLE_MULTI_LANGUAGE) return;
            lblTab1.Text = LanguageXmlUtils.GetValue("participants", lblTab1.Text);
        }

        private void MeetMemberListLayout_Load(object sender, EventArgs e)
        {
            mAdapter = new MeetMemberAdapter();
            // Each MeetingUserItem handed to this callback gets Item_MouseClick attached, which is
            // how row clicks reach this control.
            mAdapter.MemberContextMenu = new Action<MeetingUserItem>(MemberItemMenu);
            superListView1.SetAdapter(mAdapter);
        }

        private void MemberItemMenu(MeetingUserItem item)
        {
            item.MouseClick += Item_MouseClick;
        }

        private void Item_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The menu handlers below act on this field, so they target the row that was last
                // left-clicked.
                CurrentItem = sender as MeetingUserItem;
                MemberItemClick?.Invoke(CurrentItem.itemData);
            }
        }

        private void SelectTab(bool online)
        {
        }

        private void BtnTabClick(object sender, EventArgs e)
        {
            // Clicking the tab that is already selected does nothing.
            if (lblSelect != sender)
            {
                Label lbl = sender as Label;
                SwitchTab(lbl);
                SelectTab(lbl == lblTab1);
            }
        }

        private void SwitchTab(Label sender)
        {
            if (lblTab1 == sender)
            {
                ChangeTabChecked(lblTab1, skinLine1, true);
            }
            else
            {
                ChangeTabChecked(lblTab1, skinLine1, false);
            }
            lblSelect = sender;
        }

        void ChangeTabChecked(Label tab, Label line, bool enabel)
        {
            if (enabel)
            {
                tab.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel);
            }
            else
            {
                tab.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel);
            }
            // A selected tab gets blue text and a blue underline; an unselected tab gets gray text
            // and an underline in the background colour, which hides it.
            tab.ForeColor = enabel ? Color.FromArgb(51, 112, 255) : Color.DimGray;
            line.BackColor = enabel ? Color.FromArgb(51, 112, 255) : this.BackColor;
        }

        internal void AddMember(string userId, string nickName)
        {
            // A result of -1 means the user is not listed yet, so a duplicate join is ignored.
            // Only the append and insert are marshalled through Invoke, which waits until the UI
            // thread has run them.
            int idx = mAdapter.GetIndexByUserId(userId);
            if (idx == -1)
            {
                MeetUsers user = new MeetUsers();
                user.userId = userId;
                user.userName = nickName;
                user.joinTime = TimeUtils.CurrentTimeMillis();
                this.Invoke(new Action(
                    () =>
                    {
                        // AppendData returns the index of the new row, and InsertItem needs that
                        // index to draw it.
                        idx = mAdapter.AppendData(user);
                        superListView1.InsertItem(idx);
                    }
                ));
            }
        }

        internal void ExitMember(string userId)
        {
            int idx = mAdapter.GetIndexByUserId(userId);
            if (idx > -1)
            {
                this.superListView1.RemoveItem(idx);
                this.mAdapter.RemoveData(idx);
            }
        }

        internal void SetMemberAudio(string userId, bool state)
        {
            int idx = mAdapter.GetIndexByUserId(userId);
            if (idx > -1)
            {
                MeetUsers user = mAdapter.GetData(idx);
                // Audio and camera states are kept as 1/0 flags on the MeetUsers record.
                user.silence = state ? 1 : 0;
                mAdapter.ChangeDatas(idx, user);
                this.superListView1.RefreshItem(idx);
            }
        }

        internal void SetMemberCamera(string userId, bool state)
        {
            int idx = mAdapter.GetIndexByUserId(userId);
            if (idx > -1)
            {
                MeetUsers user = mAdapter.GetData(idx);
                user.camera = state ? 1 : 0;
                mAdapter.ChangeDatas(idx, user);
                this.superListView1.RefreshItem(idx);
            }
        }

        #region 成员设备操作（所有成员除了主持人）
        /// <summary>
        /// Sets the silence flag on every member whose id differs from the adapter's Manager. It
        /// then rebinds the whole adapter so all rows redraw, instead of refreshing them one by
        /// one.
        /// </summary>
        internal void SetMemberDevice(bool state)
        {
            for (int i = 0; i < mAdapter.GetItemCount(); i++)
            {
                var user = mAdapter.GetData(i);
                if (user.userId != mAdapter.Manager)
                {
                    user.silence = state? 1:0; ;
                    mAdapter.ChangeDatas(i, user);
                }
            }
            superListView1.SetAdapter(mAdapter);
        }
        #endregion

        #region 设置主席
        internal void SetMemberRole(string userId)
        {
            // Manager is set before rebinding so the redraw shows the new host. The row moves to
            // the top only when idx > 0; a row already at 0, or a missing row (-1), stays where it
            // is.
            mAdapter.Manager = userId;
            this.superListView1.SetAdapter(mAdapter);
            int idx = mAdapter.GetIndexByUserId(userId);
            if (idx > 0)
            {
                superListView1.MoveItem(idx, 0);
                mAdapter.MoveData(idx, 0);
            }
        }
        #endregion

        private void menu_item_exit_Click(object sender, EventArgs e)
        {
            // Sends a kick request for the last clicked member; the response is ignored.
            String url = Applicate.URLDATA.data.apiUrl + "conference/kick";
            HttpUtils.Instance.Get()
                 .Url(url)
                 .AddParams("conferenceID", MeetID)
                 .AddParams("kickUserId", CurrentItem.UserId)
                 .Build()
                 .Execute((sccess, result) => { });
        }

        private void menu_item_manager_Click(object sender, EventArgs e)
        {
            // Asks the server to make the last clicked member the host; the response is ignored.
            String url = Applicate.URLDATA.data.apiUrl + "conference/transfer/compere";
            HttpUtils.Instance.Get()
                 .Url(url)
                 .AddParams("conferenceID", MeetID)
                 .AddParams("newUserId", CurrentItem.UserId)
                 .Build()
                 .Execute((sccess, result) => { });
        }

        private void menu_item_look_Click(object sender, EventArgs e)
        {
            FrmMemberBasic ffrm = new FrmMemberBasic();
            ffrm.BandMemberData(CurrentItem.UserId);
        }

        /// <summary>
        /// Index of the row drawn with the red speaker border, or -1 if none has been set.
        /// </summary>
        int topSpeech = -1;

        internal void SetTopmost(string fromUserId)
        {
            // Example: a speaker at index 3 moves to 0, and the rows that were at 0 to 2 shift
            // down by one. The list and adapter are moved the same way so indexes still match, and
            // the red border then goes on row 0.
            int fromIndex = mAdapter.GetIndexByUserId(fromUserId);
            if (fromIndex != -1)
            {
                superListView1.MoveItem(fromIndex, 0);
                mAdapter.MoveData(fromIndex, 0);
                topSpeech = 0;
                Control c = superListView1.GetItemControl(topSpeech);
                if (c != null)
                {
                    if (c is MeetingUserItem)
                    {
                        (c as MeetingUserItem).SetRedBorder(true);
                    }
                }
            }
        }

        internal void CancelTopmost()
        {
            // The bounds check keeps a stale index from being used after the list has shrunk.
            // topSpeech itself is left unchanged here.
            if (topSpeech >= 0 && topSpeech < mAdapter.GetItemCount())
            {
                Control c = superListView1.GetItemControl(topSpeech);
                if (c != null)
                {
                    if (c is MeetingUserItem)
                    {
                        (c as MeetingUserItem).SetRedBorder(false);
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a header panel 48 px tall holding the tab label and a 3 px underline strip; the
        /// member list fills the rest of the control from y = 48.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTab1 = new Label();
            this.line = new SkinLine();
            this.skinLine1 = new Label();
            this.pl_line = new Panel();
            this.superListView1 = new TestListView.SuperListView();
            this.pl_top = new Panel();
            this.pl_line.SuspendLayout();
            this.pl_top.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTab1
            // 
            this.lblTab1.Font = new Font("微软雅黑", 15F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblTab1.Location = new Point(20, 14);
            this.lblTab1.Name = "lblTab1";
            this.lblTab1.Size = new Size(95, 21);
            this.lblTab1.TabIndex = 3;
            this.lblTab1.Text = "参与人";
            this.lblTab1.Click += new EventHandler(this.BtnTabClick);
            // 
            // line
            // 
            this.line.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.line.BackColor = Color.FromArgb(212, 212, 212);
            this.line.LineColor = Color.FromArgb(212, 212, 212);
            this.line.LineHeight = 1;
            this.line.Location = new Point(0, 2);
            this.line.Name = "line";
            this.line.Size = new Size(288, 1);
            this.line.TabIndex = 11;
            this.line.Text = "skinLine2";
            // 
            // skinLine1
            // 
            this.skinLine1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.skinLine1.BackColor = Color.FromArgb(212, 212, 212);
            this.skinLine1.Location = new Point(13, 0);
            this.skinLine1.Name = "skinLine1";
            this.skinLine1.Size = new Size(60, 3);
            this.skinLine1.TabIndex = 164;
            // 
            // pl_line
            // 
            this.pl_line.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pl_line.Controls.Add(this.line);
            this.pl_line.Controls.Add(this.skinLine1);
            this.pl_line.Location = new Point(0, 45);
            this.pl_line.Name = "pl_line";
            this.pl_line.Size = new Size(286, 3);
            this.pl_line.TabIndex = 165;
            // 
            // superListView1
            // 
            this.superListView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.superListView1.Location = new Point(0, 48);
            this.superListView1.Name = "superListView1";
            this.superListView1.NoMouseMove = false;
            this.superListView1.ScrollBarWidth = 10;
            this.superListView1.Size = new Size(286, 639);
            this.superListView1.TabIndex = 166;
            // 
            // pl_top
            // 
            this.pl_top.Controls.Add(this.lblTab1);
            this.pl_top.Controls.Add(this.pl_line);
            this.pl_top.Location = new Point(0, 0);
            this.pl_top.Name = "pl_top";
            this.pl_top.Size = new Size(286, 48);
            this.pl_top.TabIndex = 168;
            // 
            // LocateMemberListLayout
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.Controls.Add(this.pl_top);
            this.Controls.Add(this.superListView1);
            this.Margin = new Padding(0);
            this.Name = "LocateMemberListLayout";
            this.Size = new Size(286, 690);
            this.pl_line.ResumeLayout(false);
            this.pl_top.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
