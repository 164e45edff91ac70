/*
 * Searches local friends, groups, group member names and message history for a keyword and shows
 * the merged results in a list view. SearchText clears the list, starts a loading indicator, bumps
 * a version counter and runs the queries on a background task. The task fills the adapter, then
 * uses Invoke to run ReSetAdapter on the UI thread, which stops the indicator and binds the
 * adapter. A newer search makes an older task return before binding; StopSearch only halts the
 * message-count loop. Messenger callbacks refresh the status of listed rows, and MouseDownItem
 * routes a clicked result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using TestListView;
using WinFrmTalk.Controls;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.View;
using WinFrmTalk.View.list;

namespace WinFrmTalk
{
    public partial class RecentListSearch : UserControl
    {
        /// <summary>
        /// Set by StopSearch and cleared by each new search; the task checks it only inside the
        /// message-count loop.
        /// </summary>
        private bool isStop = false;
        /// <summary>
        /// Volatile so the background task reads the latest value written by a newer SearchText
        /// call.
        /// </summary>
        private volatile int searchVersion;
        /// <summary>
        /// Passed to the adapter in ReSetAdapter after results arrive.
        /// </summary>
        private string LastSearch;
        private LodingUtils mLoding;
        private RecentSearchListAdapter mAdapter;

        /// <summary>
        /// Must be assigned before any result is clicked, since MouseDownItem dereferences it
        /// without a check.
        /// </summary>
        public RecentListLayout RecentList { get; set; }

        public RecentListSearch()
        {
            InitializeComponent();
            RegisterMessenger();
            mAdapter = new RecentSearchListAdapter();
            mAdapter.RecentSearch = this;
        }

        private void RegisterMessenger()
        {
            // Both handlers look up the row by user id; -1 means the friend is not in the current
            // results, so nothing changes.
            Messenger.Default.Register<Friend>(this, "delete_friend", friend =>
            {
                int idx = mAdapter.GetIndexById(friend.UserId);
                if (idx > -1)
                {
                    mAdapter.UpdateStatus(friend.Status, idx);
                }
            });
            Messenger.Default.Register<Friend>(this, "add_blacklist", friend =>
            {
                int idx = mAdapter.GetIndexById(friend.UserId);
                if (idx > -1)
                {
                    mAdapter.UpdateStatus(friend.Status, idx);
                }
            });
        }

        public void StopSearch()
        {
            isStop = true;
        }

        public void SearchText(string inputStr)
        {
            // Clearing comes before the empty check, so blank input empties the list and starts no
            // task.
            xListView.ClearList();
            if (UIUtils.IsNull(inputStr))
            {
                return;
            }
            // Stops the previous indicator before replacing it, so only one runs.
            if (mLoding != null)
            {
                mLoding.stop();
            }
            mLoding = new LodingUtils()
            {
                parent = xListView,
                Title = LanguageXmlUtils.GetValue("loading","加载中", false)
            };

            mLoding.start();

            isStop = false;
            LastSearch = inputStr;
            // Example: the first search sets version 1; if a second search sets it to 2 before the
            // first task ends, the first task sees 1 != 2 and returns without binding.
            int version = ++searchVersion;
            Task.Factory.StartNew(() =>
            {
                //1对1好友搜索
                List<Friend> list = SearchFriend(inputStr);
                //3.搜索群名称
                List<Friend> allList = null;
                if (Applicate.IsopenPrive)
                {
                    allList = new Friend().GetAllList(1);
                }
                else
                {
                    allList = new Friend().GetAllList(0);
                }
                // Group member name matches are appended after the friend and group matches.
                List<Friend> remarkRoomList = RoomMemberDao.Instance.RecentSearchName(allList, inputStr);
                list.AddRange(remarkRoomList);
                //4.消息记录搜索
                Console.WriteLine("查询好友数量：" + allList.Count);
                // Maps each conversation to its count of matching messages; only positive counts
                // become rows.
                Dictionary<Friend, int> dict = MessageObjectDao.Instance.GetTextContentDic_Ado(allList, inputStr);
                foreach (Friend friend in dict.Keys)
                {
                    if (isStop || version != searchVersion)
                    {
                        return;
                    }
                    if (dict[friend] > 0)
                    {
                        // A new Friend is built so Content and IsSendRecipt can be overwritten
                        // without changing the dictionary's objects. IsSendRecipt serves as the
                        // marker that MouseDownItem checks.
                        Friend f = new Friend();
                        f.UserId = friend.UserId;
                        f.NickName = friend.NickName;
                        f.RemarkName = friend.RemarkName;
                        f.RoomId = friend.RoomId;
                        f.IsGroup = friend.IsGroup;
                        f.Status = friend.Status;
                        f.LastMsgTime = friend.LastMsgTime;
                        f.Content = string.Format(LanguageXmlUtils.GetValue("related_chat_records","{0}条相关的聊天记录", false), dict[friend]);
                        f.IsSendRecipt = (int)IMConst.GroupOfInformationType.newsHistoryGorup;
                        list.Add(f);
                    }
                }
                // Only the version is rechecked here, not isStop.
                if (version != searchVersion)
                {
                    return;
                }
                // The adapter is filled on the background thread; Invoke then blocks until
                // ReSetAdapter finishes on the UI thread. The string argument is not read.
                mAdapter.BindFriendData(list);
                var d = new DelegateString(ReSetAdapter);
                this.Invoke(d, new object[] { "str" });
            });
        }

        private void ReSetAdapter(string str)
        {
            if (mLoding != null)
            {
                mLoding.stop();
                mLoding = null;
            }
            mAdapter.LastSearch = LastSearch;
            xListView.SetAdapter(mAdapter, true);
            // The "not found" label shows only when binding produced no rows.
            label1.Visible = mAdapter.GetItemCount() == 0;
        }

        /// <summary>
        /// Runs two queries that differ in their second argument (0 for one2One, 1 for
        /// roomFriends). For each, fewer than 10 matches are all kept, while 10 or more keep only
        /// the first five. Example: 12 matches give 5 rows, 9 matches give 9.
        /// </summary>
        private List<Friend> SearchFriend(string inputStr)
        {
            List<Friend> friends = new List<Friend>();
            List<Friend> one2One;
            if (Applicate.IsopenPrive)
            {
                one2One = FriendDao.Instance.SearchFriends(inputStr, 0, 1);
            }
            else
            {
                one2One = FriendDao.Instance.SearchFriends(inputStr, 0, 0);
            }

            if (one2One.Count < 10)
            {
                friends.AddRange(one2One);
            }
            else
            {
                friends.AddRange(one2One.GetRange(0, 5));
            }
            // The adapter receives the full count, not the truncated one.
            mAdapter.SetFriendCount(one2One.Count);

            List<Friend> roomFriends = new List<Friend>();
            if (Applicate.IsopenPrive)
            {
                roomFriends = FriendDao.Instance.SearchFriends(inputStr, 1, 1);
            }
            else
            {
                roomFriends = FriendDao.Instance.SearchFriends(inputStr, 1, 0);
            }
            if (roomFriends.Count < 10)
            {
                friends.AddRange(roomFriends);
            }
            else
            {
                friends.AddRange(roomFriends.GetRange(0, 5));
            }
            mAdapter.SetGroupCount(roomFriends.Count);
            return friends;
        }

        public void MouseDownItem(object sender, MouseEventArgs e)
        {
            RecentSearchItem temp = sender as RecentSearchItem;
            // Rows created from message counts carry this marker and open the record view.
            if (temp.FriendData.IsSendRecipt == (int)IMConst.GroupOfInformationType.newsHistoryGorup)
            {
                //查看消息记录
                RecentList.OnSearchRecord(temp.FriendData);
            }
            else
            {
                // If the friend already has its own chat window, that window is restored and
                // activated instead.
                if (RecentList.MainForm.IsSeparateChatFriend(temp.FriendData.UserId))
                {
                    List<FrmNewTable> windows = Applicate.GetWindows<FrmNewTable>();
                    if (windows != null)
                    {
                        Form form = windows.First(f => f.showMsgPanel.ChooseTarget?.UserId == temp.FriendData.UserId);
                        form.WindowState = FormWindowState.Normal;
                        form.Activate();
                    }
                    return;
                }

                RecentList.OnSearchFriend(temp.FriendData);
            }
        }
    }
}
