using System.Collections.Generic;
using WinFrmTalk.Meeting;
using WinFrmTalk.Model;

namespace WinFrmTalk
{
    /// <summary>
    /// The call, meeting and walkie-talkie messages. Each goes out on the socket like any other
    /// message (Deliver, as SendMessage does); the kinds the chat shows (call records, busy line,
    /// meeting share) are also kept in the chat, the signals (kinds from 200 on) are not.
    /// Field use: objectId the meeting id (busy line: the server's meeting type code),
    /// fileName the meeting's room id, fileSize the MeetType of a share bubble, timeLen a call's
    /// length in seconds (cancel: 1 rejected, -1 no answer in time, 0 cancelled).
    /// Received, they are routed (OnMeetMessage): asks and invitations to MeetingManager.ReceiveMessage,
    /// the server's receipt of this user's own ask to MeetingManager.ReceiptMessage (both on the UI
    /// thread); Messenger tokens: "update_meeting_message" (a call's keep-alive, cancel, busy line
    /// and end, and the walkie-talkie's signals, this user's own included), "meet_control_msg" (the
    /// meeting room's member and host signals), "meet_normal_chat_msg" (a text in the meeting room
    /// Applicate.MeetId), "room_meeting" (the jid of a group whose meeting started or ended).
    /// </summary>
    public static partial class ChatMessageManager
    {
        /// <summary>An ask or invitation older than this (kept while offline) no longer rings.</summary>
        private const double AskLifetime = 60;

        /// <summary>The running meeting of each group (its open signal: objectId the meeting, type its kind), by the group's jid.</summary>
        private static readonly Dictionary<string, MessageObject> roomMeetings = new Dictionary<string, MessageObject>();

        /// <summary>
        /// The running meeting of a group for its banner: the meeting id and the banner's kind
        /// (1 voice, 2 video, 4 walkie-talkie); null when none runs.
        /// </summary>
        internal static (string MeetId, int Kind)? GetRoomMeeting(string jid)
        {
            lock (roomMeetings)
            {
                if (jid == null || !roomMeetings.TryGetValue(jid, out MessageObject open))
                {
                    return null;
                }
                int kind = open.type == kWCMessageType.AudioMeetingGroupOpen ? 1 : open.type == kWCMessageType.TalkMeetingGroupOpen ? 4 : 2;
                return (open.objectId, kind);
            }
        }

        static partial void OnMeetMessage(MessageObject msg, ref bool handled)
        {
            string jid = msg.ChatJid;
            switch (msg.type)
            {
                case kWCMessageType.Text:
                    if (msg.isGroup == 1 && !UIUtils.IsNull(Applicate.MeetId) && jid == Applicate.MeetId)
                    {
                        handled = true;
                        Announce(msg, "meet_normal_chat_msg");
                    }
                    return;
                case kWCMessageType.MeetMemberJoin:
                case kWCMessageType.MeetMemberExit:
                case kWCMessageType.MeetMemberRole:
                case kWCMessageType.MeetMemberAudio:
                case kWCMessageType.MeetMemberCamera:
                case kWCMessageType.MeetMemberListAudio:
                case kWCMessageType.MeetRequestAudio:
                case kWCMessageType.MeetRequestCamera:
                case kWCMessageType.MeetClose:
                    handled = true;
                    Announce(msg, "meet_control_msg");
                    return;
                case kWCMessageType.AudioMeetingGroupOpen:
                case kWCMessageType.VideoMeetingGroupOpen:
                case kWCMessageType.TalkMeetingGroupOpen:
                    handled = true;
                    lock (roomMeetings)
                    {
                        roomMeetings[jid] = msg;
                    }
                    Announce(jid, "room_meeting");
                    return;
                case kWCMessageType.MeetAdvance:
                case kWCMessageType.MeetAdvanceTip:
                case kWCMessageType.MeetAdvanceCancel:
                    // a scheduled meeting's notice: the notice account's chat is one of the recent chats
                    if (msg.GetFriend()?.Status != (int)FriendStatus.FRIEND_STATUS_NORMAL)
                    {
                        new Friend { UserId = jid, NickName = msg.fromUserName, Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
                    }
                    return;
                case kWCMessageType.AudioChatAsk:
                case kWCMessageType.VideoChatAsk:
                case kWCMessageType.ScreenMeetAsk:
                case kWCMessageType.AudioMeetingInvite:
                case kWCMessageType.VideoMeetingInvite:
                case kWCMessageType.TalkMeetingInvite:
                case kWCMessageType.ScreenMeetOpen:
                case kWCMessageType.TYPE_IS_MU_CONNECT_LIVE:
                    handled = true;
                    if (TimeUtils.CurrentTimeDouble() - msg.timeSend < AskLifetime)
                    {
                        Applicate.SyncMainContext.Post(_ => MeetingManager.Instance.ReceiveMessage(msg), null);
                    }
                    return;
                case kWCMessageType.PhoneCalling:
                case kWCMessageType.TYPE_TALK_JOIN:
                case kWCMessageType.TYPE_TALK_LEFT:
                case kWCMessageType.TYPE_TALK_REQUEST:
                case kWCMessageType.TYPE_TALK_RELEASE:
                case kWCMessageType.TYPE_TALK_ONLINE:
                    handled = true;
                    Announce(msg, "update_meeting_message");
                    return;
                case kWCMessageType.AudioChatCancel:
                case kWCMessageType.VideoChatCancel:
                case kWCMessageType.ScreenMeetCancel:
                case kWCMessageType.AudioChatEnd:
                case kWCMessageType.VideoChatEnd:
                case kWCMessageType.ScreenMeetEnd:
                case kWCMessageType.AudioMeetingSetSpeaker:
                case kWCMessageType.TYPE_TALK_END:
                    if (msg.isGroup == 0)
                    {
                        // a call's record: kept in the chat, and told to the call's windows
                        Announce(msg, "update_meeting_message");
                    }
                    else if (msg.GetFriend() == null)
                    {
                        // the walkie-talkie's room ended
                        handled = true;
                        Announce(msg, "update_meeting_message");
                    }
                    else
                    {
                        // a group's meeting ended: kept in the group's chat, its banner goes
                        lock (roomMeetings)
                        {
                            if (roomMeetings.TryGetValue(jid, out MessageObject open) && open.objectId == msg.objectId)
                            {
                                roomMeetings.Remove(jid);
                            }
                        }
                        Announce(jid, "room_meeting");
                    }
                    return;
            }
        }

        /// <summary>The server took this user's ask: the call's window opens (MeetingManager.ReceiptMessage).</summary>
        static partial void OnMeetReceipt(MessageObject msg)
        {
            switch (msg.type)
            {
                case kWCMessageType.AudioChatAsk:
                case kWCMessageType.VideoChatAsk:
                case kWCMessageType.AudioMeetingGroupOpen:
                case kWCMessageType.VideoMeetingGroupOpen:
                case kWCMessageType.TalkMeetingGroupOpen:
                    Applicate.SyncMainContext.Post(_ => MeetingManager.Instance.ReceiptMessage(msg), null);
                    break;
            }
        }

        /// <summary>Asks friend for a one-to-one call (AudioChatAsk, VideoChatAsk or ScreenMeetAsk).</summary>
        public static MessageObject SendAskMeetMessage(Friend friend, MeetType type)
        {
            kWCMessageType kind = type == MeetType.voice || type == MeetType.tell ? kWCMessageType.AudioChatAsk
                : type == MeetType.screen ? kWCMessageType.ScreenMeetAsk : kWCMessageType.VideoChatAsk;
            return SendMeetMessage(friend, kind, MeetKindText(type), Applicate.MyAccount.userId);
        }

        /// <summary>Tells a caller that this user is in another call (a busy-line record, objectId the type code).</summary>
        public static MessageObject SendBusyMeetMessage(Friend friend, MeetType type)
        {
            return SendMeetMessage(friend, kWCMessageType.AudioMeetingSetSpeaker, "对方忙线中", ServerTypeCode(type).ToString());
        }

        /// <summary>Cancels an unanswered call: status 1 rejected, -1 no answer in time, 0 cancelled by the caller.</summary>
        public static MessageObject SendCancelMeetMessage(Friend friend, MeetType type, int status)
        {
            kWCMessageType kind = type == MeetType.screen ? kWCMessageType.ScreenMeetCancel
                : type == MeetType.video || type == MeetType.class_video ? kWCMessageType.VideoChatCancel : kWCMessageType.AudioChatCancel;
            MessageObject msg = BuildMeetMessage(friend, kind, status == 1 ? "已拒绝" : status == -1 ? "超时未接听" : "已取消", null);
            msg.timeLen = status;
            Deliver(msg, true, true);
            return msg;
        }

        /// <summary>Ends a call of seconds length (AudioChatEnd, VideoChatEnd, ScreenMeetEnd or TYPE_TALK_END).</summary>
        public static MessageObject SendEndMeetMessage(Friend friend, MeetType type, int seconds)
        {
            MessageObject msg = BuildMeetMessage(friend, EndKind(type), "结束了" + MeetKindText(type) + ":" + TimeUtils.FromatCountdown(seconds), null);
            msg.timeLen = seconds;
            Deliver(msg, true, true);
            return msg;
        }

        /// <summary>Tells a group that its meeting ended.</summary>
        public static MessageObject SendGroupEndMeetMessage(Friend friend, MeetType type)
        {
            return SendMeetMessage(friend, EndKind(type), MeetKindText(type, false) + "已结束", friend.UserId);
        }

        /// <summary>Invites friend into the meeting meetId held in room roomId (objectId meetId, fileName roomId).</summary>
        public static MessageObject SendInvateGroupMeeting(Friend friend, MeetType type, string roomId, string meetId)
        {
            kWCMessageType kind;
            switch (type)
            {
                case MeetType.voice: kind = kWCMessageType.AudioMeetingInvite; break;
                case MeetType.tell: kind = kWCMessageType.TalkMeetingInvite; break;
                case MeetType.class_video: kind = kWCMessageType.TYPE_IS_MU_CONNECT_LIVE; break;
                case MeetType.screen: kind = kWCMessageType.ScreenMeetOpen; break;
                default: kind = kWCMessageType.VideoMeetingInvite; break;
            }
            MessageObject msg = BuildMeetMessage(friend, kind, "邀请你加入" + MeetKindText(type, false), meetId);
            msg.fileName = roomId;
            Deliver(msg, true, false);
            return msg;
        }

        /// <summary>
        /// The meeting card (MeetingGroupShare) of meeting meetId: content its title, fileName its
        /// room, fileSize its MeetType. Sent to friend when there is one and isSend; else only built
        /// (to be forwarded).
        /// </summary>
        public static MessageObject SendMeetShareBubble(Friend friend, string roomId, string meetId, string title, MeetType type, bool isSend = true)
        {
            MessageObject msg = BuildMeetMessage(friend, kWCMessageType.MeetingGroupShare, title, meetId);
            msg.fileName = roomId;
            msg.fileSize = (int)type;
            if (friend != null && isSend)
            {
                Deliver(msg, true, true);
            }
            return msg;
        }

        /// <summary>The keep-alive of a running one-to-one call (PhoneCalling); the first one also tells the caller the call was answered.</summary>
        public static MessageObject SendMeetPingMessage(Friend friend)
        {
            return SendMeetMessage(friend, kWCMessageType.PhoneCalling, "", Applicate.MyAccount.userId);
        }

        /// <summary>Walkie-talkie: this user joined the meeting (friend: the meeting's room).</summary>
        public static MessageObject SendTalkJoinMsg(Friend friend, string content = null)
        {
            return SendMeetMessage(friend, kWCMessageType.TYPE_TALK_JOIN, content, friend.UserId);
        }

        /// <summary>Walkie-talkie: this user is still in the meeting (answer to a join, and the speaker's keep-alive).</summary>
        public static MessageObject SendTalkOnlineMsg(Friend friend, string content = null)
        {
            return SendMeetMessage(friend, kWCMessageType.TYPE_TALK_ONLINE, content, friend.UserId);
        }

        /// <summary>Walkie-talkie: this user takes the floor.</summary>
        public static MessageObject SendTalkRequestMsg(Friend friend, string content = null)
        {
            return SendMeetMessage(friend, kWCMessageType.TYPE_TALK_REQUEST, content, friend.UserId);
        }

        /// <summary>Walkie-talkie: this user gives the floor back.</summary>
        public static MessageObject SendTalkReleaseMsg(Friend friend, string content = null)
        {
            return SendMeetMessage(friend, kWCMessageType.TYPE_TALK_RELEASE, content, friend.UserId);
        }

        /// <summary>Walkie-talkie: this user left the meeting.</summary>
        public static MessageObject SendTalkExitMsg(Friend friend)
        {
            return SendMeetMessage(friend, kWCMessageType.TYPE_TALK_LEFT, null, friend.UserId);
        }

        /// <summary>The server's meeting type code: video 1, voice 2, walkie-talkie 3, class 4, screen 5.</summary>
        private static int ServerTypeCode(MeetType type)
        {
            switch (type)
            {
                case MeetType.voice: return 2;
                case MeetType.tell: return 3;
                case MeetType.class_video: return 4;
                case MeetType.screen: return 5;
                default: return 1;
            }
        }

        private static kWCMessageType EndKind(MeetType type)
        {
            switch (type)
            {
                case MeetType.voice: return kWCMessageType.AudioChatEnd;
                case MeetType.tell: return kWCMessageType.TYPE_TALK_END;
                case MeetType.screen: return kWCMessageType.ScreenMeetEnd;
                default: return kWCMessageType.VideoChatEnd;
            }
        }

        /// <summary>The kind's name: a one-to-one call ("语音通话") or a meeting ("语音会议").</summary>
        private static string MeetKindText(MeetType type, bool call = true)
        {
            switch (type)
            {
                case MeetType.voice: return call ? "语音通话" : "语音会议";
                case MeetType.tell: return "对讲机";
                case MeetType.class_video: return "视频课堂";
                case MeetType.screen: return "屏幕共享";
                default: return call ? "视频通话" : "视频会议";
            }
        }

        private static MessageObject BuildMeetMessage(Friend friend, kWCMessageType type, string content, string objectId)
        {
            MessageObject msg = GetMessageObject(friend);
            msg.type = type;
            msg.content = content ?? "";
            msg.objectId = objectId;
            return msg;
        }

        /// <summary>
        /// Sends a meeting message; the chat keeps it only when it is a kind the chat shows. The
        /// walkie-talkie's own signals are also told to its window, as the room's other members get
        /// them (the window counts itself in, and keeps its own turn alive).
        /// </summary>
        private static MessageObject SendMeetMessage(Friend friend, kWCMessageType type, string content, string objectId)
        {
            MessageObject msg = BuildMeetMessage(friend, type, content, objectId);
            Deliver(msg, true, msg.IsVisibleMsg());
            if (type >= kWCMessageType.TYPE_TALK_JOIN && type <= kWCMessageType.TYPE_TALK_ONLINE)
            {
                Announce(msg, "update_meeting_message");
            }
            return msg;
        }
    }
}
