// Replacement of the chat service's server: what a user does with chat messages: collect one or keep a picture as a sticker (user/collect/add), delete messages from the history (tigase/deleteMsg: delete=1 for the caller, 2 for everyone, the sender's own only), make courseware of the caller's own messages (user/course/add), and delete the uploaded file of a burnt (read-and-burn) message (upload/delete).
using System;
using System.Linq;
using PBMessage;

namespace ImServer
{
    public static class ChatActionsApi
    {
        public static void Register(Server server)
        {
            server.Route("user/collect/add", Collect);
            server.Route("tigase/deleteMsg", DeleteMessages);
            server.Route("user/course/add", AddCourse);
            server.Route("upload/delete", DeleteUpload);
        }

        private static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        private static int Int(Request r, string key) => int.TryParse(r[key], out int n) ? n : 0;

        // messageId, type, content (the text or the file's address), fileName, fileSize, timeLen;
        // isExpression=1 keeps a picture (Image 2, Gif 5) as a sticker.
        private static object Collect(Request r)
        {
            var item = new Collected
            {
                msgId = r.Need("messageId"), type = Int(r, "type"), url = r.Need("content"), fileName = r["fileName"] ?? "",
                fileSize = long.TryParse(r["fileSize"], out long size) ? size : 0, timeLen = Int(r, "timeLen"),
                isExpression = r["isExpression"] == "1" ? 1 : 0, createTime = Now
            };
            if (item.isExpression == 1 && item.type != 2 && item.type != 5)
            {
                throw new ApiError(1010101, "only a picture can be a sticker");
            }
            return new { emojiId = r.Store.Collect(r.UserId, item).emojiId };
        }

        // messageId: one id or several ("a,b"); delete=1 hides them from the caller's history, 2
        // from everyone's (only messages the caller sent). Ids this server never relayed to the
        // caller are left.
        private static object DeleteMessages(Request r)
        {
            bool everyone = r["delete"] == "2";
            foreach (string id in r.Need("messageId").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                ChatMessage message = r.Store.FindMessage(r.UserId, m => m.messageHead?.messageId == id);
                if (message == null)
                {
                    continue;
                }
                if (everyone && message.fromUserId != r.UserId)
                {
                    throw new ApiError(1040102, "only the sender deletes a message for everyone");
                }
                r.Store.DeleteMessage(everyone ? "" : r.UserId, id);
            }
            return null;
        }

        // courseName; roomJid (the group, "0" in a single chat); messageIds "a,b": the caller's own.
        private static object AddCourse(Request r)
        {
            var course = new Course
            {
                courseId = Store.NewId(), userId = r.UserId, courseName = r.Need("courseName"), roomJid = r["roomJid"] ?? "0",
                messageIds = r.Need("messageIds").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList(), createTime = Now
            };
            if (course.messageIds.Any(id => r.Store.FindMessage(r.UserId, m => m.messageHead?.messageId == id && m.fromUserId == r.UserId) == null))
            {
                throw new ApiError(1010101, "a courseware holds the caller's own messages only");
            }
            lock (r.Store.Sync)
            {
                r.Store.Courses.Add(course);
            }
            return new { courseId = course.courseId };
        }

        // url: the address of a read-and-burn message's file in one of the caller's chats.
        private static object DeleteUpload(Request r)
        {
            string url = r.Need("url");
            if (r.Store.FindMessage(r.UserId, m => m.isReadDel && m.content == url) == null)
            {
                throw new ApiError(1040102, "not the file of a burnt message of yours");
            }
            string path = Uri.UnescapeDataString(new Uri(url).AbsolutePath).TrimStart('/');
            if (!r.Store.DeleteFile(path))
            {
                throw new ApiError(404, "not found");
            }
            return null;
        }
    }
}
