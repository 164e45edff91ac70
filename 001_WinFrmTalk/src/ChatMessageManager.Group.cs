using System;
using System.Collections.Generic;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;

namespace WinFrmTalk
{
    /// <summary>
    /// Groups: the server's group signals (RoomMemberJoin, RoomMemberExit, RoomMemberRole,
    /// RoomDismiss, RoomUpdate; fileName the group's id, content the tip) become the local state:
    /// the members in RoomMemberDao, the group contact in FriendDao (made from room/getRoomByJid
    /// when the user joins, removed when the user leaves, is removed, or the group is dismissed),
    /// and the tip kept in the group's chat as a Remind line. A join request (RoomIsVerify) is
    /// kept only by the group's owner and managers. An invitation card (RoomVerityConfirm) asks a
    /// friend into a group (FrmJoinGroup).
    /// Messenger tokens, after the tip's "update_normal_message": "group_members_changed" (the
    /// group's jid: its members, roles or settings changed), "group_removed" (the jid of a group
    /// the user is no longer in).
    /// </summary>
    public static partial class ChatMessageManager
    {
        /// <summary>Sends friend a card that invites them into room (objectId its jid, fileName its id, content its name).</summary>
        public static MessageObject SendRoomInviteCard(Friend friend, Friend room)
        {
            MessageObject msg = GetMessageObject(friend);
            msg.type = kWCMessageType.RoomVerityConfirm;
            msg.objectId = room.UserId;
            msg.fileName = room.RoomId;
            msg.content = room.NickName;
            Deliver(msg, true, true);
            return msg;
        }

        static partial void OnGroupMessage(MessageObject msg, ref bool handled)
        {
            if (msg.isGroup != 1)
            {
                return;
            }
            string jid = msg.ChatJid, roomId = msg.fileName, me = Applicate.MyAccount.userId;
            switch (msg.type)
            {
                case kWCMessageType.RoomIsVerify:
                    int role = FriendDao.Instance.GetByUserId(jid)?.Role ?? 0;
                    handled = role != (int)GroupUserRole.Creator && role != (int)GroupUserRole.Manager;
                    return;
                case kWCMessageType.RoomMemberJoin:
                    var joined = JsonConvert.DeserializeObject<List<RoomMember>>(msg.objectId ?? "[]");
                    bool meJoined = false;
                    foreach (RoomMember member in joined)
                    {
                        member.roomId = roomId;
                        member.createTime = (long)msg.timeSend;
                        RoomMemberDao.Instance.InsertOrUpdate(member, true);
                        meJoined |= member.userId == me;
                    }
                    // the caller of room/member/update keeps the tip its reply carried (GroupUtils.InviateRoomTip)
                    bool tipKept = msg.fileSize == 1 && msg.fromUserId == me;
                    if (meJoined && FriendDao.Instance.GetByUserId(jid) == null)
                    {
                        AddGroupContact(jid, () => GroupTip(msg, tipKept));
                    }
                    else
                    {
                        GroupTip(msg, tipKept);
                    }
                    break;
                case kWCMessageType.RoomMemberExit:
                    bool meLeft = false;
                    foreach (string userId in JsonConvert.DeserializeObject<List<string>>(msg.objectId ?? "[]"))
                    {
                        RoomMemberDao.Instance.DeleteMemberById(roomId, userId);
                        meLeft |= userId == me;
                    }
                    if (meLeft)
                    {
                        RemoveGroupContact(jid);
                    }
                    GroupTip(msg, false);
                    break;
                case kWCMessageType.RoomMemberRole:
                    RoomMemberDao.Instance.UpdateMemberRole(roomId, msg.objectId, (int)msg.fileSize);
                    if (msg.objectId == me)
                    {
                        FriendDao.Instance.UpdateUserRole(jid, (int)msg.fileSize);
                    }
                    GroupTip(msg, false);
                    break;
                case kWCMessageType.RoomDismiss:
                    RemoveGroupContact(jid);
                    GroupTip(msg, false);
                    break;
                case kWCMessageType.RoomUpdate:
                    Friend group = FriendDao.Instance.GetByUserId(jid);
                    if (group != null)
                    {
                        JObject changed = JObject.Parse(msg.objectId ?? "{}");
                        group.NickName = (string)changed["name"] ?? group.NickName;
                        group.Description = (string)changed["desc"] ?? group.Description;
                        group.IsNeedVerify = (int?)changed["isNeedVerify"] ?? group.IsNeedVerify;
                        UpdateGroupContact(group);
                    }
                    GroupTip(msg, false);
                    break;
                default:
                    return;
            }
            handled = true;
        }

        /// <summary>Keeps the signal's tip in the group's chat (unless kept already) and tells the group's screens.</summary>
        private static void GroupTip(MessageObject signal, bool kept)
        {
            MessageObject tip = signal.CopyMessage();
            tip.type = kWCMessageType.Remind;
            tip.objectId = null;
            tip.fileSize = 0;
            tip.isRead = 1;
            if (!kept && tip.InsertData() > 0)
            {
                UpdateLastMessage(tip, false);
                Announce(tip, "update_normal_message");
            }
            Announce(signal.ChatJid, "group_members_changed");
        }

        /// <summary>The group jid as the user's contact, from the server (with the user's role and the secret group's key); then done.</summary>
        private static void AddGroupContact(string jid, Action done)
        {
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "room/getRoomByJid")
                .AddParams("roomJid", jid)
                .NoErrorTip()
                .Build()
                .ExecuteJson<DownRoom>((success, room) =>
                {
                    if (success && room != null)
                    {
                        new DownRoomBean { data = new List<DownRoom> { room } }.ToRoomFriends()?.ForEach(f => f.InsertAuto());
                    }
                    done();
                });
        }

        private static void RemoveGroupContact(string jid)
        {
            try
            {
                DBSetting.SQLiteDBContext_Handle.Deleteable<Friend>().Where(f => f.UserId == jid).ExecuteCommand();
            }
            catch (Exception e)
            {
                LogUtils.Error("remove group " + jid + ": " + e.Message);
            }
            finally
            {
                Monitor.Exit(DBSetting.handle_lock);
            }
            Announce(jid, "group_removed");
        }

        private static void UpdateGroupContact(Friend group)
        {
            string jid = group.UserId, name = group.NickName, desc = group.Description;
            int verify = group.IsNeedVerify;
            try
            {
                DBSetting.SQLiteDBContext_Handle.Updateable<Friend>().UpdateColumns(f => new Friend { NickName = name, Description = desc, IsNeedVerify = verify })
                    .Where(f => f.UserId == jid).ExecuteCommand();
            }
            catch (Exception e)
            {
                LogUtils.Error("update group " + jid + ": " + e.Message);
            }
            finally
            {
                Monitor.Exit(DBSetting.handle_lock);
            }
        }
    }
}
