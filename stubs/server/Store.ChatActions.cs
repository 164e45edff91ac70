// Replacement of the chat service's server: what users keep of chat messages (collected messages and stickers, courseware made of their messages) and the messages they deleted from their history (for themselves, or for everyone).
using System.Collections.Generic;
using System.Linq;
using PBMessage;

namespace ImServer
{
    /// <summary>A collected message (isExpression: a sticker).</summary>
    public class Collected
    {
        public string emojiId;
        public string msgId;
        public int type;
        public string url;
        public string fileName;
        public long fileSize;
        public int timeLen;
        public int isExpression;
        public long createTime;
    }

    public class Course
    {
        public string courseId;
        public string userId;
        public string courseName;
        public string roomJid;
        public List<string> messageIds;
        public long createTime;
    }

    public partial class Store
    {
        /// <summary>Collected messages by user, oldest first.</summary>
        public readonly Dictionary<string, List<Collected>> Collections = new Dictionary<string, List<Collected>>();
        public readonly List<Course> Courses = new List<Course>();
        /// <summary>Message ids each user deleted from their own history; "" holds the ones deleted for everyone.</summary>
        private readonly Dictionary<string, HashSet<string>> deletedMessages = new Dictionary<string, HashSet<string>>();

        /// <summary>Collects item for userId; a message collected before (as the same kind) is kept once.</summary>
        public Collected Collect(string userId, Collected item)
        {
            lock (Sync)
            {
                if (!Collections.TryGetValue(userId, out List<Collected> list))
                {
                    Collections[userId] = list = new List<Collected>();
                }
                Collected old = list.FirstOrDefault(c => c.msgId == item.msgId && c.isExpression == item.isExpression);
                if (old != null)
                {
                    return old;
                }
                item.emojiId = NewId();
                list.Add(item);
                return item;
            }
        }

        /// <summary>Hides messageId from userId's history, or from everyone's (userId "").</summary>
        public void DeleteMessage(string userId, string messageId)
        {
            lock (Sync)
            {
                if (!deletedMessages.TryGetValue(userId, out HashSet<string> ids))
                {
                    deletedMessages[userId] = ids = new HashSet<string>();
                }
                ids.Add(messageId);
            }
        }

        /// <summary>The message was deleted from userId's history (by the user, or for everyone).</summary>
        public bool IsDeleted(string userId, string messageId) => Locked(() =>
            deletedMessages.Any(p => (p.Key == "" || p.Key == userId) && p.Value.Contains(messageId)));

        /// <summary>The first stored message that matches, of a conversation the user is in (a room's member, a single chat's side), or null.</summary>
        public ChatMessage FindMessage(string userId, System.Func<ChatMessage, bool> match) => Locked(() =>
            Conversations.Where(c => c.Key.StartsWith("g:") ? FindRoom(c.Key.Substring(2))?.FindMember(userId) != null : c.Key.Substring(2).Split('|').Contains(userId))
                .SelectMany(c => c.Value.Messages).FirstOrDefault(match));

        /// <summary>Forgets the uploaded file served at path; true when there was one.</summary>
        public bool DeleteFile(string servedPath)
        {
            lock (Sync)
            {
                if (!Files.TryGetValue(servedPath, out string local))
                {
                    return false;
                }
                Files.Remove(servedPath);
                System.IO.File.Delete(local);
                return true;
            }
        }
    }
}
