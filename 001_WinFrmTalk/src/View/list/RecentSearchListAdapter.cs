/*
 * Lays out search results in four sections, chat history, group members, friends and group chats,
 * each introduced by a title above its first row. isHeadFriend maps a section key to the friend
 * heading it, and HeadContainsKey, GetHeadKey and AddHeadKey choose the key by the same tests.
 * OnMeasureHeight fills that map as a side effect, so a row must be measured before
 * OnCreateControl or IsHeadItem can tell whether it heads its section. BindFriendData clears the
 * map so a new result list picks new heads.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Controls;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;

namespace WinFrmTalk.View.list
{
    public class RecentSearchListAdapter: IBaseAdapter
    {
        private List<Friend> mDatas;

        /// <summary>
        /// Key 2 is for history results, 3 for group-member results, 0 for other entries with
        /// IsGroup 0 and 1 for the rest; each value is the first friend measured in that section.
        /// </summary>
        public Dictionary<int,Friend> isHeadFriend = new Dictionary<int, Friend>();

        public string LastSearch { get; set; }

        public RecentListSearch RecentSearch { get; set; }

        public bool IsHeadItem(Friend friend)
        {
            if (HeadContainsKey(friend))
            {
                Friend head = GetHeadKey(friend);
               // Heads are matched by UserId, so a second entry with the same UserId in that
               // section is also drawn as a head.
               return  friend.UserId.Equals(head.UserId);
            }
            else
            {
                return false;
            }
        }

        public override int GetItemCount()
        {
            if (mDatas != null)
            {
                return mDatas.Count;
            }
            else
            {
                return 0;
            }
        }

        public override Control OnCreateControl(int index)
        {
            var friend = GetDatas(index);
            //检查是否为头
            if (IsHeadItem(friend))
            {
                // A head row wraps the result in a 250x84 panel with the FriendColumnItem title at
                // the top and the result moved down 34 pixels, matching the 50 + 34 height
                // measured for head rows.
                var Container = new Panel()
                {
                    Size = new Size(250,84)
                };
               
                var item = ModelToControl(friend);
                var columnItem = new FriendColumnItem();
                columnItem.FristText = GetColumnTitle(friend);
                Container.Controls.Add(columnItem);
                Container.Controls.Add(item);
                item.Location = new Point(0, 34);
                return Container;
            }
            else
            {
                return ModelToControl(friend);
            }
        }

        public override int OnMeasureHeight(int index)
        {
            var friend = GetDatas(index);
            // A fristAscII of 0 is treated as not yet computed and is filled from
            // GetFristASCIICode on first measurement.
            if (friend.fristAscII ==0)
            {
                friend.fristAscII = friend.GetFristASCIICode();
            }
            if (HeadContainsKey(friend))
            {
                Friend head = GetHeadKey(friend);
                if (friend.UserId.Equals(head.UserId))
                {
                    return 50 + 34;
                }
                else
                {
                    return 50;
                }
            }
            else
            {
                // The first friend measured in a section with no head becomes its head and gets
                // the taller row; after BindFriendData, measuring two friend results in turn gives
                // 84 and then 50.
                AddHeadKey(friend);
                return 50 + 34;
            }
        }

        public Friend GetDatas(int index)
        {
            return mDatas[index];
        }

        public int GetIndexById(string userId)
        {
            if (mDatas ==null|| mDatas.Count == 0)
            {
                return -1;
            }
            // FindIndex returns the first index whose UserId equals userId, or -1; string.Equals
            // also treats two nulls as equal.
            return mDatas.FindIndex(friend => {
                if (string.Equals(friend.UserId,userId))
                {
                    return true;
                }
                return false;
            });
        }

        public void UpdateStatus(int Status ,int Index)
        {
            // Changes the friend's Status in place; an Index outside the list throws.
            mDatas[Index].Status = Status;
        }


        public void BindFriendData(List<Friend> data)
        {
            // Clearing first drops the heads chosen for the previous results, so the first friend
            // of each section in the new list can become its head.
            isHeadFriend.Clear();
            mDatas = data;

        }

        public void InsertData(int index,Friend data)
        {
            // Inserting leaves isHeadFriend alone, so an inserted entry becomes a head only if its
            // section still has none when it is measured.
            mDatas.Insert(index, data);
        }

        public override void RemoveData(int index)
        {
        }

        internal void SetGroupCount(int count)
        {
        }

        internal void SetFriendCount(int count)
        {
        }

        private RecentSearchItem ModelToControl(Friend friend)
        {
            var item = new RecentSearchItem();
            // LastSearch is copied when the row is built, so rows created before a later search
            // keep the earlier key; RecentSearch must be set before any row is built.
            item.SearchKey = LastSearch;
            item.Name = "RecentSearchItem";
            item.SearchKey = LastSearch;
            item.FriendData = friend;
            item.MouseClick += RecentSearch.MouseDownItem;
            return item;
        }

        private string GetColumnTitle(Friend friend)
        {
            // Sections are tested in the same order as HeadContainsKey, so each title matches the
            // key its row was grouped under.
            if (friend.IsSendRecipt == (int)IMConst.GroupOfInformationType.newsHistoryGorup)
            {
                return LanguageXmlUtils.GetValue("History", "聊天记录");
            }
            else if (friend.IsSendRecipt == (int)IMConst.GroupOfInformationType.seekGroupMember)
            {
                return LanguageXmlUtils.GetValue("group_member", "群成员");
            }
            return friend.IsGroup == 0 ? LanguageXmlUtils.GetValue("choose_fd", "好友") : LanguageXmlUtils.GetValue("group", "群聊");
        }

        public bool HeadContainsKey(Friend friend)
        {
            // The order of tests matters: an entry whose IsSendRecipt marks history or group
            // member goes to key 2 or 3 whatever its IsGroup value.
            if (friend.IsSendRecipt == (int)IMConst.GroupOfInformationType.newsHistoryGorup)
            {
                return isHeadFriend.ContainsKey(2);
            }
            else if (friend.IsSendRecipt == (int)IMConst.GroupOfInformationType.seekGroupMember)
            {
                return isHeadFriend.ContainsKey(3);
            }
            else if (friend.IsGroup == 0)
            {
                return isHeadFriend.ContainsKey(0);
            }
            else
            {
                return isHeadFriend.ContainsKey(1);
            }
        }

        public Friend GetHeadKey(Friend friend)
        {
            if(friend.IsSendRecipt == (int)IMConst.GroupOfInformationType.newsHistoryGorup)
            {
                // The indexer throws when the section has no head, so IsHeadItem and
                // OnMeasureHeight check HeadContainsKey before calling this.
                return isHeadFriend[2];
            }
            else if (friend.IsSendRecipt == (int)IMConst.GroupOfInformationType.seekGroupMember)
            {
                return isHeadFriend[3];
            }
            else if (friend.IsGroup == 0)
            {
                return isHeadFriend[0];
            }
            else
            {
                return isHeadFriend[1];
            }
        }

        public void AddHeadKey(Friend friend)
        {
            if (friend.IsSendRecipt == (int)IMConst.GroupOfInformationType.newsHistoryGorup)
            {
                // Dictionary.Add throws on an existing key; OnMeasureHeight calls this only after
                // HeadContainsKey reported the section empty.
                isHeadFriend.Add(2,friend);
            }
            else if (friend.IsSendRecipt == (int)IMConst.GroupOfInformationType.seekGroupMember)
            {
                isHeadFriend.Add(3, friend);
            }
            else if (friend.IsGroup == 0)
            {
                isHeadFriend.Add(0, friend);
            }
            else
            {
                isHeadFriend.Add(1, friend);
            }
        }
    }
}
