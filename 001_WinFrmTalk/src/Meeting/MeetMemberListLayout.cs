/*
 * Shows the people in a meeting in a two-tab panel: a participant list drawn by a list view from a
 * member adapter, and an invite panel that sits under or over that list. The adapter is only
 * created in the Load handler, so SetDatas, AddMember and the other member methods must run after
 * the control has loaded. Outside events for joins, leaves, mute and camera changes arrive through
 * the internal methods, which update the adapter first and then refresh only the rows the list
 * view is showing. Host-only actions go through a right-click menu that sends conference requests
 * over HTTP.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.Meeting
{
    public partial class MeetMemberListLayout : UserControl
    {
        /// <summary>
        /// Tab label that is currently selected; AddMember, ExitMember and SetMemberDisaudio touch
        /// list view rows only while this is the participant tab.
        /// </summary>
        Label lblSelect;
        string MeetID;
        MeetMemberAdapter mAdapter;
        MeetingUserItem CurrentItem;
        /// <summary>
        /// Device flags for the current user, kept by SetDeviceDisabel so that AddMember can apply
        /// them if the user's own row is created later.
        /// </summary>
        bool disCamera = false;
        bool disAudio = false;

        /// <summary>
        /// 会议是否开启
        /// </summary>
        private bool OpenMeet { get; set; } = false;
        /// <summary>
        /// 是否显示禁音管理
        /// </summary>
        public bool ShowManager { get; set; } = false;

        /// <summary>
        /// 全员禁音事件
        /// </summary>
        public Action<bool> AllMute { get; internal set; }
        /// <summary>
        /// 指定成员禁音事件
        /// </summary>
        public Action<MeetUsers> MemberMute { get; internal set; }
        /// <summary>
        /// 指定成员禁止摄像头
        /// </summary>
        public Action<MeetUsers> MemberCamera { get; internal set; }
        /// <summary>
        /// 邀请成员
        /// </summary>
        public Action<Model.Friend> MemberInvate { get; internal set; }

        /// <summary>
        /// 初始化语言
        /// </summary>
        private void LoadLanguageText()
        {
            // When multi-language is off the designer text stays; otherwise the current text is
            // passed as the fallback for each key.
            if (!Applicate.ENABLE_MULTI_LANGUAGE) { return; }
            lblTab1.Text = LanguageXmlUtils.GetValue("participant", lblTab1.Text);
            lblTab2.Text = LanguageXmlUtils.GetValue("invite", lblTab2.Text);
            btn_all_mute.Text = LanguageXmlUtils.GetValue("all_mute", btn_all_mute.Text);
            btn_all_unmute.Text = LanguageXmlUtils.GetValue("cancel_all_mute", btn_all_unmute.Text);
        }

        public MeetMemberListLayout()
        {
            InitializeComponent();
            LoadLanguageText();

            // Styles the participant tab as selected and sets lblSelect before anything can read
            // it; no adapter exists yet at this point.
            SwitchTab(lblTab1);
            Load += MeetMemberListLayout_Load;
        }

        private void MeetMemberListLayout_Load(object sender, EventArgs e)
        {
            // The delegates are copied into the adapter here, so MemberMute, MemberCamera and
            // ShowManager must be assigned before Load; setting them later does not reach the
            // adapter.
            mAdapter = new MeetMemberAdapter();
            mAdapter.MemberContextMenu = MemberItemMenu;
            mAdapter.MemberMute = MemberMute;
            mAdapter.MemberCamera = MemberCamera;
            mAdapter.ShowManager = ShowManager;
            inviterLayout.MemberInvate = InviateMemberClick;
        }
        /// <summary>
        /// 菜单事件
        /// </summary>
        /// <param name="item"></param>
        private void MemberItemMenu(MeetingUserItem item)
        {
            item.MouseClick += Item_MouseClick;
        }
        /// <summary>
        /// 右击成员展示操作菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Item_MouseClick(object sender, MouseEventArgs e)
        {
            // Only the right button opens the menu; the clicked row is stored in CurrentItem for
            // the menu handlers.
            if (rightMenuStrip != null && e.Button == MouseButtons.Right)
            {
                MeetingUserItem item = sender as MeetingUserItem;
                CurrentItem = item;
                if (mAdapter.Manager == Applicate.MyAccount.userId)
                {
                    rightMenuStrip.Items[1].Enabled = mAdapter.Manager != item.UserId;
                    rightMenuStrip.Items[2].Enabled = mAdapter.Manager != item.UserId;
                }
                else
                {
                    rightMenuStrip.Items[1].Enabled = false;
                    rightMenuStrip.Items[2].Enabled = false;
                }
                rightMenuStrip.Show(Cursor.Position);
            }
        }
        /// <summary>
        /// 选择列表
        /// </summary>
        /// <param name="online">true=参会人员,false=邀请</param>
        private void SelectTab(bool online)
        {
            // The invite tab passes a null adapter to the list view and raises the invite panel
            // over it; the participant tab rebinds the member adapter and sends the invite panel
            // behind.
            IBaseAdapter tadapter = null;
            if (online)
            {
                tadapter = mAdapter;
                inviterLayout.SendToBack();
            }
            else
            {
                inviterLayout.BringToFront();
            }
            superListView1.SetAdapter(tadapter);
        }
        /// <summary>
        /// 设置列表
        /// </summary>
        /// <param name="manager">主持人ID</param>
        public void SetDatas(string meetId, string manager, string roomId = null, bool openMeet = false)
        {
            OpenMeet = openMeet;
            MeetID = meetId;
            // SetMemberRole runs before the member list is loaded, so it only sets the host and
            // the bottom panel here; the move of the host to the top finds nothing yet.
            mAdapter.Manager = manager;
            SetMemberRole(manager);
            // With no host the invite tab and its underline are hidden and only the current user
            // is listed, with no request sent.
            if (UIUtils.IsNull(manager))
            {
                lblTab2.Visible = false;
                skinLine2.Visible = false;
                superListView1.SetAdapter(mAdapter);
                AddMember(Applicate.MyAccount.userId, Applicate.MyAccount.nickname);
                return;
            }
            // Only the first page of 30 online members is requested; on failure the callback
            // returns and the list stays as it was.
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "conference/online/member")
                    .AddParams("conferenceID", meetId)
                    .AddParams("pageIndex", "0")
                    .AddParams("pageSize", "30")
                    .Build()
                    .ExecuteJson<List<MeetUsers>>((bool sccess, List<MeetUsers> result) =>
                    {
                        if (!sccess) { return; }
                        mAdapter.SetDatas(result);
                        superListView1.SetAdapter(mAdapter);
                        // The current user is added if the server result does not already contain
                        // them, since AddMember skips known ids.
                        AddMember(Applicate.MyAccount.userId, Applicate.MyAccount.nickname);
                        if(openMeet) { inviterLayout.SetInviterList(roomId, result); }
                    });
        }
        /// <summary>
        /// 全员禁音或取消全员禁音
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnMuteClick(object sender, EventArgs e)
        {
            // True for the mute-all button and false for the unmute-all button, which share this
            // handler.
            AllMute?.Invoke(sender == btn_all_mute);
        }

        internal void SetDeviceDisabel(string userId, bool disCamera, bool disAudio)
        {
            this.disCamera = disCamera;
            this.disAudio = disAudio;
            int index = mAdapter.GetIndexByUserId(userId);
            // The stored flags are kept even when the user is not in the list yet.
            if (index > -1)
            {
                MeetUsers user = mAdapter.GetData(index);
                user.disAudio = disAudio;
                user.disCamera = disCamera;
                mAdapter.ChangeDatas(index, user);
                superListView1.RefreshItem(index);
            }
        }

        private void BtnTabClick(object sender, EventArgs e)
        {
            // Clicking the tab already selected does nothing, so the list is not rebound
            // needlessly.
            if (lblSelect != sender)
            {
                Label tab = sender as Label;

                SwitchTab(tab);
                SelectTab(tab == lblTab1);
            }
        }
        private void SwitchTab(Label sender)
        {
            if (lblTab1 == sender)
            {
                ChangeTabChecked(lblTab1, skinLine1, true);
                ChangeTabChecked(lblTab2, skinLine2, false);
            }
            else
            {
                ChangeTabChecked(lblTab2, skinLine2, true);
                ChangeTabChecked(lblTab1, skinLine1, false);
            }

            lblSelect = sender;
        }
        private void ChangeTabChecked(Label tab, Label line, bool enabel)
        {
            if (enabel)
            {
                tab.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            }
            else
            {
                tab.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            }
            // The selected tab and its underline take the accent color; the unselected underline
            // takes the control's background so it disappears.
            tab.ForeColor = enabel ? Color.FromArgb(51, 112, 255) : Color.DimGray;
            line.BackColor = enabel ? Color.FromArgb(51, 112, 255) : this.BackColor;
        }

        /// <summary>
        /// 增加会议成员
        /// </summary>
        /// <param name="userId"></param>
        internal void AddMember(string userId, string nickName, bool camera = false, bool audio = false)
        {
            int index = mAdapter.GetIndexByUserId(userId);
            // A user id already in the adapter is ignored, so repeated join events do not add
            // duplicate rows.
            if (index == -1)
            {
                MeetUsers user = new MeetUsers();
                user.userId = userId;
                user.userName = nickName;
                user.joinTime = TimeUtils.CurrentTimeMillis();
                // The current user's row takes the device flags stored by SetDeviceDisabel; other
                // users get camera and silence as 1 or 0 from the arguments.
                if (userId == Applicate.MyAccount.userId)
                {
                    user.disCamera = disCamera;
                    user.disAudio = disAudio;
                }
                else
                {
                    user.camera = camera ? 1 : 0;
                    user.silence = audio ? 1 : 0;
                }
                index = mAdapter.AppendData(user);
                // The list view row is inserted only when the participant tab is showing; on the
                // invite tab the list view has no adapter, and switching back rebinds the adapter.
                if (lblTab1 == lblSelect)
                {
                    superListView1.InsertItem(index);
                }
                // Someone who joined is dropped from the invite list.
                inviterLayout.RemoveData(userId);
            }
        }
        /// <summary>
        /// 删除会议成员
        /// </summary>
        /// <param name="userId"></param>
        internal void ExitMember(string userId)
        {
            int index = mAdapter.GetIndexByUserId(userId);
            if (index > -1)
            {
                MeetUsers user = mAdapter.GetData(index);
                // The row is removed from the list view while the adapter still holds the entry at
                // this index, and then the adapter data is removed.
                if (lblTab1 == lblSelect)
                {
                    superListView1.RemoveItem(index);
                }
                mAdapter.RemoveData(index);
                // When the meeting is open the member who left goes back to the invite list.
                if (OpenMeet){
                    inviterLayout.AppendData(user);
                }
            }
        }
        /// <summary>
        /// 设置成员禁言状态
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="state"></param>
        internal void SetMemberAudio(string userId, bool state)
        {
            int index = mAdapter.GetIndexByUserId(userId);
            if (index > -1)
            {
                MeetUsers user = mAdapter.GetData(index);
                // A true state is stored as silence 1 and false as 0; SetMemberCamera below uses
                // the same mapping for camera.
                user.silence = state ? 1 : 0;
                mAdapter.ChangeDatas(index, user);
                superListView1.RefreshItem(index);
            }
        }
        /// <summary>
        /// 设置成员摄像头控制状态
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="state"></param>
        internal void SetMemberCamera(string userId, bool state)
        {
            int index = mAdapter.GetIndexByUserId(userId);
            if (index > -1)
            {
                MeetUsers user = mAdapter.GetData(index);
                user.camera = state ? 1 : 0;
                mAdapter.ChangeDatas(index, user);
                superListView1.RefreshItem(index);
            }
        }
        /// <summary>
        /// 设置用户禁音状态
        /// </summary>
        internal void SetMemberDisaudio()
        {
            // Clears silence for every member except the host, changing the adapter data in each
            // case.
            for (int i = 0; i < mAdapter.GetItemCount(); i++)
            {
                MeetUsers user = mAdapter.GetData(i);
                if (user.userId != mAdapter.Manager)
                {
                    user.silence = 0;
                    mAdapter.ChangeDatas(i, user);
                    // Only rows the list view has already created are updated directly; rows not
                    // yet created are left to the adapter data.
                    if (lblTab1 == lblSelect && superListView1.GetItemCreated(i))
                    {
                        MeetingUserItem userItem = superListView1.GetItemControl(i) as MeetingUserItem;
                        userItem.itemData.silence = 0;
                        userItem.RefreshMemberMute();
                    }
                }
            }
        }
        /// <summary>
        /// 设置会议主持人
        /// </summary>
        /// <param name="userId"></param>
        internal void SetMemberRole(string userId)
        {
            mAdapter.Manager = userId;
            // Rebinding the adapter redraws the list with the new host before the host row is
            // moved.
            superListView1.SetAdapter(mAdapter);
            int idx = mAdapter.GetIndexByUserId(userId);
            // An index of 0 means the host is already first and -1 means they are not listed, so
            // the move happens only for 1 and above; a host at index 3 is moved to 0 in both the
            // view and the adapter.
            if (idx > 0)
            {
                superListView1.MoveItem(idx, 0);
                mAdapter.MoveData(idx, 0);
            }
            // 48 is the height of the top tab panel. Only the host sees the bottom mute buttons;
            // at the designed height of 690 the list is 642 high for others and 690 - 60 - 48 =
            // 582 for the host.
            if (Applicate.MyAccount.userId != userId)
            {
                pl_bottom.Visible = false;
                superListView1.Height = this.Height - 48;
            }
            else
            {
                pl_bottom.Visible = true;
                superListView1.Height = this.Height - pl_bottom.Height - 48;
            }
        }
        /// <summary>
        /// 删除成员
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_item_exit_Click(object sender, EventArgs e)
        {
            FrmBase frm = CurrentItem.FindForm() as FrmBase;
            string message = string.Format("确定将{0}移出此会议?", CurrentItem.itemData.userName);
            // The kick request is sent only after the user confirms; its callback does nothing, so
            // this handler does not change the local list.
            if (frm.ShowPromptBox(message, 12))
            {
                HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "conference/kick")
                .AddParams("conferenceID", MeetID)
                .AddParams("kickUserId", CurrentItem.UserId)
                .Build()
                .Execute((sccess, result) => { });
            }
        }
        /// <summary>
        /// 设为主持人
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_item_manager_Click(object sender, EventArgs e)
        {
            FrmBase frm = CurrentItem.FindForm() as FrmBase;
            string message = string.Format("确定设置{0}为主持人?\n主持人权限将不可收回", CurrentItem.itemData.userName);
            // After confirmation the host transfer request is sent with the same empty callback,
            // leaving the local list unchanged here.
            if (frm.ShowPromptBox(message, 12))
            {
                HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "conference/transfer/compere")
                .AddParams("conferenceID", MeetID)
                .AddParams("newUserId", CurrentItem.UserId)
                .Build()
                .Execute((sccess, result) => { });
            }
        }
        /// <summary>
        /// 查看成员详情
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_item_look_Click(object sender, EventArgs e)
        {
            FrmMemberBasic frmMember = new FrmMemberBasic();
            frmMember.BandMemberData(CurrentItem.UserId);
        }

        /// <summary>
        /// 邀请成员
        /// </summary>
        /// <param name="friend"></param>
        internal void InviateMemberClick(Model.Friend friend)
        {
            // The friend's id and nickname are each checked against the adapter; the invite event
            // is raised only when neither matches, and otherwise the form shows a tip that the
            // member is already in the meeting.
            int userIndex = mAdapter.GetIndexByUserIdOrName(friend.UserId);
            int nameIndex = mAdapter.GetIndexByUserIdOrName(friend.NickName);
            if (userIndex == -1 && nameIndex == -1)
            {
                MemberInvate?.Invoke(friend);
            }
            else
            {
                (this.FindForm() as FrmBase).ShowTip(LanguageXmlUtils.GetValue("the_member_is_already_in_the_meeting", "该成员已在会议中"), true);
            }
        }
    }
}
