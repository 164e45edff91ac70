// Replacement of the chat service's server: the settings' paths: user/update (one's profile), friends/settings and friends/settings/update (a chat's do-not-disturb, pinning and watermark), and the hidden wipe of secret chats: room/chekcPermission, org/cleanFriendsSecretMsg (over the colleagues org/employee/idlist names), org/destroyFlagRoomMsg. stub/wipeAccess?userId=..&password=.. stands in for the administrator who allows a user the wipe.
using System.Linq;

namespace ImServer
{
    public static class SettingsApi
    {
        public static void Register(Server server)
        {
            server.Route("user/update", UpdateUser);
            server.Route("friends/settings", GetChatSettings);
            server.Route("friends/settings/update", UpdateChatSettings);
            server.Route("room/chekcPermission", CheckPermission);
            server.Route("org/cleanFriendsSecretMsg", CleanColleagueChats);
            server.Route("org/destroyFlagRoomMsg", DestroySecretRoomChats);
            server.Public("stub/wipeAccess", GrantWipe);
        }

        // Any of nickname, sex, birthday, description; answers the whole profile.
        private static object UpdateUser(Request r)
        {
            lock (r.Store.Sync)
            {
                User user = r.Store.FindUser(r.UserId);
                Profile p = r.Store.ProfileOf(r.UserId);
                if (r["nickname"] != null)
                {
                    string nickname = r["nickname"].Trim();
                    if (nickname.Length == 0)
                    {
                        throw new ApiError(1010101, "nickname empty");
                    }
                    user.nickname = nickname;
                }
                p.sex = r["sex"] != null ? int.Parse(r["sex"]) : p.sex;
                p.birthday = r["birthday"] != null ? long.Parse(r["birthday"]) : p.birthday;
                p.description = r["description"] ?? p.description;
                return new { userId = user.userId, nickname = user.nickname, p.sex, p.birthday, p.description };
            }
        }

        // The caller's settings of the chat with toUserId, and the watermark toUserId shows the caller.
        private static object GetChatSettings(Request r)
        {
            string peer = r.Need("toUserId");
            lock (r.Store.Sync)
            {
                ChatSettings mine = r.Store.ChatSettingsOf(r.UserId, peer);
                return new { mine.offlineNoPushMsg, mine.openTopChatTime, mine.chatWaterMark, showWaterMark = r.Store.ChatSettingsOf(peer, r.UserId).chatWaterMark };
            }
        }

        // Any of offlineNoPushMsg (0/1), openTopChatTime (0 = not pinned), chatWaterMark (at most 15 characters).
        private static object UpdateChatSettings(Request r)
        {
            string peer = r.Need("toUserId");
            lock (r.Store.Sync)
            {
                if (r.Store.FindUser(r.UserId)?.Friends.ContainsKey(peer) != true)
                {
                    throw new ApiError(1040401, "not a friend");
                }
                ChatSettings s = r.Store.ChatSettingsOf(r.UserId, peer);
                string mark = r["chatWaterMark"]?.Trim();
                if (mark != null && mark.Length > Store.WaterMarkMaxLength)
                {
                    throw new ApiError(1010102, "watermark longer than " + Store.WaterMarkMaxLength);
                }
                s.offlineNoPushMsg = r["offlineNoPushMsg"] != null ? int.Parse(r["offlineNoPushMsg"]) : s.offlineNoPushMsg;
                s.openTopChatTime = r["openTopChatTime"] != null ? long.Parse(r["openTopChatTime"]) : s.openTopChatTime;
                s.chatWaterMark = mark ?? s.chatWaterMark;
                return GetChatSettings(r);
            }
        }

        private static object CheckPermission(Request r)
        {
            lock (r.Store.Sync)
            {
                if (!r.Store.WipePasswords.ContainsKey(r.UserId))
                {
                    throw new ApiError(1010201, "no permission");
                }
                return null;
            }
        }

        private static void CheckPassword(Request r)
        {
            if (!r.Store.WipePasswords.TryGetValue(r.UserId, out string md5) || md5 != r["password"])
            {
                throw new ApiError(1010202, "密码错误");
            }
        }

        // Drops the server's copies of the caller's chats with colleagues.
        private static object CleanColleagueChats(Request r)
        {
            lock (r.Store.Sync)
            {
                CheckPassword(r);
                return r.Store.ColleaguesOf(r.UserId).Sum(id => r.Store.ClearConversation(Store.ConversationKey(r.UserId, id, false)));
            }
        }

        // Drops the server's copies of the chats of the caller's secret (encrypted) groups.
        private static object DestroySecretRoomChats(Request r)
        {
            lock (r.Store.Sync)
            {
                CheckPassword(r);
                return r.Store.RoomsOf(r.UserId).Where(room => room.isSecretGroup == 1 || room.encryptType > 0)
                    .Sum(room => r.Store.ClearConversation(Store.ConversationKey(r.UserId, room.jid, true)));
            }
        }

        private static object GrantWipe(Request r)
        {
            lock (r.Store.Sync)
            {
                User user = r.Store.FindUser(r.Need("userId"));
                if (user == null)
                {
                    throw new ApiError(1040305, "no such user");
                }
                r.Store.WipePasswords[user.userId] = Md5Hex(r.Need("password"));
                return null;
            }
        }

        /// <summary>The password as the client sends it (SecureChatUtil.CiphertextPwd): MD5 of its UTF-8 bytes in lower-case hex.</summary>
        public static string Md5Hex(string password)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                return string.Concat(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(password)).Select(b => b.ToString("x2")));
            }
        }
    }
}
