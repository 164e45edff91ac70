/*
 * Shows a pick list of people who can be invited to a meeting, and passes the chosen person to the
 * owner through MemberInvate. SetInviterList builds a tree under TreeRoot with up to three
 * sections: recent chats, friends, and that room's members when a room id is given and the room
 * lookup succeeds. A shared list of user ids keeps out anyone already in the meeting or already
 * placed in an earlier section. The tree is bound to the adapter and list view either at once or,
 * when there is a room section, only after the member request answers. RemoveData and AppendData
 * then edit the adapter and rebind it when something changed.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using TestListView;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
namespace WinFrmTalk.Meeting
{
    public partial class MeetInviterListLayout : UserControl
    {
        /// <summary>
        /// Only created in the Load handler, so SetInviterList, RemoveData and AppendData need the
        /// control to have loaded before they are called.
        /// </summary>
        MeetInvateAdapter mInvateAdapter;
       /// <summary>
       /// Replaced on each SetInviterList call and read again later by the member request's
       /// callback.
       /// </summary>
       Friendinfo TreeRoot;

        /// <summary>
        /// If this is left null, invite clicks are dropped.
        /// </summary>
        public Action<Friend> MemberInvate { get; internal set; }

        public MeetInviterListLayout()
        {
            InitializeComponent();
            Load += MeetMemberListLayout_Load;
        }

        private void MeetMemberListLayout_Load(object sender, EventArgs e)
        {
            mInvateAdapter = new MeetInvateAdapter();
            mInvateAdapter.resizeFull = true;
            // Routed through Item_InviateClick, which reads MemberInvate at click time, so the
            // owner can set or replace the handler after Load.
            mInvateAdapter.InvateClick = Item_InviateClick;
        }

        public void Item_InviateClick(Friend firend)
        {
           MemberInvate?.Invoke(firend);
        }

        public void SetInviterList(string roomId, List<MeetUsers> result)
        {
            TreeRoot = new Friendinfo();
            TreeRoot.IsRoot = true;
            TreeRoot.IsExpand = true;
            // Starts with the current meeting's members, and grows with every user added to any
            // section, so each person is listed at most once.
            List<string> existList = new List<string>();
            if(result != null)
            {
                foreach(var item in result)
                {
                    existList.Add(item.userId);
                }
            }
            //最近列表
            Friendinfo recentFriends = new Friendinfo();
            recentFriends.title = LanguageXmlUtils.GetValue("recent_news", "最近消息");
            recentFriends.isTitle = true;
            recentFriends.IsExpand = true;
            // Recent chats load before friends, so a user who is in both appears only under recent
            // chats.
            LoadRecentData(recentFriends, existList);
            InsertItemData(TreeRoot, recentFriends);

            //联系人列表
            Friendinfo friendsList = new Friendinfo();
            friendsList.title = LanguageXmlUtils.GetValue("recent_news", "好友列表");
            friendsList.isTitle = true;
            friendsList.IsExpand = true;
            LoadFriendData(friendsList, existList);
            InsertItemData(TreeRoot, friendsList);

            // Without a room id, or when the room lookup returns false, the tree is bound straight
            // away. With a room section, binding waits for LoadGroupData's callback.
            if (!UIUtils.IsNull(roomId))
            {
                //群成员
                if (FriendDao.Instance.GetFriendsByRoomId(roomId))
                {

                    Friendinfo groupList = new Friendinfo();
                    groupList.title = LanguageXmlUtils.GetValue("recent_news", "群成员");
                    groupList.isTitle = true;
                    groupList.IsExpand = true;

                    LoadGroupData(groupList, existList, roomId);

                    InsertItemData(TreeRoot, groupList);
                }
                else
                {
                    mInvateAdapter.BindFriendData(TreeRoot);
                    xListView1.SetAdapter(mInvateAdapter);
                }
            }
            else
            {
                mInvateAdapter.BindFriendData(TreeRoot);
                xListView1.SetAdapter(mInvateAdapter);
            }
        }
        /// <summary>
        /// 删除成员
        /// </summary>
        /// <param name="userId"></param>
        internal void RemoveData(string userId)
        {
            // Rebinds only when RemoveMember reports a removal.
            if (mInvateAdapter.RemoveMember(userId))
            {
                xListView1.SetAdapter(mInvateAdapter);
            }
        }

        /// <summary>
        /// 添加会议成员
        /// </summary>
        /// <param name="user"></param>
        internal void AppendData(MeetUsers user)
        {
            // The && short-circuits, so AppendMember runs only for a user id not yet in the
            // adapter. The list is rebound only when the append returns an index of 0 or more.
            if(mInvateAdapter.GetIndexByUserId(user.userId) == -1 && mInvateAdapter.AppendMember(user) > -1)
            {
                xListView1.SetAdapter(mInvateAdapter);
            }
        }

        /// <summary>
        /// 联系人数据 
        /// </summary>
        /// <param name="friendsList"></param>
        /// <param name="existList"></param>
        private void LoadFriendData(Friendinfo friendsList, List<string> existList)
        {
            Friend firendDao = new Friend();
            firendDao.UserId = Applicate.MyAccount.userId;
            // The filter below still drops any row whose IsGroup is 1.
            List<Friend> friend = firendDao.GetFriendsByIsGroup(0);
            foreach (Friend item in friend)
            {
                // Skips groups, the listed fixed user ids, user type 2 and anyone already in
                // existList. Each accepted user is then added to existList.
                if (item.IsGroup != 1
                    && !string.Equals(item.UserId, "android")
                    && !string.Equals(item.UserId, "ios")
                    && !string.Equals(item.UserId, "web")
                    && !string.Equals(item.UserId, "10000")
                    && item.UserType != 2
                    && !string.Equals(item.UserId, "mac")
                    && !existList.Contains(item.UserId)
                    )
                {
                    string remarkName = item.GetRemarkName();
                    Friendinfo recent = new Friendinfo();
                    recent.title = remarkName;
                    recent.Friends = item;
                    existList.Add(item.UserId);
                    InsertItemData(friendsList, recent);
                }
            }
        }

        private void LoadRecentData(Friendinfo recent, List<string> existList)
        {
            Friend firend = new Friend();
            List<Friend> friends = firend.GetRecentList();
            foreach (Friend item in friends)
            {
                // Same filter as in LoadFriendData.
                if (item.IsGroup != 1
                    && !string.Equals(item.UserId, "android")
                    && !string.Equals(item.UserId, "ios")
                    && !string.Equals(item.UserId, "web")
                    && !string.Equals(item.UserId, "10000")
                    && item.UserType != 2
                    && !string.Equals(item.UserId, "mac")
                    && !existList.Contains(item.UserId)
                    )
                {
                    string remarkName = item.GetRemarkName();
                    Friendinfo recenCat = new Friendinfo();
                    recenCat.title = remarkName;
                    recenCat.Friends = item;
                    existList.Add(item.UserId);
                    InsertItemData(recent, recenCat);
                }
            }
        }

        private void LoadGroupData(Friendinfo recent, List<string> existList, string roomId)
        {
            // Asks only for the first page of the room, up to 50 members.
            HttpUtils.Instance.Get()
                .Url(Applicate.URLDATA.data.apiUrl + "room/member/getMemberListByPage")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("roomId", roomId)
                .AddParams("joinTime", "0")
                .AddParams("pageSize", "50")
                .NoErrorTip()
                .Build(false)
                .ExecuteJson<List<RoomMember>>((bool sccess, List<RoomMember> members) =>
                {
                    // On failure or an empty reply, the section gets no children and is removed
                    // below, so the other sections are still shown.
                    if (sccess && !UIUtils.IsNull(members))
                    {
                        foreach (RoomMember item in members)
                        {
                            // Leaves out the current user, members with role 4 and anyone already listed.
                            if (!string.Equals(Applicate.MyAccount.userId, item.userId) && item.role != 4 && !existList.Contains(item.userId))
                            {
                                Friend friend = new Friend();
                                friend.UserId = item.userId;
                                friend.NickName = item.nickName;
                                friend.RemarkName = item.remarkName;
                                friend.IsHiding = item.hiding;
                                // Each member is turned into a Friend so it can be titled and
                                // shown like the entries of the other sections.
                                friend.MsgNum = 0;
                                string remarkName = friend.GetRemarkName();
                                Friendinfo recenCat = new Friendinfo();
                                recenCat.title = remarkName;
                                recenCat.Friends = friend;
                                existList.Add(friend.UserId);
                                InsertItemData(recent, recenCat);
                            }
                        }
                    }
                    // An empty room section is taken out of the tree before binding.
                    if (!recent.ExistChild) TreeRoot.RemoveNode(recent);

                    mInvateAdapter.BindFriendData(TreeRoot);
                    xListView1.SetAdapter(mInvateAdapter);
                });
        }

        private void InsertItemData(Friendinfo parent, Friendinfo node)
        {
            // A child sits one level below its parent. For a root at level 0, sections get 1 and
            // people get 2.
            node.NodeLevel = parent.NodeLevel + 1;
            parent.InsertNode(node, 0);
        }

        
    }
}
