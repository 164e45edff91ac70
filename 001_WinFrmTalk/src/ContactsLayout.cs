using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.View;
using WinFrmTalk.View.list;

namespace WinFrmTalk
{
    /// <summary>
    /// 通讯录 (the main window's contacts entry): a tree of FriendTypeAdapter rows: 新的朋友 (the
    /// requests waiting for the user, friends/requests), 标签 (each label with its members), 群组 and
    /// 好友; the box above keeps the names that contain its text. A click on a request, a contact or a
    /// member opens the profile card, on a group its chat, on a title opens or shuts it; the tick at
    /// a contact's right puts it on the batch bar (MultiListPrompt) below. Right-click: a contact's
    /// menu (message, card, labels, report), a label's (edit).
    /// Friends that come or go ("ADD_EXISTS_FRIEND", "friend_request", "add_blacklist",
    /// "delete_friend"), label changes ("update_lable_list") and a group created or joined
    /// ("group_members_changed", after the group's contact is kept) reload it; a remark
    /// ("update_friend_remarks") renames the contact's row.
    /// </summary>
    public class ContactsLayout : UserControl
    {
        /// <summary>A row and the section it belongs to ("request", "label:&lt;id&gt;", "group", "friend").</summary>
        private class ContactNode : Friendinfo
        {
            public string Section;
            public FriendLabel Label;
        }

        private const int TickLeft = 244;

        private readonly UserSearch search = new UserSearch { Dock = DockStyle.Fill, AutoSearch = true };
        private readonly SuperListView listView = new SuperListView { Dock = DockStyle.Fill };
        private readonly FriendTypeAdapter adapter = new FriendTypeAdapter();
        private readonly MultiListPrompt prompt = new MultiListPrompt { Dock = DockStyle.Bottom, Visible = false };
        private readonly ContextMenuStrip friendMenu = new ContextMenuStrip();
        private readonly ContextMenuStrip labelMenu = new ContextMenuStrip();
        private readonly HashSet<string> expanded = new HashSet<string> { "friend" };
        private List<Friend> requests = new List<Friend>();
        private string filter = "";

        public ContactsLayout()
        {
            BackColor = Color.White;
            search.tips = LanguageXmlUtils.GetValue("search", "搜索");
            search.SearchEvent += text =>
            {
                filter = text.Trim();
                LoadData();
            };
            var top = new Panel { Dock = DockStyle.Top, Height = 40, Padding = new Padding(10, 7, 10, 7) };
            top.Controls.Add(search);
            Controls.Add(listView);
            Controls.Add(prompt);
            Controls.Add(top);
            adapter.Item_MouseClick = Item_MouseClick;
            // the batch bar's title clears the ticks
            prompt.MouseClick += (s, e) =>
            {
                prompt.ClearFriend();
                LoadData();
            };
            AddMenu(friendMenu, LanguageXmlUtils.GetValue("send_msg", "发消息"), f => Messenger.Default.Send((Friend)f, "START_NEW_CHAT"));
            AddMenu(friendMenu, LanguageXmlUtils.GetValue("user_info", "查看资料"), f => ShowCard(((Friend)f).UserId));
            AddMenu(friendMenu, LanguageXmlUtils.GetValue("set_label", "设置标签"), f =>
            {
                var form = Applicate.GetWindow<FrmLabelSelection>() ?? new FrmLabelSelection { StartPosition = FormStartPosition.CenterScreen };
                form.ShowFriend((Friend)f);
                Applicate.FormShow(form);
            });
            AddMenu(friendMenu, LanguageXmlUtils.GetValue("complaint", "投诉"), f => new FrmRequestInfo { Mfriend = (Friend)f }.Show());
            AddMenu(labelMenu, LanguageXmlUtils.GetValue("edit_label", "编辑标签"), l =>
            {
                var form = new FrmLabelsSet { Location = MousePosition };
                form.SetLabelDetails((FriendLabel)l);
                form.Show();
            });
            Messenger.Default.Register<string>(this, "ADD_EXISTS_FRIEND", id => RunOnUi(LoadRequests));
            Messenger.Default.Register<string>(this, "friend_request", id => RunOnUi(LoadRequests));
            Messenger.Default.Register<Friend>(this, "add_blacklist", f => RunOnUi(LoadData));
            Messenger.Default.Register<Friend>(this, "delete_friend", f => RunOnUi(LoadData));
            Messenger.Default.Register<string>(this, "update_lable_list", s => RunOnUi(LoadData));
            Messenger.Default.Register<Friend>(this, "update_friend_remarks", f => RunOnUi(() => Rename(f)));
            Messenger.Default.Register<string>(this, "group_members_changed", jid => RunOnUi(LoadData));
            Disposed += (s, e) => Messenger.Default.Unregister(this);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            LoadData();
            LoadRequests();
            FriendLabelDao.Instance.UpdateLableByHttp(() => RunOnUi(LoadData));
        }

        /// <summary>Asks the server for the requests waiting for the user, then shows the tree.</summary>
        public void LoadRequests()
        {
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "friends/requests")
                .AddParams("access_token", Applicate.Access_Token)
                .NoErrorTip()
                .Build()
                .ExecuteJson<List<Friend>>((success, list) =>
                {
                    if (success)
                    {
                        requests = list ?? new List<Friend>();
                    }
                    LoadData();
                });
        }

        public void LoadData()
        {
            var root = new ContactNode { IsRoot = true, IsExpand = true };
            Add(root, "request", LanguageXmlUtils.GetValue("new_friend", "新的朋友"), requests);
            List<FriendLabel> labels = FriendLabelDao.Instance.GetAllFriendLabel();
            ContactNode labelRoot = Add(root, "label", LanguageXmlUtils.GetValue("label", "标签"), new List<Friend>());
            labelRoot.title = LanguageXmlUtils.GetValue("label", "标签") + " (" + labels.Count + ")";
            foreach (FriendLabel label in labels)
            {
                Add(labelRoot, "label:" + label.groupId, label.groupName, label.GetFriendList()).Label = label;
            }
            Add(root, "group", LanguageXmlUtils.GetValue("group", "群组"), new Friend().GetGroupsList(0));
            Add(root, "friend", LanguageXmlUtils.GetValue("friend", "好友"), FriendDao.Instance.GetFriends().OrderBy(f => f.GetRemarkName()).ToList());
            adapter.BindFriendData(root);
            listView.SetAdapter(adapter);
        }

        // A title row (its rows' count after the name) and, under it, the friends the filter keeps.
        private ContactNode Add(ContactNode parent, string section, string title, List<Friend> friends)
        {
            var shown = friends.Where(f => filter.Length == 0 || f.GetRemarkName().IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            var node = new ContactNode { Section = section, title = title + " (" + shown.Count + ")", NodeLevel = parent.NodeLevel + 1 };
            node.IsExpand = filter.Length > 0 || expanded.Contains(section);
            foreach (Friend friend in shown)
            {
                bool ticked = prompt.ListData?.Any(f => f.UserId == friend.UserId) == true;
                node.childNode.Add(new ContactNode { Section = section, Friends = friend, title = friend.GetRemarkName(), NodeLevel = node.NodeLevel + 1, Selected = ticked });
            }
            parent.childNode.Add(node);
            return node;
        }

        private void Item_MouseClick(object sender, MouseEventArgs e)
        {
            var item = (NodeFriend)sender;
            var node = (ContactNode)item.itemData;
            Friend friend = node.Friends;
            if (friend == null)
            {
                if (e.Button == MouseButtons.Right && node.Label != null)
                {
                    labelMenu.Tag = node.Label;
                    labelMenu.Show(MousePosition);
                }
                else if (e.Button == MouseButtons.Left)
                {
                    node.IsExpand = !node.IsExpand;
                    if (!expanded.Remove(node.Section))
                    {
                        expanded.Add(node.Section);
                    }
                    listView.SetAdapter(adapter);
                }
                return;
            }
            bool contact = friend.IsGroup == 0 && node.Section != "request";
            if (e.Button == MouseButtons.Right && contact)
            {
                friendMenu.Tag = friend;
                friendMenu.Show(MousePosition);
            }
            else if (e.Button != MouseButtons.Left)
            {
                return;
            }
            else if (friend.IsGroup == 1)
            {
                Messenger.Default.Send(friend, "START_NEW_CHAT");
            }
            else if (contact && item.PointToClient(MousePosition).X >= TickLeft)
            {
                Tick(item, friend);
            }
            else
            {
                ShowCard(friend.UserId);
            }
        }

        // Puts the contact on the batch bar, or takes it off.
        private void Tick(NodeFriend item, Friend friend)
        {
            bool ticked = prompt.ListData?.Any(f => f.UserId == friend.UserId) != true;
            prompt.UpdateData(friend, ticked);
            item.itemData.Selected = ticked;
            item.IsSelected = ticked;
            prompt.Visible = !UIUtils.IsNull(prompt.ListData);
        }

        private void Rename(Friend friend)
        {
            int index = adapter.GetIndexById(friend.UserId);
            if (index > -1 && listView.GetItemControl(index) is NodeFriend item)
            {
                item.itemData.title = friend.GetRemarkName();
                listView.RefreshItem(index);
            }
        }

        private static void ShowCard(string userId)
        {
            new FrmMemberBasic().BandMemberData(userId);
        }

        private static void AddMenu(ContextMenuStrip menu, string text, Action<object> action)
        {
            menu.Items.Add(text, null, (s, e) => action(menu.Tag));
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
