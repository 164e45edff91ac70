using WinFrmTalk.Controls;
using WinFrmTalk.Model;

namespace WinFrmTalk
{
    /// <summary>
    /// Live signals (from the server's liveRoom paths): RoomLiveStart into a group keeps the group's live
    /// card (LiveRoomNotice.lives, by the group's room id: fileName), RoomLiveStop in the group drops it;
    /// RoomLiveStop / RoomLiveForceStop in a live's own chat end it for its open windows. Each is then
    /// announced on the UI thread as "room_live_state" (the chat's banner and FrmLive follow it).
    /// </summary>
    public static partial class ChatMessageManager
    {
        static partial void OnLiveMessage(MessageObject msg, ref bool handled)
        {
            if (msg.type != kWCMessageType.RoomLiveStart && msg.type != kWCMessageType.RoomLiveStop && msg.type != kWCMessageType.RoomLiveForceStop)
            {
                return;
            }
            handled = true;
            Applicate.SyncMainContext.Post(_ =>
            {
                string group = msg.fileName;
                if (!UIUtils.IsNull(group))
                {
                    LiveCardBean card = LiveRoomNotice.ExistRoomLive(group);
                    if (msg.type == kWCMessageType.RoomLiveStart)
                    {
                        LiveRoomNotice.lives[group] = new LiveCardBean { liveRoomId = group, roomId = msg.objectId, userId = msg.fromUserId, nickName = msg.content, status = 1 };
                    }
                    else if (card != null && (card.roomId == msg.objectId || UIUtils.IsNull(card.roomId)))
                    {
                        LiveRoomNotice.lives.Remove(group);
                    }
                }
                Messenger.Default.Send(msg, "room_live_state");
            }, null);
        }
    }
}
