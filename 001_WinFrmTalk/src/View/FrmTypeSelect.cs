using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;

namespace WinFrmTalk.View
{
    /// <summary>
    /// Picks chats by type: a tab for each type that LoadFriendsData turns on (recent chats,
    /// friends, groups, labels, public accounts), one list per tab, ticks kept across tabs (see
    /// FriendPickerBase). A ticked label stands for its members, who are what Confirm hands on.
    /// With FilterTalk, chats the user cannot send to are left out: public and service accounts,
    /// the user's devices and groups where only managers may talk. The caller calls Show.
    /// </summary>
    public class FrmTypeSelect : FriendPickerBase
    {
        private const string LabelPrefix = "label_";
        private static readonly string[] TypeKeys = { "recent_chats", "friend", "group", "label", "public_number" };
        private static readonly string[] TypeNames = { "最近聊天", "好友", "群组", "标签", "公众号" };

        private readonly FlowLayoutPanel typeBar;
        private readonly Dictionary<string, List<Friend>> labelMembers = new Dictionary<string, List<Friend>>();
        private readonly List<int> types = new List<int>();
        private int currentType = -1;

        /// <summary>
        /// Leaves out the chats the user cannot send a message to.
        /// </summary>
        public bool FilterTalk { get; set; }

        public FrmTypeSelect()
        {
            typeBar = new FlowLayoutPanel { Bounds = new Rectangle(16, 84, 348, 30), WrapContents = false, BackColor = Color.White };
            Controls.Add(typeBar);
            SetListTop(120);
        }

        /// <summary>
        /// Chooses the tabs: recent chats, friends, groups, labels, public accounts.
        /// </summary>
        public void LoadFriendsData(bool recent, bool friends, bool groups, bool labels, bool publics)
        {
            types.Clear();
            bool[] on = { recent, friends, groups, labels, publics };
            for (int i = 0; i < on.Length; i++)
            {
                if (on[i])
                {
                    types.Add(i);
                }
            }
            currentType = -1;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // Built on opening, so that FilterTalk set after LoadFriendsData counts.
            typeBar.Controls.Clear();
            foreach (int type in types.Where(t => !(FilterTalk && t == 4)))
            {
                var tab = new Label
                {
                    AutoSize = true,
                    Text = LanguageXmlUtils.GetValue(TypeKeys[type], TypeNames[type]),
                    Padding = new Padding(6, 6, 6, 6),
                    Cursor = Cursors.Hand,
                    Tag = type
                };
                tab.Click += (s, ev) => SelectType((int)((Label)s).Tag);
                typeBar.Controls.Add(tab);
            }
            if (typeBar.Controls.Count > 0)
            {
                SelectType((int)typeBar.Controls[0].Tag);
            }
        }

        private void SelectType(int type)
        {
            if (type == currentType)
            {
                return;
            }
            currentType = type;
            foreach (Label tab in typeBar.Controls)
            {
                tab.ForeColor = (int)tab.Tag == type ? Applicate.BackColor : Color.FromArgb(102, 102, 102);
            }
            IEnumerable<Friend> list;
            switch (type)
            {
                case 0:
                    list = new Friend().GetRecentList();
                    break;
                case 1:
                    list = new Friend().GetFriendsList().OrderBy(f => f.GetFristASCIICode()).ThenBy(f => f.GetRemarkName());
                    break;
                case 2:
                    list = new Friend().GetGroupsList(Applicate.IsopenPrive ? 1 : 0);
                    break;
                case 3:
                    list = LoadLabels();
                    break;
                default:
                    list = new Friend().GetFriendsByIsGroup(0).Where(f => f.UserType == 2);
                    break;
            }
            SetItems(list.Where(f => !FilterTalk || CanTalk(f)));
        }

        /// <summary>
        /// Each label as one entry (its members kept aside), named with the member count.
        /// </summary>
        private List<Friend> LoadLabels()
        {
            var result = new List<Friend>();
            foreach (FriendLabel label in FriendLabelDao.Instance.GetAllFriendLabel() ?? new List<FriendLabel>())
            {
                string key = LabelPrefix + label.groupId;
                labelMembers[key] = label.GetFriendList();
                result.Add(new Friend { UserId = key, NickName = label.groupName + " (" + labelMembers[key].Count + ")" });
            }
            return result;
        }

        private static bool CanTalk(Friend f)
        {
            if (f.UserType >= 2 || f.IsDevice())
            {
                return false;
            }
            bool manager = f.Role == (int)GroupUserRole.Creator || f.Role == (int)GroupUserRole.Manager;
            return f.IsGroup != 1 || f.AllBannedTalk <= 0 || manager;
        }

        protected override void ShowAvatar(Friend friend, AvatarViewx view)
        {
            if (labelMembers.ContainsKey(friend.UserId))
            {
                view.Image = Properties.Resources.ic_head_label;
                return;
            }
            base.ShowAvatar(friend, view);
        }

        protected override Dictionary<string, Friend> GetSelection()
        {
            var result = new Dictionary<string, Friend>();
            foreach (var item in selected)
            {
                List<Friend> members;
                if (labelMembers.TryGetValue(item.Key, out members))
                {
                    foreach (Friend member in members.Where(m => m.UserId != Applicate.MyAccount?.userId && (!FilterTalk || CanTalk(m))))
                    {
                        result[member.UserId] = member;
                    }
                }
                else
                {
                    result[item.Key] = item.Value;
                }
            }
            return result;
        }
    }
}
