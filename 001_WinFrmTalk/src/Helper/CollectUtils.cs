using WinFrmTalk.Model;

namespace WinFrmTalk.Helper
{
    /// <summary>
    /// What may be done with a message beyond the chat: may it be forwarded to someone, keeping it
    /// in the user's collection (stickers included), and the server's copy of a deleted message or
    /// of a burnt (read-and-burn) file.
    /// </summary>
    public static class CollectUtils
    {
        /// <summary>
        /// True when nothing may be sent to friend now (a tip says why): a deleted or blacklisted
        /// friend, or a group where the user is muted or everyone but the managers is.
        /// </summary>
        public static bool EnableForward(Friend friend)
        {
            if (friend == null)
            {
                return true;
            }
            if (friend.IsGroup == 1)
            {
                string myId = Applicate.MyAccount.userId;
                int role = RoomMemberDao.Instance.GetMemberRole(friend.RoomId, myId);
                if (role == 1 || role == 2)
                {
                    return false;
                }
                if (friend.AllBannedTalk > 0)
                {
                    HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("all_banned_cannot_send", "全体禁言中，无法发送消息"));
                    return true;
                }
                RoomMember me = RoomMemberDao.Instance.GetRoomMemberById(friend.RoomId, myId);
                if (me != null && me.talkTime > TimeUtils.CurrentTime())
                {
                    HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("banned_cannot_send", "你已被禁言，无法发送消息"));
                    return true;
                }
                return false;
            }
            // friend statuses as the colleague search reads them: 16/17 deleted, -1/18/19 blacklisted
            switch (friend.Status)
            {
                case 16:
                case 17:
                    HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("deleted_friends_cannot_send_messages", "已删除好友不能发送消息"));
                    return true;
                case -1:
                case 18:
                case 19:
                    HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("unable_to_send_message_in_blacklist_status", "黑名单状态不能发送消息"));
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Keeps the message in the user's collection on the server ("user/collect/add"); with
        /// isExpression it goes to the collected stickers instead, which takes only pictures.
        /// </summary>
        public static void CollectMessage(MessageObject msg, bool isExpression = false)
        {
            if (msg == null)
            {
                return;
            }
            if (isExpression && msg.type != kWCMessageType.Image && msg.type != kWCMessageType.Gif)
            {
                HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("only_picture_can_add_expression", "只有图片可以添加为表情"));
                return;
            }
            // an unsent file, a burn-after-reading message or one still encrypted cannot be kept
            if (UIUtils.IsNull(msg.content) || msg.isReadDel == 1 || msg.isEncrypt > 0)
            {
                HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("message_cannot_be_collected", "该消息不能收藏"));
                return;
            }
            HttpUtils.Instance.Post().Url(Applicate.URLDATA.data.apiUrl + "user/collect/add")
                .AddParams("messageId", msg.messageId)
                .AddParams("type", ((int)msg.type).ToString())
                .AddParams("content", msg.content)
                .AddParams("fileName", UIUtils.IsNull(msg.fileName) ? "" : FileUtils.GetFileName(msg.fileName))
                .AddParams("fileSize", msg.fileSize.ToString())
                .AddParams("timeLen", msg.timeLen.ToString())
                .AddParams("isExpression", isExpression ? "1" : "0")
                .Build()
                .Execute((success, data) =>
                {
                    if (success)
                    {
                        HttpUtils.Instance.ShowTip(isExpression
                            ? LanguageXmlUtils.GetValue("add_expression_succeeded", "已添加到表情")
                            : LanguageXmlUtils.GetValue("collect_succeeded", "收藏成功"));
                    }
                });
        }

        /// <summary>
        /// Adds a picture message to the collected stickers.
        /// </summary>
        public static void CollectExpression(MessageObject msg)
        {
            CollectMessage(msg, true);
        }

        /// <summary>
        /// Deletes a burnt message's file (its url) from the file server.
        /// </summary>
        public static void DestoryResourece(string url)
        {
            if (UIUtils.IsNull(url))
            {
                return;
            }
            HttpUtils.Instance.Post().Url(Applicate.URLDATA.data.uploadUrl + "upload/delete")
                .AddParams("url", url)
                .NoErrorTip()
                .Build()
                .Execute((success, data) =>
                {
                    if (!success)
                    {
                        LogUtils.Log("DestoryResourece failed: " + url);
                    }
                });
        }

        /// <summary>
        /// Deletes the message from the user's history on the server, for the user only, after it
        /// was deleted here.
        /// </summary>
        public static void RequestDeleteMessage(MessageObject msg)
        {
            if (msg == null || UIUtils.IsNull(msg.messageId))
            {
                return;
            }
            HttpUtils.Instance.Post().Url(Applicate.URLDATA.data.apiUrl + "tigase/deleteMsg")
                .AddParams("messageId", msg.messageId)
                .AddParams("type", msg.isGroup == 1 ? "2" : "1")
                .AddParams("delete", "1")
                .AddParams("roomJid", msg.isGroup == 1 ? msg.ChatJid : "")
                .NoErrorTip()
                .Build()
                .Execute((success, data) =>
                {
                    if (!success)
                    {
                        LogUtils.Log("RequestDeleteMessage failed: " + msg.messageId);
                    }
                });
        }
    }
}
