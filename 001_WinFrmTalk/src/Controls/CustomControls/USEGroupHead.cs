/*
 * Shows a group's members as avatar tiles in a flow panel, with a "see more" label under it.
 * SetGroupMembers stores the list, viewer role and showMember flag, which ResumeMemberList and
 * SearchLocateMembers reuse later. For admins (role 1 or 2), or when invites are shown, it inserts
 * "add" and "remove" pseudo-members at the front of that list. Each rebuild suspends layout,
 * clears and refills the panel, recomputes its height and returns the control's new height so the
 * host can size itself. Tile clicks are routed by each tile's AccessibleName to the invite, remove
 * or member-head events.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk.Controls.CustomControls
{
    /// <summary>
    /// 群成员界面
    /// </summary>
    public partial class USEGroupHead : UserControl
    {
        /// <summary>
        /// The same list object passed to SetGroupMembers, including any inserted pseudo-members;
        /// SearchLocateMembers iterates it, so SetGroupMembers must run first.
        /// </summary>
        private List<RoomMember> memberList;

        /// <summary>
        /// Viewer's role: 1 or 2 adds both pseudo tiles and shows every member, while only 1 lets
        /// SearchLocateMembers match other members.
        /// </summary>
        private int role;

        /// <summary>
        /// 0 limits tiles to members with role 1 or 2, unless the viewer's own role is 1 or 2.
        /// </summary>
        private int showMember;

        /// <summary>
        /// Last role-1 member reached by the SetGroupMembers loop before it stops at eight tiles;
        /// it is never cleared.
        /// </summary>
        private RoomMember owner;

        public USEGroupHead()
        {
            InitializeComponent();
            // Must follow InitializeComponent because it writes to btnMore.
            LoadLanguageText();
            Load += USEGroupHead_Load;
        }

        private void LoadLanguageText()
        {
            // When multi-language is off, the label keeps the designer's default text.
            if (!Applicate.ENABLE_MULTI_LANGUAGE)
            {
                return;
            }
            btnMore.Text = LanguageXmlUtils.GetValue("see_more_group_members", "查看更多群成员");
        }

        /// <summary>
        /// Raised with the clicked UserMembersinfo tile as sender.
        /// </summary>
        public event EventHandler MouseClick_MemberHead;
        public event EventHandler MouseClick_MemberInviate;

        public event EventHandler MouseClick_MemberRemove;

        public event EventHandler MouseClick_MemberMore;

        private void USEGroupHead_Load(object sender, EventArgs e)
        {
            Console.WriteLine("USEGroupHead_Load");
        }

        /// <summary>
        /// 根据用户数据设置群成员
        /// </summary>
        /// <param name="members"></param>
        /// <param name="showMember"></param>
        /// <returns></returns>
        public int SetGroupMembers(
            List<RoomMember> members,
            int showMember,
            int role,
            int showInviate = 1
        )
        {
            // Inserts below change this list and the caller's list, since both are one object.
            memberList = members;
            this.role = role;
            this.showMember = showMember;

            //优化释放控件
            this.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            flowLayoutPanel1.Controls.Clear();

            // Extra height for the "see more" label, 20 when it is shown.
            int addHeight = 0;
            // Admins get "add" at index 0 and "remove" at 1, and others get only "add" when
            // showInviate is 1; both carry role 2, so the showMember filter below always keeps
            // them.
            if (role == 1 || role == 2)
            {
                members.Insert(
                    0,
                    new RoomMember()
                    {
                        userId = "add",
                        nickName = LanguageXmlUtils.GetValue("btn_add", "添加"),
                        role = 2
                    }
                );
                members.Insert(
                    1,
                    new RoomMember()
                    {
                        userId = "remove",
                        nickName = LanguageXmlUtils.GetValue("delete","删除"),
                        role = 2
                    }
                );
            }
            else if (showInviate == 1)
            {
                members.Insert(
                    0,
                    new RoomMember()
                    {
                        userId = "add",
                        nickName = LanguageXmlUtils.GetValue("btn_add", "添加"),
                        role = 2
                    }
                );
            }

            bool isShowMorebutton = false;
            foreach (RoomMember member in members)
            {
                // Checked before adding, so the label appears only when an item is reached after
                // eight tiles exist. An admin with 7 real members has 9 items and shows it, but
                // with 6 real members it stays hidden.
                if (flowLayoutPanel1.Controls.Count >= 8)
                {
                    isShowMorebutton = true;
                    break;
                }
                // Filtered-out members add no tile, so they do not count toward the eight.
                if (showMember == 0)
                {
                    if (role == 1 || role == 2 || member.role == 1 || member.role == 2)
                    {
                        Control control = CreateMemberItem(member);
                        flowLayoutPanel1.Controls.Add(control);
                    }
                }
                else
                {
                    Control control = CreateMemberItem(member);
                    flowLayoutPanel1.Controls.Add(control);
                }
                if (member.role == 1)
                {
                    owner = member;
                }
            }
            if (isShowMorebutton)
            {
                addHeight += 20;
                btnMore.Visible = true;
            }
            else
            {
                btnMore.Visible = false;
            }

            // Integer division by 5 per row, 63 pixels each, plus padding: 8 tiles give 1*63+15+63
            // = 141, and 4 tiles give 78.
            flowLayoutPanel1.Height =
                flowLayoutPanel1.Controls.Count / 5 * 63 + 15 + 63;
            this.Height = flowLayoutPanel1.Height + addHeight;

            //优化释放控件 (必须在恢复绘制布局前调用)
            flowLayoutPanel1.ResumeLayout();
            this.ResumeLayout();

            // Returned so the caller can resize the container.
            return this.Height;
        }

        /// <summary>
        /// 根据搜索结果展示群成员
        /// </summary>
        /// <returns></returns>
        public int SetSearchMembers(List<RoomMember> searchList)
        {
            //优化释放控件
            this.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();

            // Search results are not capped at eight, so the label stays hidden.
            btnMore.Visible = false;
            flowLayoutPanel1.Controls.Clear();
            if (!UIUtils.IsNull(searchList))
            {
                foreach (RoomMember member in searchList)
                {
                    Control control = CreateMemberItem(member);
                    flowLayoutPanel1.Controls.Add(control);
                }
            }
            // No 15-pixel padding here; an empty result gives 63 and a control height of 68.
            flowLayoutPanel1.Height =
                flowLayoutPanel1.Controls.Count / 5 * 63 + 63;
            this.Height = flowLayoutPanel1.Height + 5;

            //优化释放控件 (必须在恢复绘制布局前调用)
            flowLayoutPanel1.ResumeLayout();
            this.ResumeLayout();

            return this.Height;
        }

        public int ResumeMemberList()
        {
            if (!UIUtils.IsNull(memberList))
            {
                // Pseudo-members are removed in the order they were inserted, "add" first and then
                // "remove", so the next call can insert them again.
                if (memberList[0].userId == "add")
                {
                    memberList.RemoveAt(0);
                }
                if (memberList.Count > 0 && memberList[0].userId == "remove")
                {
                    memberList.RemoveAt(0);
                }
            }
            // Always passes showInviate 1, whatever value the previous call used.
            return SetGroupMembers(memberList, showMember, role,1);
        }

        private Control CreateMemberItem(RoomMember member)
        {
            // The "item_" name lets RefreshMemberHead find the tile by key, and AccessibleName
            // holds the userId that click routing compares with "add" and "remove".
            UserMembersinfo control = new UserMembersinfo
            {
                BackColor = Color.White,
                Location = new Point(20, 21),
                Name = "item_" + member.userId,
                Size = new Size(50, 58),
                Margin = new Padding(5, 5, 0, 0),
                TabIndex = 16,
                AccessibleName = member.userId,
                NickName = WinFrmTalk.Dictionarys.NicknameDictionary.Instance.GetUserName(member.userId, member.roomId, member.GetRoomShowName()),
                ImageId = member.userId
            };
            // Every tile shares one handler, which tells tiles apart by sender.
            control.ImageMouseClick += Control_ImageMouseClick;
            return control;
        }

        private void Control_ImageMouseClick(object sender, EventArgs e)
        {
            UserMembersinfo control = sender as UserMembersinfo;
            if (control.AccessibleName == "add")
            {
                MouseClick_MemberInviate?.Invoke(control, e);
            }
            else if (control.AccessibleName == "remove")
            {
                MouseClick_MemberRemove?.Invoke(control, e);
            }
            else
            {
                MouseClick_MemberHead?.Invoke(control, e);
            }
        }

        private void btnMore_Click(object sender, EventArgs e)
        {
            // Sender is this whole control, not a tile.
            MouseClick_MemberMore?.Invoke(this, e);
        }

        /// <summary>
        /// Returns a new Friend holding only id and nickname, or null if no owner was recorded.
        /// </summary>
        public WinFrmTalk.Model.Friend GetOwner()
        {
            if (owner != null)
            {
                return new WinFrmTalk.Model.Friend()
                {
                    UserId = owner.userId,
                    NickName = owner.nickName,
                };
            }
            return null;
        }

        internal void RefreshMemberHead(string userid)
        {
            string key = "item_" + userid;
            // Only tiles currently in the panel are found, so members hidden by a search or the
            // eight-tile cap are skipped.
            if (flowLayoutPanel1.Controls.ContainsKey(key))
            {
                UserMembersinfo control = ((UserMembersinfo)flowLayoutPanel1.Controls[key]);
                control.ImageId = userid;
            }
        }

        internal int SearchLocateMembers(string keyword)
        {
            this.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();

            flowLayoutPanel1.Controls.Clear();
            foreach (RoomMember member in memberList)
            {
                // A role-1 viewer can match any member; everyone else can match only their own
                // entry.
                if (role == 1 || member.userId == Applicate.MyAccount.userId)
                {
                    // A member matches if the keyword is found in the nickname, remark name or
                    // card name.
                    if (
                        UIUtils.Contains(member.nickName, keyword)
                        || UIUtils.Contains(member.remarkName, keyword)
                        || UIUtils.Contains(member.cardName, keyword)
                    )
                    {
                        Control control = CreateMemberItem(member);
                        flowLayoutPanel1.Controls.Add(control);
                    }
                }
            }
            btnMore.Visible = false;
            // Uses the same +15 padding as SetGroupMembers but adds 5 instead of the label height,
            // since the label is hidden.
            flowLayoutPanel1.Height =
                flowLayoutPanel1.Controls.Count / 5 * 63 + 15 + 63;
            this.Height = flowLayoutPanel1.Height + 5;

            flowLayoutPanel1.ResumeLayout();
            this.ResumeLayout();

            return this.Height;
        }
    }
}
