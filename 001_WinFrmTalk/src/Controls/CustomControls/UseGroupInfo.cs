using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using TestListView;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.View;
using WinFrmTalk.View.list;

namespace WinFrmTalk.Controls.CustomControls
{
    /// <summary>
    /// A group's settings panel (FrmSMPGroupSet's content). Its page: the members' grid
    /// (USEGroupHead: "+" invites friends, "−" removes members, "查看更多群成员" lists them all with
    /// MembersLstAdapter), then the group's name, notices (FrmGrouptips), member count, and for the
    /// owner and managers the join verification, the members' management cards (GroupInfoAdapter:
    /// a card's avatar offers what the user's role allows: profile, manager or not, remove,
    /// blacklist) and the blacklist (FrmGroupBlacklist); an invitation card to a friend; and
    /// leaving (or, for the owner, dismissing) the group. Roles come from RoomMemberDao, which the
    /// server's list and the group signals keep ("group_members_changed"); the window closes
    /// when the user is no longer in the group ("group_removed").
    /// </summary>
    public class UseGroupInfo : UserControl
    {
        private readonly Panel pageMain = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = Color.White };
        private readonly FlowLayoutPanel mainRows = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoSize = true, Location = new Point(0, 8) };
        private readonly USEGroupHead groupHead = new USEGroupHead { Width = 330, Margin = Padding.Empty };
        private readonly Panel pageSub = new Panel { Dock = DockStyle.Fill, Visible = false, BackColor = Color.White };
        private readonly Label lblSubTitle = new Label { Dock = DockStyle.Top, Height = 36, TextAlign = ContentAlignment.MiddleLeft, Cursor = Cursors.Hand };
        private readonly Panel subContent = new Panel { Dock = DockStyle.Fill };
        private readonly ContextMenuStrip memberMenu = new ContextMenuStrip();
        private readonly USEToggle tglVerify = new USEToggle { Location = new Point(290, 14) };
        private readonly Button btnQuit = new Button { Size = new Size(300, 34), Margin = new Padding(20, 16, 0, 16), FlatStyle = FlatStyle.Flat, ForeColor = Color.FromArgb(232, 76, 61) };
        private Label lblName, lblCount;
        private Control rowVerify, rowManage, rowBlack;
        private Action subPage;
        private Friend room;
        private int role;
        private List<RoomMember> members = new List<RoomMember>();

        public UseGroupInfo()
        {
            BackColor = Color.White;
            Font = Applicate.myFont;
            lblName = AddRow(LanguageXmlUtils.GetValue("group_name", "群名称"), Rename);
            AddRow(LanguageXmlUtils.GetValue("group_notice", "群公告"), ShowNotices);
            lblCount = AddRow(LanguageXmlUtils.GetValue("group_member", "群成员"), () => ShowSubPage(LanguageXmlUtils.GetValue("group_member", "群成员"), ShowMemberList));
            rowVerify = AddRow(LanguageXmlUtils.GetValue("group_verify", "进群验证"), null).Parent;
            rowVerify.Controls.Add(tglVerify);
            tglVerify.BringToFront();
            tglVerify.MouseClick += (s, e) => UpdateRoom("isNeedVerify", tglVerify.Checked ? "1" : "0");
            rowManage = AddRow(LanguageXmlUtils.GetValue("group_management", "群管理"), () => ShowSubPage(LanguageXmlUtils.GetValue("group_management", "群管理"), ShowManageCards)).Parent;
            rowBlack = AddRow(LanguageXmlUtils.GetValue("group_blacklist", "群黑名单"), () =>
            {
                var black = new FrmGroupBlacklist();
                black.Show(FindForm());
                black.LoadData(room);
            }).Parent;
            AddRow(LanguageXmlUtils.GetValue("send_group_invitation", "发送群邀请"), SendInviteCards);
            btnQuit.FlatAppearance.BorderColor = Color.FromArgb(220, 220, 220);
            btnQuit.Click += (s, e) => Quit();
            mainRows.Controls.Add(btnQuit);
            pageMain.Controls.Add(mainRows);
            groupHead.MouseClick_MemberInviate += (s, e) => InviteFriends();
            groupHead.MouseClick_MemberRemove += (s, e) => ShowSubPage(LanguageXmlUtils.GetValue("remove_members", "移出成员"), ShowRemoveList);
            groupHead.MouseClick_MemberHead += (s, e) => ShowProfile(((Control)s).AccessibleName);
            groupHead.MouseClick_MemberMore += (s, e) => ShowSubPage(LanguageXmlUtils.GetValue("group_member", "群成员"), ShowMemberList);
            lblSubTitle.Click += (s, e) => ShowMain();
            pageSub.Controls.Add(subContent);
            pageSub.Controls.Add(lblSubTitle);
            Controls.Add(pageSub);
            Controls.Add(pageMain);
            Messenger.Default.Register<string>(this, "group_members_changed", jid => RunOnUi(() =>
            {
                if (jid == room?.UserId)
                {
                    Reload();
                }
            }));
            Messenger.Default.Register<string>(this, "group_removed", jid => RunOnUi(() =>
            {
                if (jid == room?.UserId)
                {
                    FindForm()?.Close();
                }
            }));
            Disposed += (s, e) => Messenger.Default.Unregister(this);
        }

        /// <summary>The group shown.</summary>
        public Friend Room => room;

        /// <summary>Shows the group: what is stored at once, then its members as the server has them.</summary>
        public void SetRoom(Friend group)
        {
            if (room?.UserId != group.UserId)
            {
                ShowMain();
            }
            room = group;
            Reload();
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "room/member/getMemberListByPage")
                .AddParams("roomId", group.RoomId)
                .AddParams("joinTime", "0")
                .AddParams("pageSize", "500")
                .NoErrorTip()
                .Build()
                .ExecuteJson<List<RoomMember>>((success, list) =>
                {
                    if (!success || list == null || IsDisposed)
                    {
                        return;
                    }
                    list.ForEach(m => m.roomId = group.RoomId);
                    var now = new HashSet<string>(list.Select(m => m.userId));
                    foreach (RoomMember gone in (RoomMemberDao.Instance.GetRommMemberListByHead(group.RoomId) ?? new List<RoomMember>()).Where(m => !now.Contains(m.userId)))
                    {
                        RoomMemberDao.Instance.DeleteMemberById(group.RoomId, gone.userId);
                    }
                    RoomMemberDao.Instance.InserOrUpdte_Range(list, group.RoomId);
                    Reload();
                });
        }

        /// <summary>A management card's avatar: the actions the user's role allows on that member.</summary>
        public void Pics_Click(object sender, EventArgs e)
        {
            if (!((sender as Control)?.Parent is RoominfoItem card))
            {
                return;
            }
            RoomMember member = members.FirstOrDefault(m => m.userId == card.Userid);
            if (member == null)
            {
                return;
            }
            memberMenu.Items.Clear();
            memberMenu.Items.Add(LanguageXmlUtils.GetValue("view_profile", "查看资料"), null, (s, a) => ShowProfile(member.userId));
            if (role == (int)MemberRole.Master && member.role != (int)MemberRole.Master)
            {
                bool manager = member.role == (int)MemberRole.Manager;
                memberMenu.Items.Add(manager ? LanguageXmlUtils.GetValue("cancel_manager", "取消管理员") : LanguageXmlUtils.GetValue("set_manager", "设为管理员"), null,
                    (s, a) => UpdateMembers(new Dictionary<string, string> { ["operationType"] = "4", ["userId"] = member.userId, ["role"] = manager ? "3" : "2" }));
            }
            if (CanRemove(member))
            {
                memberMenu.Items.Add(LanguageXmlUtils.GetValue("remove_from_group", "移出群聊"), null, (s, a) => RemoveMember(member));
                memberMenu.Items.Add(LanguageXmlUtils.GetValue("add_to_blacklist", "加入黑名单"), null, (s, a) =>
                {
                    if (HttpUtils.Instance.ShowPromptBox(string.Format(LanguageXmlUtils.GetValue("confirm_group_blacklist", "确定将{0}加入黑名单？"), member.GetRoomShowName())))
                    {
                        Request("room/blacklist/add", new Dictionary<string, string> { ["userId"] = member.userId }, null);
                    }
                });
            }
            memberMenu.Show(card, new Point(card.pic_head.Left, card.pic_head.Bottom));
        }

        /// <summary>The stored group and members, shown.</summary>
        private void Reload()
        {
            room = FriendDao.Instance.GetByUserId(room.UserId) ?? room;
            members = RoomMemberDao.Instance.GetRommMemberListByHead(room.RoomId) ?? new List<RoomMember>();
            string me = Applicate.MyAccount.userId;
            int stored = members.FirstOrDefault(m => m.userId == me)?.role ?? 0;
            role = stored > 0 ? stored : room.Role;
            bool manager = role == (int)MemberRole.Master || role == (int)MemberRole.Manager;
            SuspendLayout();
            lblName.Text = room.NickName;
            lblCount.Text = members.Count.ToString();
            tglVerify.Checked = room.IsNeedVerify == 1;
            rowVerify.Visible = rowManage.Visible = rowBlack.Visible = manager;
            btnQuit.Text = role == (int)MemberRole.Master ? LanguageXmlUtils.GetValue("dismiss_group", "解散群聊") : LanguageXmlUtils.GetValue("exit_group", "退出群聊");
            groupHead.SetGroupMembers(new List<RoomMember>(members), room.ShowMember, role, room.AllowInviteFriend);
            ResumeLayout();
            subPage?.Invoke();
        }

        private Label AddRow(string title, Action click)
        {
            var row = new Panel { Size = new Size(340, 44), Margin = Padding.Empty, Cursor = click == null ? Cursors.Default : Cursors.Hand };
            var lblTitle = new Label { Bounds = new Rectangle(20, 0, 120, 43), TextAlign = ContentAlignment.MiddleLeft, Text = title };
            var lblValue = new Label { Bounds = new Rectangle(140, 0, 180, 43), TextAlign = ContentAlignment.MiddleRight, ForeColor = Color.Gray, AutoEllipsis = true, UseMnemonic = false };
            row.Controls.AddRange(new Control[] { lblTitle, lblValue });
            row.Paint += (s, e) => e.Graphics.DrawLine(Pens.Gainsboro, 20, row.Height - 1, row.Width - 20, row.Height - 1);
            if (click != null)
            {
                foreach (Control c in new Control[] { row, lblTitle, lblValue })
                {
                    c.Click += (s, e) => click();
                }
            }
            if (mainRows.Controls.Count == 0)
            {
                mainRows.Controls.Add(groupHead);
            }
            mainRows.Controls.Add(row);
            return lblValue;
        }

        private void ShowMain()
        {
            subPage = null;
            pageSub.Visible = false;
            pageMain.Visible = true;
        }

        /// <summary>A page in place of the settings (its title goes back to them), filled by fill now and after each change.</summary>
        private void ShowSubPage(string title, Action fill)
        {
            lblSubTitle.Text = "  ‹  " + title;
            subPage = fill;
            pageMain.Visible = false;
            pageSub.Visible = true;
            fill();
        }

        private void SetSubContent(Control content)
        {
            var old = subContent.Controls.Cast<Control>().ToList();
            subContent.Controls.Clear();
            old.ForEach(c => c.Dispose());
            content.Dock = DockStyle.Fill;
            subContent.Controls.Add(content);
        }

        /// <summary>Every member, one row each (role badge and join date); an avatar opens the profile.</summary>
        private void ShowMemberList()
        {
            var adapter = new MembersLstAdapter { fullWidth = true };
            adapter.BindDatas(new List<RoomMember>(members));
            adapter.AvatorMouseClick += (s, e) => ShowProfile(((UserMembersinfo)s).UserId);
            var list = new SuperListView();
            SetSubContent(list);
            list.SetAdapter(adapter);
        }

        /// <summary>The members as cards (GroupInfoAdapter) for the owner and managers to act on.</summary>
        private void ShowManageCards()
        {
            var adapter = new GroupInfoAdapter();
            adapter.BindFriendData(members, role, this);
            var cards = new FlowLayoutPanel { AutoScroll = true, Padding = new Padding(4, 8, 0, 0) };
            for (int i = 0; i < adapter.GetItemCount(); i++)
            {
                cards.Controls.Add(adapter.OnCreateControl(i));
            }
            SetSubContent(cards);
        }

        /// <summary>The members the user may remove, each with its remove mark.</summary>
        private void ShowRemoveList()
        {
            var rows = new FlowLayoutPanel { AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            foreach (RoomMember member in members.Where(CanRemove))
            {
                var row = new UseRoleMember { Margin = Padding.Empty };
                row.BindItemData(member, true);
                row.Controls["picrole"].Paint += UserSelectItem.DrawRemoveMark;
                row.RoleClick += (s, e) => RemoveMember(member);
                row.HeadClick += (s, e) => ShowProfile(member.userId);
                rows.Controls.Add(row);
            }
            SetSubContent(rows);
        }

        /// <summary>The owner removes anyone else, a manager the ordinary members.</summary>
        private bool CanRemove(RoomMember member)
        {
            return member.userId != Applicate.MyAccount.userId && (role == (int)MemberRole.Master || role == (int)MemberRole.Manager) && member.role > role;
        }

        private void RemoveMember(RoomMember member)
        {
            if (HttpUtils.Instance.ShowPromptBox(string.Format(LanguageXmlUtils.GetValue("confirm_remove_member", "确定将{0}移出群聊？"), member.GetRoomShowName())))
            {
                UpdateMembers(new Dictionary<string, string> { ["operationType"] = "3", ["text"] = JsonConvert.SerializeObject(new[] { member.userId }) });
            }
        }

        private void ShowProfile(string userId)
        {
            if (UIUtils.IsNull(userId))
            {
                return;
            }
            var card = new FrmMemberBasic { frmSMP = FindForm() as FrmSMPGroupSet };
            card.ShowMemberData(userId, room.UserId, role);
        }

        /// <summary>"+": friends not in the group; an ordinary member of a group that verifies asks its managers.</summary>
        private void InviteFriends()
        {
            var select = new FrmFriendSelect();
            select.AddConfrmListener(chosen =>
            {
                if (chosen.Count == 0)
                {
                    return;
                }
                UpdateMembers(new Dictionary<string, string> { ["operationType"] = "2", ["text"] = JsonConvert.SerializeObject(chosen.Keys) }, data =>
                {
                    if (UIUtils.DecodeInt(data, "verify") == 1)
                    {
                        HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("wait_group_verify", "已发送入群申请，等待群主或管理员确认"), true);
                        return;
                    }
                    GroupUtils.InviateRoomTip(room.UserId, data);
                    HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("successfully_added", "添加成功"), true);
                });
            });
            select.LoadFriendsData(string.Join(" ", members.Select(m => m.userId)));
        }

        /// <summary>An invitation card (FrmJoinGroup joins through it) to each friend chosen.</summary>
        private void SendInviteCards()
        {
            Friend group = room;
            var select = new FrmFriendSelect();
            select.AddConfrmListener(chosen =>
            {
                foreach (Friend friend in chosen.Values)
                {
                    Messenger.Default.Send(ChatMessageManager.SendRoomInviteCard(friend, group), "update_normal_message");
                }
                if (chosen.Count > 0)
                {
                    HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("invitation_sent", "邀请已发送"), true);
                }
            });
            select.LoadFriendsData(string.Join(" ", members.Select(m => m.userId)));
        }

        private void ShowNotices()
        {
            var tips = Applicate.GetWindow<FrmGrouptips>() ?? new FrmGrouptips();
            tips.SetData(room);
            tips.CurrentRole = role;
            Applicate.FormShow(tips);
            tips.LoadData();
        }

        private void Rename()
        {
            if (role != (int)MemberRole.Master && role != (int)MemberRole.Manager)
            {
                return;
            }
            var input = new FrmInputText { Title = LanguageXmlUtils.GetValue("group_name", "群名称"), SubTitle = room.NickName, MaxNumLength = 40, MinNumLength = 1 };
            input.OnConfirm = name => UpdateRoom("roomName", name);
            input.Show(FindForm());
        }

        private void UpdateRoom(string key, string value)
        {
            Request("room/update", new Dictionary<string, string> { [key] = value }, null);
        }

        private void Quit()
        {
            bool owner = role == (int)MemberRole.Master;
            string ask = owner ? LanguageXmlUtils.GetValue("confirm_dismiss_group", "确定解散该群？") : LanguageXmlUtils.GetValue("confirm_exit_group", "确定退出该群？");
            if (HttpUtils.Instance.ShowPromptBox(ask))
            {
                Request("room/delete", new Dictionary<string, string>(), null);
            }
        }

        private void UpdateMembers(Dictionary<string, string> values, Action<Dictionary<string, object>> done = null)
        {
            Request("room/member/update", values, done);
        }

        /// <summary>A group path with the group's roomId; done gets the reply's data on success.</summary>
        private void Request(string path, Dictionary<string, string> values, Action<Dictionary<string, object>> done)
        {
            values["roomId"] = room.RoomId;
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + path)
                .AddParams(values)
                .Build()
                .Execute((success, data) =>
                {
                    if (success)
                    {
                        done?.Invoke(data);
                    }
                });
        }

        private void RunOnUi(Action action)
        {
            if (IsHandleCreated && !IsDisposed)
            {
                BeginInvoke(action);
            }
        }
    }
}
