using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk
{
    /// <summary>
    /// 最近消息列表: the chats with their last message, pinned first, then newest first
    /// (FriendDao.GetRecentFilterList), followed by the contacts and groups with no message yet.
    /// Reloaded when a message is stored ("update_normal_message") or a sent one is delivered or
    /// failed ("msg_receipt": a picture's or file's preview comes once it is uploaded). A click
    /// selects a chat: its row is marked, its unread count cleared, and ChatSelected opens it.
    /// </summary>
    public partial class RecentListLayout : UserControl
    {
        private readonly SuperListView listView = new SuperListView();
        private readonly RecentListAdapter adapter = new RecentListAdapter();

        /// <summary>The selected chat (a contact's UserId or a group's jid), or null.</summary>
        public string SelectedId { get; private set; }

        /// <summary>A chat was chosen (clicked, or opened with OpenChat).</summary>
        public event Action<Friend> ChatSelected;

        public RecentListLayout()
        {
            listView.Dock = DockStyle.Fill;
            Controls.Add(listView);
            adapter.OnSelected = SelectChat;
            Messenger.Default.Register<MessageObject>(this, "update_normal_message", msg => RunOnUi(() => OnNewMessage(msg)));
            Messenger.Default.Register<MessageObject>(this, "msg_receipt", msg => RunOnUi(LoadData));
            // a recalled message: its chat's preview is the tip now
            Messenger.Default.Register<MessageObject>(this, "msg_recall", msg => RunOnUi(LoadData));
            // the chats changed in bulk (a chat pinned or cleared, all chats cleared)
            Messenger.Default.Register<string>(this, "down_chats_compte", s => RunOnUi(LoadData));
            // a contact's new remark or nickname
            Messenger.Default.Register<Friend>(this, "update_friend_remarks", f => RunOnUi(LoadData));
            Disposed += (s, e) => Messenger.Default.Unregister(this);
        }

        public void LoadData()
        {
            // the filter's chats only, while it is on (RecentListLayout.Contacts.cs)
            List<Friend> chats = FilterChats();
            if (chats == null)
            {
                chats = new Friend().GetRecentList();
                var shown = new HashSet<string>(chats.Select(f => f.UserId));
                chats.AddRange(new Friend().GetAllList(0).Where(f => !shown.Contains(f.UserId))
                    .OrderBy(f => f.IsGroup).ThenBy(f => f.GetRemarkName()));
            }
            adapter.BindDatas(chats, SelectedId);
            listView.SetAdapter(adapter);
        }

        /// <summary>Selects the chat with friend, adding its row first when the list has none (a stranger, a new group).</summary>
        public void OpenChat(Friend friend)
        {
            int index = adapter.IndexOf(friend.UserId);
            if (index < 0)
            {
                adapter.Insert(friend);
                listView.SetAdapter(adapter);
                index = 0;
            }
            SelectChat(adapter.Get(index));
            listView.ShowRangeStart(index, 0, true);
        }

        private void OnNewMessage(MessageObject msg)
        {
            if (msg != null && msg.ChatJid == SelectedId)
            {
                ClearUnread(SelectedId);
            }
            LoadData();
        }

        private void SelectChat(Friend friend)
        {
            SelectedId = friend.UserId;
            if (friend.MsgNum > 0)
            {
                ClearUnread(friend.UserId);
                friend.MsgNum = 0;
            }
            adapter.SelectedId = SelectedId;
            for (int i = 0; i < adapter.GetItemCount(); i++)
            {
                if (listView.GetItemControl(i) is RecentChatItem item)
                {
                    item.Bind(item.Friend, item.Friend.UserId == SelectedId);
                }
            }
            ChatSelected?.Invoke(friend);
        }

        private static void ClearUnread(string userId)
        {
            try
            {
                DBSetting.SQLiteDBContext_Handle.Updateable<Friend>().UpdateColumns(f => new Friend { MsgNum = 0 })
                    .Where(f => f.UserId == userId).ExecuteCommand();
            }
            catch (Exception e)
            {
                LogUtils.Error("clear unread " + userId + ": " + e.Message);
            }
            finally
            {
                Monitor.Exit(DBSetting.handle_lock);
            }
        }

        private void RunOnUi(Action action)
        {
            if (IsHandleCreated && !IsDisposed)
            {
                BeginInvoke(action);
            }
        }
    }

    /// <summary>The rows of the recent list, 64 high, as wide as the list.</summary>
    internal class RecentListAdapter : IBaseAdapter
    {
        private List<Friend> mDatas = new List<Friend>();

        public Action<Friend> OnSelected { get; set; }

        public string SelectedId { get; set; }

        public RecentListAdapter()
        {
            fullWidth = true;
        }

        public void BindDatas(List<Friend> data, string selectedId)
        {
            mDatas = data;
            SelectedId = selectedId;
        }

        public override int GetItemCount()
        {
            return mDatas.Count;
        }

        public int IndexOf(string userId)
        {
            return mDatas.FindIndex(f => f.UserId == userId);
        }

        public Friend Get(int index)
        {
            return mDatas[index];
        }

        /// <summary>Puts a chat at the top of the list.</summary>
        public void Insert(Friend friend)
        {
            mDatas.Insert(0, friend);
        }

        public override Control OnCreateControl(int index)
        {
            var item = new RecentChatItem();
            item.Bind(mDatas[index], mDatas[index].UserId == SelectedId);
            item.ItemClick += (s, e) => OnSelected?.Invoke(item.Friend);
            return item;
        }

        public override int OnMeasureHeight(int index)
        {
            return 64;
        }

        public override void RemoveData(int index)
        {
            mDatas.RemoveAt(index);
        }
    }

    /// <summary>A recent chat: avatar, name, last message, its time and the unread count.</summary>
    internal class RecentChatItem : UserControl
    {
        private static readonly Color SelectedColor = Color.FromArgb(222, 222, 222);
        private readonly AvatarViewx picHead = new AvatarViewx();
        private readonly Label lblName = new Label();
        private readonly Label lblContent = new Label();
        private readonly Label lblTime = new Label();
        private readonly Label lblUnread = new Label();

        public event EventHandler ItemClick;

        public Friend Friend { get; private set; }

        public RecentChatItem()
        {
            Size = new Size(280, 64);
            picHead.SetBounds(12, 10, 44, 44);
            picHead.SizeMode = PictureBoxSizeMode.StretchImage;
            lblName.SetBounds(66, 8, 140, 26);
            lblName.Font = new Font(Applicate.myFont.FontFamily, 10.5f);
            lblName.AutoEllipsis = true;
            lblContent.SetBounds(66, 36, 170, 20);
            lblContent.ForeColor = Color.Gray;
            lblContent.AutoEllipsis = true;
            lblTime.SetBounds(206, 12, 66, 20);
            lblTime.ForeColor = Color.Gray;
            lblTime.TextAlign = ContentAlignment.MiddleRight;
            lblUnread.SetBounds(244, 36, 28, 20);
            lblUnread.BackColor = Color.FromArgb(240, 60, 60);
            lblUnread.ForeColor = Color.White;
            lblUnread.TextAlign = ContentAlignment.MiddleCenter;
            Controls.AddRange(new Control[] { picHead, lblName, lblContent, lblTime, lblUnread });
            foreach (Control crl in Controls)
            {
                crl.Click += (s, e) => ItemClick?.Invoke(this, e);
            }
            Click += (s, e) => ItemClick?.Invoke(this, e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // the list sets the row's width after making it: time and count keep to the right edge
            lblTime.Left = Width - 74;
            lblUnread.Left = Width - 36;
            lblName.Width = lblTime.Left - lblName.Left;
            lblContent.Width = lblUnread.Left - 4 - lblContent.Left;
        }

        public void Bind(Friend friend, bool selected)
        {
            Friend = friend;
            BackColor = selected ? SelectedColor : Color.White;
            lblName.Text = friend.GetRemarkName();
            lblContent.Text = friend.Content;
            long time = (long)friend.LastMsgTime;
            lblTime.Text = time <= 0 ? "" : TimeUtils.FromatTime(time, TimeUtils.TheSameDay(time, TimeUtils.CurrentTime()) ? "HH:mm" : "MM-dd");
            lblUnread.Text = friend.MsgNum > 99 ? "99+" : friend.MsgNum.ToString();
            lblUnread.Visible = friend.MsgNum > 0;
            if (picHead.Image == null)
            {
                AvatarLoader.Instance.DisplayAvatar(friend, picHead);
            }
        }
    }
}
