/*
 * Finds the latest DH public key for a friend or group by user id. It checks a static cache first,
 * then the stored friend record, then the newest saved public key record for the signed-in
 * account. A key found in either store is added to the cache; an empty result is not, so that
 * lookup runs again on the next call.
 */
using System.Collections.Generic;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;

namespace WinFrmTalk.Communicate
{
    class PublicKeyManager
    {
        private static PublicKeyManager _instance;
        PublicKeyManager()
        {
        }

        public static PublicKeyManager Instance => _instance ?? (_instance = new PublicKeyManager());


        public string GetFriendLastPublicKey(string userId,int isGroup)
        {
            
            // The cache is keyed by user id alone, so isGroup does not affect a cache hit, and
            // nothing in this class replaces or removes an entry once added.
            if (cachekeys.ContainsKey(userId))
            {
                return cachekeys[userId];
            }
            var friend = new Friend { UserId = userId,IsGroup = isGroup };
            friend = friend.GetByUserId();
            if (!UIUtils.IsNull(friend.DhPublicKey))
            {
                cachekeys.Add(userId, friend.DhPublicKey);
               
                return friend.DhPublicKey;
            }

            var publicKey=  WinFrmTalk.Model.dao.FriendPublicKeyDao.Instance.GetLastPublicKey(Applicate.MyAccount.userId, userId);
            if (publicKey != null)
            {
                cachekeys.Add(userId, publicKey.publicKey);
                return publicKey.publicKey;
            }

            return string.Empty;

        }


        static Dictionary<string,string> cachekeys = new Dictionary<string, string>();
        
        
    }
}
