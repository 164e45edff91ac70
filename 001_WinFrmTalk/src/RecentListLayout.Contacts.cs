using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.View;
using WinFrmTalk.View.Common;

namespace WinFrmTalk
{
    /// <summary>
    /// The recent list's top bar: the global search box and the "+" menu (FrmRecentMenu).
    /// Typing searches friends, groups, chat records and group members (RecentListSearch, shown in
    /// place of the chats); an empty box shows the search history (SearchHistoryList) and typed text
    /// the earlier searches that contain it (UserInputPrompt). A hit opens its chat (OnSearchFriend)
    /// or the records found in it (OnSearchRecord). The list also answers the menu's filter
    /// (ILabelFilter): with it on, only the chats of the chosen labels and time range show.
    /// </summary>
    public partial class RecentListLayout : ILabelFilter
    {
        private const string HistoryTag = "recent";

        private UserSearch searchBox;
        private RecentListSearch searchResult;
        private SearchHistoryList history;
        private UserInputPrompt inputPrompt;
        private FrmRecentMenu menu;
        private bool filterTime, filterLabel;
        private long filterStart = TimeUtils.CurrentTime() - 30 * 86400, filterEnd;
        // the end chosen, or (0) today's end, taken when the filter is used
        private long FilterEnd => filterEnd > 0 ? filterEnd : TodayEnd;
        private static long TodayEnd => (long)(DateTime.Today.AddDays(1).ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds - 1;
        private readonly List<string> filterLabelIds = new List<string>();

        public FrmMain MainForm { get; set; }

        /// <summary>The text searched now ("" when the chats show).</summary>
        public string SearchKey => searchBox?.Content.Trim() ?? "";

        /// <summary>Adds the search box and the "+" button above the chats.</summary>
        internal void InitSearch()
        {
            var top = new Panel { Dock = DockStyle.Top, Height = 40, Width = 280 };
            searchBox = new UserSearch { Bounds = new Rectangle(10, 7, 226, 26), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, AutoSearch = true };
            searchBox.tips = LanguageXmlUtils.GetValue("search", "搜索");
            var btnAdd = new Label
            {
                Bounds = new Rectangle(242, 5, 30, 30), Anchor = AnchorStyles.Top | AnchorStyles.Right, Text = "+", Cursor = Cursors.Hand,
                TextAlign = ContentAlignment.MiddleCenter, Font = new Font(Applicate.myFont.FontFamily, 16f), ForeColor = Color.Gray
            };
            top.Controls.Add(searchBox);
            top.Controls.Add(btnAdd);
            searchResult = new RecentListSearch { Dock = DockStyle.Fill, Visible = false, RecentList = this };
            history = new SearchHistoryList();
            inputPrompt = new UserInputPrompt { Visible = false, Bounds = new Rectangle(10, 39, 226, 0), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            Controls.Add(searchResult);
            Controls.Add(top);
            Controls.Add(history);
            Controls.Add(inputPrompt);
            history.TargetControl = searchBox;
            history.SetData(SearchRecentDao.Instance.GetSearchRecent(HistoryTag) ?? new List<SearchRecent>(), HistoryTag);
            history.OnSelected = (s, e) => Search(((SearchRecent)s).Content);
            history.BringToFront();
            inputPrompt.BringToFront();
            inputPrompt.SelectText += Search;
            searchBox.SearchEvent += OnSearchText;
            searchBox.txt_Search.GotFocus += (s, e) => ShowHistory();
            searchBox.txt_Search.Click += (s, e) => ShowHistory();
            // a click in the drop-downs keeps them (their rows take no focus)
            searchBox.txt_Search.LostFocus += (s, e) =>
            {
                Point at = PointToClient(MousePosition);
                history.Visible &= history.Bounds.Contains(at);
                inputPrompt.Visible &= inputPrompt.Bounds.Contains(at);
            };
            searchBox.txt_Search.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    Remember();
                }
                else if (e.KeyCode == Keys.Escape)
                {
                    Search("");
                }
            };
            listView.MouseDown += (s, e) => history.Visible = inputPrompt.Visible = false;
            btnAdd.Click += (s, e) => ShowMenu(btnAdd);
            Messenger.Default.Register<string>(this, "clear_list_view", s => RunOnUi(LoadData));
            Messenger.Default.Register<string>(this, "ADD_EXISTS_FRIEND", id => RunOnUi(LoadData));
            Messenger.Default.Register<Friend>(this, "add_blacklist", f => RunOnUi(LoadData));
        }

        private void ShowHistory()
        {
            List<SearchRecent> earlier = SearchRecentDao.Instance.GetSearchRecent(HistoryTag) ?? new List<SearchRecent>();
            history.Visible = SearchKey.Length == 0 && earlier.Count > 0;
            if (history.Visible)
            {
                history.BringToFront();
                history.SetData(earlier, HistoryTag);
            }
        }

        private void OnSearchText(string text)
        {
            bool searching = text.Length > 0;
            history.Visible = false;
            searchResult.Visible = searching;
            listView.Visible = !searching;
            if (!searching)
            {
                searchResult.StopSearch();
                inputPrompt.Visible = false;
                return;
            }
            searchResult.SearchText(text);
            List<string> earlier = (SearchRecentDao.Instance.GetSearchRecent(HistoryTag) ?? new List<SearchRecent>())
                .Select(r => r.Content).Where(c => c != text && c.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            if (earlier.Count > 0 && searchBox.txt_Search.Focused)
            {
                inputPrompt.ShowData(earlier);
                inputPrompt.BringToFront();
            }
            else
            {
                inputPrompt.Visible = false;
            }
        }

        /// <summary>Searches text as if typed ("" goes back to the chats).</summary>
        public void Search(string text)
        {
            searchBox.Content = text ?? "";
            inputPrompt.Visible = false;
            OnSearchText(SearchKey);
        }

        // The text searched goes to the top of the history.
        private void Remember()
        {
            inputPrompt.Visible = false;
            if (SearchKey.Length > 0)
            {
                history.InsertItem(SearchKey);
            }
        }

        /// <summary>A friend, a group or a group with matching members was chosen: its chat opens.</summary>
        public void OnSearchFriend(Friend friend)
        {
            Remember();
            Search("");
            OpenChat(FriendDao.Instance.GetByUserId(friend.UserId) ?? friend);
        }

        /// <summary>The records of friend's chat that contain the searched text.</summary>
        public void OnSearchRecord(Friend friend)
        {
            Remember();
            var records = new UserRecentList();
            records.ShowRecords(friend, SearchKey);
            records.Show();
        }

        private void ShowMenu(Control anchor)
        {
            if (menu == null || menu.IsDisposed)
            {
                menu = new FrmRecentMenu { FilterAction = this };
            }
            menu.Location = anchor.PointToScreen(new Point(anchor.Width - menu.Width, anchor.Height));
            // the next deactivation (a click elsewhere) hides it
            menu.isDeactivate = true;
            menu.Show();
            menu.Activate();
        }

        public void OnFilterEditClick()
        {
            FrmRecentLabelFilter form = Applicate.GetWindow<FrmRecentLabelFilter>() ?? new FrmRecentLabelFilter();
            List<ButtonLabel> labels = FilterLabels().Select(l => new ButtonLabel { data = l }).ToList();
            labels.ForEach(b => b.data.Select = true);
            form.SetFilterData(filterTime, filterLabel, filterStart, FilterEnd, labels, filterTime || filterLabel);
            form.ChangeAction = this;
            Applicate.FormShow(form);
        }

        public void OnChangeFilterSwitch(bool timeEnabled, bool labelEnabled)
        {
            filterTime = timeEnabled;
            filterLabel = labelEnabled;
            LoadData();
        }

        public void OnChangeFilterData(long start, long end)
        {
            filterStart = start;
            filterEnd = end == TodayEnd ? 0 : end;
            LoadData();
        }

        public void OnChangeLabelFilter(FriendLabel label, bool select)
        {
            filterLabelIds.Remove(label.groupId);
            if (select)
            {
                filterLabelIds.Add(label.groupId);
            }
            LoadData();
        }

        private List<FriendLabel> FilterLabels()
        {
            return FriendLabelDao.Instance.GetAllFriendLabel().Where(l => filterLabelIds.Contains(l.groupId)).ToList();
        }

        /// <summary>
        /// The chats the filter keeps (last message in the time range, with a member of a chosen
        /// label), or null while it is off. The label part keeps every chat until a label is chosen.
        /// </summary>
        private List<Friend> FilterChats()
        {
            if (!filterTime && !filterLabel)
            {
                return null;
            }
            var data = new FilterData { start = filterTime ? filterStart : 0, end = filterTime ? FilterEnd : 0 };
            List<FriendLabel> labels = FilterLabels();
            if (filterLabel && labels.Count > 0)
            {
                data.ids = string.Join(",", labels.SelectMany(l => (l.userIdList ?? "").Trim('[', ']').Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)).Distinct());
                if (data.ids.Length == 0)
                {
                    return new List<Friend>();
                }
            }
            return FriendDao.Instance.GetRecentFilterList(data);
        }
    }
}
