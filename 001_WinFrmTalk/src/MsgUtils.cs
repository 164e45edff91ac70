using System.Collections.Generic;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;
using WinFrmTalk.View;

namespace WinFrmTalk
{
    /// <summary>
    /// Forwarding a message to chosen friends, and the net-disk copies of chat files (a file sent
    /// in a chat is kept in that chat's store: affiliateType 10 for a single chat, 11 for a group).
    /// </summary>
    public static class MsgUtils
    {
        /// <summary>
        /// Lets the user choose friends or groups and forwards the message to each one that may
        /// receive it. A forwarded file is put in the receiving chat's file store as well when
        /// saveToChatDisk (panType tells which disk the file came from: 0 personal).
        /// </summary>
        public static void FowardMsgToFd(MessageObject msg, int panType = 0, bool saveToChatDisk = true)
        {
            if (msg == null)
            {
                return;
            }
            FrmFriendSelect window = Applicate.GetWindow<FrmFriendSelect>();
            if (window != null)
            {
                // one chooser at a time: the open one keeps its own listener
                Applicate.FormShow(window);
                HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("friend_selector_in_use", "当前已有好友选择器正在使用，请关闭后再尝试"));
                return;
            }
            window = new FrmFriendSelect();
            window.LoadFriendsData(1, "");
            window.AddConfrmListener((Dictionary<string, Friend> selected) =>
            {
                HttpUtils.Instance.PopView(window);
                int sent = 0;
                foreach (Friend friend in selected.Values)
                {
                    if (CollectUtils.EnableForward(friend))
                    {
                        continue;
                    }
                    MessageObject forwarded = ChatMessageManager.SendForwardMessage(friend, msg);
                    sent++;
                    if (Applicate.IsChatFriend(friend.UserId))
                    {
                        Messenger.Default.Send(forwarded, "update_normal_message");
                    }
                    if (saveToChatDisk && msg.type == kWCMessageType.File && forwarded != null)
                    {
                        bool group = friend.IsGroup == 1;
                        HttpForwardDeskpan(group ? 11 : 10, panType, group ? friend.RoomId : friend.UserId, msg.fileName, msg.content, forwarded.messageId);
                    }
                }
                if (sent > 0)
                {
                    HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("forward_succeeded", "转发成功"));
                }
            });
        }

        /// <summary>
        /// Removes a recalled file message's copy from its chat's file store (affiliateType 10/11,
        /// affiliateId the friend id or the room id).
        /// </summary>
        public static void HttpRecallDeskpan(int affiliateType, string affiliateId, string fileName, string url, string messageId)
        {
            HttpUtils.Instance.Post().Url(Applicate.URLDATA.data.apiUrl + "sysApp/cloudDisk/recall")
                .AddParams("affiliateType", affiliateType.ToString())
                .AddParams("affiliateId", affiliateId ?? "")
                .AddParams("fileName", UIUtils.IsNull(fileName) ? "" : FileUtils.GetFileName(fileName))
                .AddParams("fileUrl", url ?? "")
                .AddParams("messageId", messageId ?? "")
                .NoErrorTip()
                .Build()
                .Execute((success, data) =>
                {
                    if (!success)
                    {
                        LogUtils.Log("HttpRecallDeskpan failed: " + messageId);
                    }
                });
        }

        /// <summary>
        /// Puts a chat file (url) into a net disk: isTeam 0 the personal disk, affiliateId the
        /// disk's owner (a user, a chat or a room), affiliateType the kind of chat it came from.
        /// </summary>
        public static void HttpForwardDeskpan(int affiliateType, int isTeam, string affiliateId, string fileName, string url, string messageId)
        {
            HttpUtils.Instance.Post().Url(Applicate.URLDATA.data.apiUrl + "sysApp/cloudDisk/forward")
                .AddParams("affiliateType", affiliateType.ToString())
                .AddParams("isTeam", isTeam.ToString())
                .AddParams("affiliateId", affiliateId ?? "")
                .AddParams("fileName", UIUtils.IsNull(fileName) ? FileUtils.GetFileName(url ?? "") : FileUtils.GetFileName(fileName))
                .AddParams("fileUrl", url ?? "")
                .AddParams("messageId", messageId ?? "")
                .NoErrorTip()
                .Build()
                .Execute((success, data) =>
                {
                    if (!success)
                    {
                        LogUtils.Log("HttpForwardDeskpan failed: " + messageId);
                    }
                });
        }
    }
}
