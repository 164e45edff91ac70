using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.View.list;

namespace WinFrmTalk.View
{
    /// <summary>
    /// The history of one chat (the toolbar's record button): its stored messages, newest first, as
    /// HistoryItem rows; the next older page comes when the list is scrolled to its end. Text typed
    /// in the search box lists the text messages that contain it, the words marked.
    /// </summary>
    public class FrmHistoryList : FrmBase
    {
        private readonly TextBox txtSearch = new TextBox();
        private readonly SuperListView listView = new SuperListView();
        private readonly HistotyChatAdapter adapter = new HistotyChatAdapter();
        private readonly Timer searchDelay = new Timer { Interval = 400 };
        private Friend friend;
        private string search = "";
        private int page;
        private bool ended;

        public FrmHistoryList()
        {
            FormBorderStyle = FormBorderStyle.Sizable;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            Font = Applicate.myFont;
            ClientSize = new Size(520, 600);
            MinimumSize = new Size(360, 300);
            var top = new Panel { Dock = DockStyle.Top, Height = 40, Padding = new Padding(10, 8, 10, 4) };
            txtSearch.Dock = DockStyle.Fill;
            top.Controls.Add(txtSearch);
            listView.Dock = DockStyle.Fill;
            listView.BackColor = Color.White;
            Controls.Add(listView);
            Controls.Add(top);
            adapter.BindListView(listView);
            listView.FooterRefresh += LoadPage;
            listView.SizeChanged += (s, e) => adapter.UpdateListWidth();
            txtSearch.TextChanged += (s, e) =>
            {
                searchDelay.Stop();
                searchDelay.Start();
            };
            searchDelay.Tick += (s, e) =>
            {
                searchDelay.Stop();
                Reload(txtSearch.Text.Trim());
            };
        }

        /// <summary>
        /// Shows the history of friend (a contact or a group), from its newest message; with text,
        /// the text messages that contain it (a text searched from a bubble's menu).
        /// </summary>
        public void ShowFriendMsg(Friend friend, string text = "")
        {
            this.friend = friend;
            Text = string.Format(LanguageXmlUtils.GetValue("chat_history_with", "与 {0} 的聊天记录"), friend.GetRemarkName());
            txtSearch.Text = text ?? "";
            searchDelay.Stop();
            Reload(txtSearch.Text.Trim());
        }

        private void Reload(string text)
        {
            search = text;
            page = 0;
            ended = false;
            adapter.RemoveAll();
            LoadPage();
        }

        private void LoadPage()
        {
            if (friend == null || ended)
            {
                return;
            }
            page++;
            List<MessageObject> messages = UIUtils.IsNull(search)
                ? MessageObjectDao.Instance.GetHistoryMessagesAll(friend.UserId, page)
                : MessageObjectDao.Instance.GetHistoryListByContent(friend.UserId, search, page);
            ended = messages == null || messages.Count == 0;
            if (!ended)
            {
                adapter.AppendMessages(messages, search);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                searchDelay.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
