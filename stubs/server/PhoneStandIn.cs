// Stand-in for the phone app, which sends kinds of chat messages the desktop app only receives (the phone can't be had), a path of the replacement of the chat service's server:
//   stub/phone/send?userId=20002&to=20001|room1&kind=text&text=...[&isReadDel=1]          a text; isReadDel=1 burns it after reading;
//   stub/phone/send?userId=20002&to=...&kind=image[&isReadDel=1]  (POST multipart, file=@a.png)  a picture, stored and served as upload/file stores it (location_x, location_y its size);
//   stub/phone/send?userId=20002&to=...&kind=history&chat=room1|20003[&count=5][&title=...]  a merged chat record: the newest count messages of userId's chat with chat (content the messages as a JSON array, objectId the title);
//   stub/phone/send?userId=20002&to=...&kind=file[&password=...]  (POST multipart, file=@a.txt)  a file (content its address, fileName its name, fileSize its size), with a password as its objectId.
// Each sends the chat message from userId, as any message is delivered, and replies with it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PBMessage;

namespace ImServer
{
    public static class PhoneStandIn
    {
        // the app's kWCMessageType values
        public const int TextType = 1, ImageType = 2, FileType = 7, HistoryType = 10, RemindType = 50, WithdrawType = 51;

        public static void Register(Server server)
        {
            server.Public("stub/phone/send", Send);
        }

        private static object Send(Request r)
        {
            User from = r.Store.FindUser(r.Need("userId")) ?? throw new ApiError(1040305, "no such user");
            string to = r.Need("to");
            bool group = IsRoom(r, from.userId, to);
            ChatMessage sent = null;
            Action<ChatMessage> fill = m =>
            {
                m.isReadDel = r["isReadDel"] == "1";
                sent = m;
            };
            switch (r.Need("kind"))
            {
                case "text":
                    VoteApi.SendAs(r.Server, from.userId, to, group, TextType, r.Need("text"), null, null, fill);
                    break;
                case "image":
                    Size size;
                    try
                    {
                        using (Image image = Image.FromStream(new MemoryStream(Upload(r).Data)))
                        {
                            size = image.Size;
                        }
                    }
                    catch (ArgumentException)
                    {
                        throw new ApiError(1010101, "file is not a picture");
                    }
                    VoteApi.SendAs(r.Server, from.userId, to, group, ImageType, Served(r), null, r.File.Name, fill + (m =>
                    {
                        m.location_x = size.Width;
                        m.location_y = size.Height;
                        m.fileSize = r.File.Data.Length;
                    }));
                    break;
                case "file":
                    Upload(r);
                    VoteApi.SendAs(r.Server, from.userId, to, group, FileType, Served(r), r["password"], r.File.Name, fill + (m => m.fileSize = r.File.Data.Length));
                    if (group)
                    {
                        NetDiskApi.OnGroupFile(r.Server, sent, to);
                    }
                    break;
                case "history":
                    string chat = r.Need("chat");
                    JArray record = Record(r, from.userId, chat, int.TryParse(r["count"], out int n) && n > 0 ? n : 5);
                    string title = r["title"] ?? (r.Store.FindRoom(chat)?.name ?? from.nickname + "和" + (r.Store.FindUser(chat)?.nickname ?? chat)) + "的聊天记录";
                    VoteApi.SendAs(r.Server, from.userId, to, group, HistoryType, record.ToString(Formatting.None), title, null, fill);
                    break;
                default:
                    throw new ApiError(1010101, "kind is text, image, file or history");
            }
            return MessageApi.ToSeqMessage(sent);
        }

        /// <summary>Whether to is a room that userId is in (else a user); neither is an error.</summary>
        internal static bool IsRoom(Request r, string userId, string to)
        {
            bool group = r.Store.FindRoom(to) != null;
            if (group ? r.Store.FindRoom(to).FindMember(userId) == null : r.Store.FindUser(to) == null)
            {
                throw new ApiError(1040303, "no such group of this user, or no such contact");
            }
            return group;
        }

        private static UploadedFile Upload(Request r)
        {
            if (r.File == null || r.File.Data.Length == 0)
            {
                throw new ApiError(1010101, "missing parameter file");
            }
            return r.File;
        }

        // The file's address, stored as upload/file stores it.
        private static string Served(Request r)
        {
            return FileApi.Url(r, r.Store.SaveFile(r.File.Name, r.File.Data));
        }

        // The newest count messages userId sees in its chat with chat (a room or a user), oldest first, as the app's
        // messages: the ones with content of their own, not recalled, not burnt after reading, not encrypted.
        private static JArray Record(Request r, string userId, string chat, int count)
        {
            bool group = IsRoom(r, userId, chat);
            lock (r.Store.Sync)
            {
                r.Store.Conversations.TryGetValue(Store.ConversationKey(userId, chat, group), out Conversation conversation);
                List<ChatMessage> messages = conversation?.Messages ?? new List<ChatMessage>();
                var recalled = new HashSet<string>(messages.Where(m => m.type == WithdrawType).Select(m => m.content));
                List<ChatMessage> picked = messages
                    .Where(m => m.type > 0 && m.type < RemindType && !m.isReadDel && !m.isEncrypt && !recalled.Contains(m.messageHead?.messageId) && !r.Store.IsDeleted(userId, m.messageHead?.messageId))
                    .OrderBy(m => m.timeSend).ToList();
                if (picked.Count == 0)
                {
                    throw new ApiError(1040301, "no messages in this chat to merge");
                }
                return new JArray(picked.Skip(Math.Max(0, picked.Count - count)).Select(m => JObject.FromObject(MessageApi.ToSeqMessage(m))));
            }
        }
    }
}
