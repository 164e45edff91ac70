using System;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;

namespace WinFrmTalk
{
    /// <summary>
    /// Location: a position sent into a chat (the location bubble reads location_x latitude,
    /// location_y longitude, objectId the address and content the map picture's address) and the
    /// invitation to share live positions (content the share's id, which FrmLocateShare opens).
    /// </summary>
    public static partial class ChatMessageManager
    {
        /// <summary>isSend: send it now; isSave: keep it in the chat (the toolbar keeps it, shows it, then sends it).</summary>
        public static MessageObject SendLocationMessage(Friend friend, double lng, double lat, string address, bool isSend, bool isSave)
        {
            MessageObject msg = GetMessageObject(friend);
            msg.type = kWCMessageType.Location;
            msg.location_x = lat;
            msg.location_y = lng;
            msg.objectId = address;
            msg.content = LocationHelper.Instance.GetLocateImageUrl(lat, lng);
            Deliver(msg, isSend, isSave);
            return msg;
        }

        /// <summary>Invites friend to share positions: kept in the chat and sent; content is the new share's id.</summary>
        public static MessageObject SendAskLocateMsg(Friend friend)
        {
            MessageObject msg = GetMessageObject(friend);
            msg.type = kWCMessageType.LocationShare;
            msg.content = Guid.NewGuid().ToString("N");
            Deliver(msg, true, true);
            return msg;
        }
    }
}
