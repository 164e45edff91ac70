using WinFrmTalk.Model;

namespace WinFrmTalk
{
    /// <summary>
    /// Contacts: a contact card sent into a chat, and the friend signals the profile card sends to
    /// the other user (friends at once, a friend request, blacklisted), which their client turns
    /// into its contact state. Signals are not kept in a chat.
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
        }

        private static void SendFriendSignal(Friend friend, kWCMessageType type)
        {
            MessageObject signal = GetMessageObject(friend);
            signal.type = type;
            mSocketCore.SendChat(ToChatMessage(signal));
        }
    }
}
