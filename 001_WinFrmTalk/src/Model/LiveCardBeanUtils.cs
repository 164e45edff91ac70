/*
 * Extension methods that merge a newly fetched list of live cards into an existing one. Refresh
 * empties the existing list and rebuilds it in the new list's order. A card whose jid matches an
 * old card reuses the old object, updated through RefreshSingle, and any other card is added as it
 * is. Cards whose userId equals the current account's are left out. ToFriend turns a card into a
 * group Friend.
 */
using System.Collections.Generic;

namespace WinFrmTalk.Model
{
    public static class LiveCardBeanUtils
    {
         public static void Refresh(this List<LiveCardBean> liveCards, List<LiveCardBean> newLiveCards)
        {
            if (liveCards == null)
            {
                liveCards = new List<LiveCardBean>();
            }
            //原先的直播卡片
            var oldLiveCards = new List<LiveCardBean>();
            // The snapshot is taken before Clear so that matching old objects can still be found
            // and reused.
            oldLiveCards.AddRange(liveCards);
            liveCards.Clear();
            //重新赋值
            for (int i=0;i< newLiveCards.Count;i++)
            {
                // Each new card needs a non-null userId and jid, because Equals is called on them.
                if (!newLiveCards[i].userId.Equals(Applicate.MyAccount.userId))
                {
                    // If several old cards share a jid, Find returns the first one.
                    var find = oldLiveCards.Find((LiveCardBean l) => { return l.jid.Equals(newLiveCards[i].jid); });
                    if (find != null)
                    {
                        find.RefreshSingle(newLiveCards[i]);
                        // Reusing the old instance keeps outside references to it pointing at the
                        // refreshed data.
                        liveCards.Add(find);
                    }
                    else
                    {
                        liveCards.Add(newLiveCards[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Copies seven fields; jid and userId are not copied, so the card keeps its identity.
        /// </summary>
        public static void RefreshSingle(this LiveCardBean liveCard, LiveCardBean newLiveCard)
        {
            liveCard.name = newLiveCard.name;
            liveCard.liveRoomId = newLiveCard.liveRoomId;
            liveCard.nickName = newLiveCard.nickName;
            liveCard.notice = newLiveCard.notice;
            liveCard.numbers = newLiveCard.numbers;
            liveCard.status = newLiveCard.status;
            liveCard.roomId = newLiveCard.roomId;
        }

        /// <summary>
        /// Sets only the jid, nickname, room id and the group flag of 1.
        /// </summary>
        public static Friend ToFriend(this LiveCardBean liveCard)
        {
            var f = new Friend()
            {
                UserId = liveCard.jid,
                NickName = liveCard.nickName,
                RoomId = liveCard.roomId,
                IsGroup = 1
            };
            return f;
        }
    }
}
