/*
 * Keeps an in-memory map of each user's role per room, filled lazily from the room-member store
 * through the single shared instance; GetUserRole reads the map first and writes any store result
 * back through ChacheRole.
 */
using System.Collections.Generic;
using WinFrmTalk.Model;

namespace WinFrmTalk.Dictionarys
{
    /// <summary>
    /// 成员角色缓存
    /// </summary>
    internal class MemberRoleDictionary
    {
        private Dictionary<string, int> cache;
        private static readonly MemberRoleDictionary instance;

        static MemberRoleDictionary()
        {
            instance = new MemberRoleDictionary();
        }
        private MemberRoleDictionary()
        {
            cache = new Dictionary<string, int>(16);
        }
        /// <summary>
        /// 单例实例
        /// </summary>
        public static MemberRoleDictionary Instance
        {
            get { return instance; }
        }
        /// <summary>
        /// 缓存用户ID和角色
        /// </summary>
        public int ChacheRole(string userId,string roomId,int role)
        {
            // The key is the room ID followed by the user ID, so room "r9" and user "u1" give
            // "r9u1"; GetUserRole builds it the same way.
            string key= roomId + userId;
            if (cache.ContainsKey(key))
            {
                cache[key] = role;
            }
            else
            {
                cache.Add(key, role);
            }
            return role;
        }
        public int GetUserRole(string userId, string roomId)
        {
            string key= roomId + userId;
            if (cache.ContainsKey(key))
            {
                return cache[key];
            }
            // With no room ID, nothing is looked up or cached and 0 is returned.
            if (!string.IsNullOrEmpty(roomId))
            {
                var member = RoomMemberDao.Instance.GetRoomMemberById(roomId,userId);
                if (member != null)
                {
                    return this.ChacheRole(userId, roomId, member.role);
                }
                else
                {
                    // A user missing from the room is cached as role 0, so later calls skip the
                    // store.
                    return this.ChacheRole(userId,roomId,0);
                }
            }
            else
            {
                return 0;
            }
        }
    }
}
