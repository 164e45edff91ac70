using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;

namespace WinFrmTalk
{
    /// <summary>
    /// Contacts: a contact card sent into a chat, and the friend signals the profile card sends to
    /// the other user (friends at once, a friend request, blacklisted), which their client turns
    /// into its contact state. Becoming friends leaves a tip in the chat on both sides; the other
    /// signals are not kept in a chat. Messenger tokens (on the UI thread): "ADD_EXISTS_FRIEND" (the
    /// new friend's id), "friend_request" (the asker's id), "add_blacklist" (the Friend).
    /// </summary>
    public static partial class ChatMessageManager
    {
        /// <summary>A card of the user card sent to friend: objectId the card's user id, content its name (as the card bubble reads them).</summary>
        public static MessageObject SendCardMessage(Friend friend, Friend card, bool isSend)
        {
            MessageObject msg = GetMessageObject(friend);
            msg.type = kWCMessageType.Card;
            msg.objectId = card.UserId;
            msg.content = card.NickName;
            Deliver(msg, isSend, true);
            return msg;
        }

        /// <summary>Tells friend that the two are now friends (friends/attention/add answered type 2 or 4).</summary>
        public static void SendBecomeFriendMsg(Friend friend)
        {
            SendFriendSignal(friend, kWCMessageType.BecomeFriend);
            MessageObject tip = GetMessageObject(friend);
            tip.type = kWCMessageType.Remind;
            tip.content = string.Format(LanguageXmlUtils.GetValue("you_added_friend", "你已添加了{0}，现在可以开始聊天了"), friend.GetRemarkName());
            Deliver(tip, false, true);
            Announce(tip, "update_normal_message");
            Announce(friend.UserId, "ADD_EXISTS_FRIEND");
        }

        /// <summary>Asks friend to confirm the friend request (friends/attention/add needs their verification).</summary>
        public static void SendHelloFriendMsg(Friend friend)
        {
            SendFriendSignal(friend, kWCMessageType.HelloFriend);
        }

        /// <summary>Tells friend that the signed-in user put them on the blacklist (friends/blacklist/add).</summary>
        public static void SendBlockfriend(Friend friend)
        {
            SendFriendSignal(friend, kWCMessageType.BlockFriend);
            SetStatus(friend, (int)FriendStatus.FRIEND_STATUS_BLACK);
        }

        /// <summary>
        /// A friend signal from another user: friends now (the sender is stored as a friend and
        /// the signal becomes a tip of the chat), a request (the contacts show it), or blacklisted
        /// by them (the sender is no longer a contact here).
        /// </summary>
        static partial void OnFriendMessage(MessageObject msg, ref bool handled)
        {
            if (msg.isMySend2 || msg.isGroup == 1)
            {
                return;
            }
            Friend sender = FriendDao.Instance.GetByUserId(msg.fromUserId) ?? new Friend { UserId = msg.fromUserId, NickName = msg.fromUserName };
            switch (msg.type)
            {
                case kWCMessageType.BecomeFriend:
                    SetStatus(sender, (int)FriendStatus.FRIEND_STATUS_NORMAL);
                    Announce(sender.UserId, "ADD_EXISTS_FRIEND");
                    // kept as a tip: the pipeline stores it in the chat and shows the chat
                    msg.type = kWCMessageType.Remind;
                    msg.content = string.Format(LanguageXmlUtils.GetValue("friend_added_you", "{0}已添加你为好友，现在可以开始聊天了"), sender.GetRemarkName());
                    break;
                case kWCMessageType.HelloFriend:
                    Announce(msg.fromUserId, "friend_request");
                    handled = true;
                    break;
                case kWCMessageType.BlockFriend:
                    // 19: the other side blacklisted this user (as the profile card reads it)
                    SetStatus(sender, 19);
                    handled = true;
                    break;
            }
        }

        private static void SetStatus(Friend friend, int status)
        {
            friend.Status = status;
            friend.IsGroup = 0;
            friend.InsertAuto();
            if (status != (int)FriendStatus.FRIEND_STATUS_NORMAL)
            {
                Announce(friend, "add_blacklist");
            }
        }

        private static void SendFriendSignal(Friend friend, kWCMessageType type)
        {
            MessageObject signal = GetMessageObject(friend);
            signal.type = type;
            mSocketCore.SendChat(ToChatMessage(signal));
        }
    }
}
