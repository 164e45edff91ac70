/*
 * Caches display names keyed by room ID plus user ID, resolving misses from the room-member store
 * and then the friend store; GetUserName writes each found name back through ChacheName, and
 * entries with an empty room ID are keyed by the user ID alone.
 */
using System.Collections.Generic;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;

namespace WinFrmTalk.Dictionarys
{
    internal class NicknameDictionary
    {
        private Dictionary<string, string> cache;
        private static readonly NicknameDictionary instance;

        static NicknameDictionary()
        {
            instance = new NicknameDictionary();
        }
        private NicknameDictionary()
        {
            cache = new Dictionary<string, string>(16);
        }
        /// <summary>
        /// 单例实例
        /// </summary>
        public static NicknameDictionary Instance
        {
            get { return instance; }
        }
        /// <summary>
        /// 缓存用户ID和昵称
        /// </summary>
        public string ChacheName(string userId,string name,string roomId="")
        {
            // With the default empty room ID the key is just the user ID, which is where
            // friend-table names are stored.
            string key= roomId+userId;
            if (cache.ContainsKey(key))
            {
                cache[key] = name;
            }
            else
            {
                cache.Add(key, name);
            }
            return name;
        }
        public string GetUserName(string userId, string roomId = "",string def="")
        {
            string key= roomId + userId;
            if (cache.ContainsKey(key))
            {
                return cache[key];
            }
            if (!string.IsNullOrEmpty(roomId))
            {
                // If the member is missing or has no usable name, the method calls itself with an
                // empty room ID, so the name is cached under the user ID only and the room key
                // stays uncached.
                var member = RoomMemberDao.Instance.GetRoomMemberById(roomId,userId);
                if (member != null)
                {
                    // A member counts as present only with a nonzero role or creation time; then a
                    // hidden member shows as "*", else remark name, else card name.
                    if (member.role != 0 || member.createTime!=0)
                    {
                        if(member.IsHidingUser())
                        {
                            return this.ChacheName(userId,"*",roomId);
                        }
                        if (!string.IsNullOrEmpty(member.remarkName))
                        {
                            return this.ChacheName(userId, member.remarkName, roomId);
                        }
                        else if (!string.IsNullOrEmpty(member.cardName))
                        {
                            return this.ChacheName(userId, member.cardName, roomId);
                        }
                    }
                }
                //有可能用户不存在此群聊中，角色返回0，重新从好友表取一次备注名
                return this.GetUserName(userId, "", def);
            }
            else
            {
                //从好友表获取昵称
                var friend = FriendDao.Instance.GetByUserId(userId);
                if (friend != null)
                {
                    if (friend.IsHidingUser())
                    {
                        return this.ChacheName(userId, "*");
                    }
                    // Friend names follow the same order: hidden gives "*", else the remark name,
                    // else the nickname.
                    if (!UIUtils.IsNull(friend.RemarkName))
                    {
                        return this.ChacheName(userId, friend.RemarkName);
                    }
                    else
                    {
                        return this.ChacheName(userId, friend.NickName);
                    }
                }
            }
            // With no friend found, the caller's default is returned uncached, so the next call
            // queries again.
            return def;
        }
    }
}
