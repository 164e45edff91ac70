using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.View.list;

namespace WinFrmTalk.View
{
    /// <summary>
    /// The records of one chat that contain a searched text (the global search's "n条相关的聊天记录"),
    /// newest first, as HistoryItem rows through RecentSearchAdapter with the text marked. A click
    /// on a row opens the chat at that message.
    /// </summary>
    public class UserRecentList : FrmBase
    {
        public readonly SuperListView xListView = new SuperListView { Dock = DockStyle.Fill, BackColor = Color.White };
        private readonly RecentSearchAdapter adapter = new RecentSearchAdapter();

        /// <summary>The text the records contain.</summary>
        public string SearchKey { get; private set; }

        public UserRecentList()
        {
            FormBorderStyle = FormBorderStyle.Sizable;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            Font = Applicate.myFont;
            ClientSize = new Size(520, 560);
            Controls.Add(xListView);
            adapter.Recentlisst = this;
        }

        public void ShowRecords(Friend friend, string searchKey)
        {
            SearchKey = searchKey;
            Text = string.Format(LanguageXmlUtils.GetValue("chat_history_with", "与 {0} 的聊天记录"), friend.GetRemarkName()) + ": " + searchKey;
            adapter.BindFriendData(MessageObjectDao.Instance.GetTextContentList(searchKey, friend.UserId) ?? new List<MessageObject>());
            xListView.SetAdapter(adapter);
        }
    }
}
