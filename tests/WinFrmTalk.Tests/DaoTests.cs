/*
 * Checks the local SQLite store end to end through the DAO singletons. The static constructor runs
 * before the first test and points AppDirectory.RootPath at a new GUID-named temp folder, so every
 * run starts on fresh files. Each test writes rows with a model's InsertData or a DAO call, then
 * reads them back through DAO queries. Most tests end by asserting that the test thread no longer
 * holds DBSetting.handle_lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using Xunit;

namespace WinFrmTalk.Tests
{
    /// <summary>
    /// The local database through the DAOs, on real SQLite files in a temp folder. The DAOs are
    /// singletons that remember which tables exist, so all tests share one folder and each uses
    /// its own ids.
    /// </summary>
    public class DaoTests
    {
        /// <summary>
        /// The signed-in user's id: Message uses it as sender or receiver, and search rows are
        /// keyed on it plus a tag.
        /// </summary>
        private const string Me = "20001";

        static DaoTests()
        {
            AppDirectory.RootPath = Path.Combine(Path.GetTempPath(), "WinFrmTalkDaoTests-" + Guid.NewGuid().ToString("N"));
            // The account gets the same id as Me, which the message and search rows below are
            // keyed on.
            Applicate.MyAccount = new UserInfo { userId = Me, nickname = "me" };
        }

        /// <summary>
        /// Builds a text message in the one-to-one chat with chat. mine true gives fromUserId Me
        /// and toUserId chat, and false the reverse. The content is "text " plus the id, so reads
        /// can be checked.
        /// </summary>
        private static MessageObject Message(string chat, string id, double timeSend, bool mine)
        {
            return new MessageObject
            {
                messageId = id,
                type = kWCMessageType.Text,
                timeSend = timeSend,
                fromUserId = mine ? Me : chat,
                toUserId = mine ? chat : Me,
                content = "text " + id,
            };
        }

        private static RoomMember Member(string roomId, string userId, int role)
        {
            return new RoomMember { roomId = roomId, userId = userId, nickName = "n" + userId, role = role, createTime = 1 };
        }

        [Fact]
        public void MessagesOfAChatArePagedBackNewestFirst()
        {
            string chat = "40001";
            // Stores m1..m5 at timeSend 1001..1005. Even i makes m2 and m4 sent by Me, and each
            // new id inserts one row.
            for (int i = 1; i <= 5; i++)
            {
                Assert.Equal(1, Message(chat, "m" + i, 1000 + i, i % 2 == 0).InsertData());
            }
            // A second insert of id m3 returns 0, so a message id is stored once.
            Assert.Equal(0, Message(chat, "m3", 1003, false).InsertData());
            // A read receipt with the latest timeSend, 1010. The first page still starts at m5, so
            // IsRead rows stay out of history pages.
            var receipt = Message(chat, "r1", 1010, false);
            receipt.type = kWCMessageType.IsRead;
            receipt.InsertData();

            var page = MessageObjectDao.Instance.GetMessageRecords(chat, 0, 3);
            Assert.Equal(new[] { "m5", "m4", "m3" }, page.Select(m => m.messageId));
            Assert.Equal("text m4", page[1].content);
            Assert.Equal(Me, page[1].fromUserId);
            // Paging back passes the oldest shown timeSend, 1003, and gets only the rows before
            // it: m2 and m1, a short page.
            var older = MessageObjectDao.Instance.GetMessageRecords(chat, page.Last().timeSend, 3);
            Assert.Equal(new[] { "m2", "m1" }, older.Select(m => m.messageId));

            // GetLastMessage has to return m5 rather than the later receipt for isDownload to read
            // 1.
            page[0].UpdateDownloadState("m5", 1);
            Assert.Equal(1, MessageObjectDao.Instance.GetLastMessage(chat).isDownload);
            // A chat with no rows yields null, not an empty list.
            Assert.Null(MessageObjectDao.Instance.GetMessageRecords("40002", 0, 3));
            Assert.False(Monitor.IsEntered(DBSetting.handle_lock));
        }

        [Fact]
        public void ContactsAreKeptAndFound()
        {
            // Four rows: two normal friends, one blacklisted friend, and a group row (IsGroup 1
            // with a RoomId).
            new Friend { UserId = "30001", NickName = "Ali7ce", Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            new Friend { UserId = "30002", NickName = "Bob7", Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            new Friend { UserId = "30003", NickName = "Ali7na", Status = (int)FriendStatus.FRIEND_STATUS_BLACK }.InsertData();
            new Friend { UserId = "30004", NickName = "Ali7 group", RoomId = "r30004", IsGroup = 1, Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();

            // GetFriends keeps the normal contacts and drops both the blacklisted row and the
            // group row.
            var contacts = FriendDao.Instance.GetFriends().Select(f => f.UserId).ToList();
            Assert.Contains("30001", contacts);
            Assert.DoesNotContain("30003", contacts);
            Assert.DoesNotContain("30004", contacts);
            // Three nicknames contain the searched text, yet only 30001 comes back, so name search
            // filters out the same rows.
            Assert.Equal(new[] { "30001" }, FriendDao.Instance.GetFriendsByName("Ali7").Select(f => f.UserId));
            Assert.True(FriendDao.Instance.GetFriendsByRoomId("r30004"));

            FriendDao.Instance.UpdateNickname("30002", "Bobby7");
            FriendDao.Instance.UpdateFriendMaxSeqNo("30002", 42);
            Friend bob = FriendDao.Instance.GetFriendById("30002");
            Assert.Equal("Bobby7", bob.NickName);
            Assert.Equal(42, bob.MaxSeqNo);
            Assert.Null(FriendDao.Instance.GetFriendById("30009"));
            Assert.False(Monitor.IsEntered(DBSetting.handle_lock));
        }

        [Fact]
        public void GroupMembersAndTheirRolesAreKept()
        {
            string room = "40001";
            RoomMemberDao.Instance.InserOrUpdte_Range(new List<RoomMember>
            {
                Member(room, "43", 3), Member(room, "41", 1), Member(room, "44", 4), Member(room, "42", 2)
            }, room);
            // Members were stored in the order 43, 41, 44, 42 with roles 3, 1, 4, 2. This list
            // comes back in role order 1, 2, 3 without 44 (role 4), while the count below still
            // sees all four.
            Assert.Equal(new[] { "41", "42", "43" }, RoomMemberDao.Instance.GetRommMemberListByHead(room).Select(m => m.userId));
            Assert.Equal(4, RoomMemberDao.Instance.GetCountByRoomId(room));

            Assert.Equal(1, RoomMemberDao.Instance.UpdateMemberRole(room, "43", 2));
            Assert.Equal(2, RoomMemberDao.Instance.GetMemberRole(room, "43"));
            // With 1 as its last argument, SaveNewMember still yields role 3, so that argument
            // does not set the role.
            RoomMemberDao.Instance.SaveNewMember(room, "45", "n45", 1);
            Assert.Equal(3, RoomMemberDao.Instance.GetMemberRole(room, "45"));

            // Room 40002 has no rows yet; the batch call returns true and the row can then be read
            // with its role.
            Assert.True(RoomMemberDao.Instance.BatchUpdateRoomMember(new List<RoomMember> { Member("40002", "46", 3) }));
            Assert.Equal(1, RoomMemberDao.Instance.UpdateMemberHideTalk("40002", "46", 1));
            Assert.Equal(3, RoomMemberDao.Instance.GetMemberRole("40002", "46"));
            Assert.False(Monitor.IsEntered(DBSetting.handle_lock));
        }

        [Fact]
        public void PastAccountsAndRecentSearchesAreKept()
        {
            AccountDao.Instance.InsertData(new HistoryAccount { UserId = "50001", LastTime = 100 });
            AccountDao.Instance.InsertData(new HistoryAccount { UserId = "50002", LastTime = 300 });
            // The same id again, with LastTime 200. The history lists 50001 once, and
            // GetLastAccount picks the highest LastTime, 300, so 50002 wins even though 50001 was
            // written last.
            AccountDao.Instance.InsertData(new HistoryAccount { UserId = "50001", LastTime = 200 });
            Assert.Equal("50002", AccountDao.Instance.GetLastAccount().UserId);
            Assert.Equal(new[] { "50001", "50002" }, AccountDao.Instance.GetHistoryAccount().Select(a => a.UserId).OrderBy(id => id));

            // Rows are stored under Me plus this tag, while the queries pass only the tag.
            string tag = "_friend";
            for (int i = 1; i <= 8; i++)
            {
                SearchRecentDao.Instance.InsertData(new SearchRecent { SearchId = 600 + i, UserId = Me + tag, Content = "q" + i });
            }
            SearchRecentDao.Instance.InsertData(new SearchRecent { SearchId = 700, UserId = Me + "_group", Content = "other box" });
            // Eight searches were stored but six come back, newest SearchId first.
            Assert.Equal(new[] { "q8", "q7", "q6", "q5", "q4", "q3" }, SearchRecentDao.Instance.GetSearchRecent(tag).Select(s => s.Content));
            Assert.Equal("q5", SearchRecentDao.Instance.GetSearchRecentById(605, tag).Content);
            // Id 700 exists, but under the _group tag, so a lookup by id stays inside the tag.
            Assert.Null(SearchRecentDao.Instance.GetSearchRecentById(700, tag));

            // Clears this tag only; the _group row survives.
            SearchRecentDao.Instance.DeleteAllData(tag);
            Assert.Empty(SearchRecentDao.Instance.GetSearchRecent(tag));
            Assert.Equal("other box", SearchRecentDao.Instance.GetSearchRecentById(700, "_group").Content);
        }

        [Fact]
        public void MessageRoamingTasksAreKept()
        {
            string chat = "70001";
            MsgRoamTaskDao.Instance.CreateTask(chat, new MsgRoamTask { taskId = 1000, userId = chat, startSeqNo = 10, endSeqNo = 80 });
            MsgRoamTaskDao.Instance.CreateTask(chat, new MsgRoamTask { taskId = 2000, userId = chat, startSeqNo = 100, endSeqNo = 170 });
            // Of the two tasks for the chat (seq 10–80 and 100–170), the last one is task 2000.
            Assert.Equal(2000, MsgRoamTaskDao.Instance.QueryLastTask(chat).taskId);

            // Returns the changed row count; task 1000 now ends at 60.
            Assert.Equal(1, MsgRoamTaskDao.Instance.UpdateMsgRoamTaskEndSeqNo(chat, 1000, 60));
            // Removes the task that starts at seq 100, leaving only task 1000.
            MsgRoamTaskDao.Instance.DeleteTaskByStartNo(chat, 100);
            MsgRoamTask left = MsgRoamTaskDao.Instance.QueryAllTask(chat).Single();
            Assert.Equal(1000, left.taskId);
            Assert.Equal(60, left.endSeqNo);

            // Returns 1 because one task was left to delete.
            Assert.Equal(1, MsgRoamTaskDao.Instance.DeleteTaskAll(chat));
            Assert.Empty(MsgRoamTaskDao.Instance.QueryAllTask(chat));
            Assert.False(Monitor.IsEntered(DBSetting.handle_lock));
        }
    }
}
