using System.IO;
using WinFrmTalk.Model;
using WinFrmTalk.View;

namespace WinFrmTalk
{
    /// <summary>
    /// Direct file send: the signals between the two contacts' clients over the chat socket (the file
    /// itself goes over UDP, SendFilesAdapter and InteranetEngine), and the file messages each side keeps.
    /// The signals are not kept in the chat; FrmSendFiles answers them.
    /// </summary>
    public static partial class ChatMessageManager
    {
        /// <summary>Offers friend a file.</summary>
        public static void SendUdpAsk(Friend friend, string fileName, string fileId, long fileSize)
        {
            MessageObject signal = FileSendSignal(friend, kWCMessageType.FileSendAsk, fileId);
            signal.fileName = fileName;
            signal.content = fileName;
            signal.fileSize = fileSize;
            mSocketCore.SendChat(ToChatMessage(signal));
        }

        /// <summary>Answers an offer: result "0" the offer is shown here, "1" accepted (the receiver is listening).</summary>
        public static void SendUdpResult(Friend friend, string result, string fileId)
        {
            MessageObject signal = FileSendSignal(friend, kWCMessageType.FileSendResult, fileId);
            signal.content = result;
            mSocketCore.SendChat(ToChatMessage(signal));
        }

        /// <summary>Withdraws (sender) or refuses (receiver) the file fileId.</summary>
        public static void SendUdpCancel(Friend friend, string fileId)
        {
            mSocketCore.SendChat(ToChatMessage(FileSendSignal(friend, kWCMessageType.FileSendCancel, fileId)));
        }

        /// <summary>Keeps a file received directly from friend (at path) in the chat with friend, as friend's file message.</summary>
        public static MessageObject ReceiveFileMessage(Friend friend, string path, long fileSize)
        {
            MessageObject msg = GetMessageObject(null);
            msg.fromUserId = msg.FromId = friend.UserId;
            msg.fromUserName = friend.NickName;
            msg.toUserId = msg.ToId = Applicate.MyAccount.userId;
            msg.toUserName = Applicate.MyAccount.nickname;
            msg.type = kWCMessageType.File;
            msg.content = msg.fileName = path;
            msg.fileSize = fileSize;
            msg.isSend = 1;
            msg.isRead = 1;
            msg.InsertData();
            UpdateLastMessage(msg, false);
            return msg;
        }

        /// <summary>
        /// Sends a file through the server ("offline"): kept in the chat at once, uploaded, then sent with
        /// its address; a failed upload marks it failed.
        /// </summary>
        public static MessageObject SendFileByServer(Friend friend, string path)
        {
            MessageObject msg = GetMessageObject(friend);
            msg.type = kWCMessageType.File;
            msg.fileName = path;
            msg.fileSize = new FileInfo(path).Length;
            msg.content = "";
            msg.isSend = 0;
            msg.InsertData();
            UpdateLastMessage(msg, false);
            UploadEngine.Instance.From(path, msg.messageId).UploadFile((success, url) =>
            {
                if (success)
                {
                    msg.content = url;
                    msg.UpdateMessageContent();
                    SendMessage(msg);
                    return;
                }
                msg.UpdateIsSend(-1);
                Announce(msg, "msg_receipt");
            }, friend);
            return msg;
        }

        static partial void OnFileSendMessage(MessageObject msg, ref bool handled)
        {
            if (msg.type != kWCMessageType.FileSendAsk && msg.type != kWCMessageType.FileSendResult && msg.type != kWCMessageType.FileSendCancel)
            {
                return;
            }
            handled = true;
            if (!msg.isMySend2 && msg.isGroup == 0)
            {
                Applicate.SyncMainContext.Post(_ => FrmSendFiles.OnSignal(msg), null);
            }
        }

        private static MessageObject FileSendSignal(Friend friend, kWCMessageType type, string fileId)
        {
            MessageObject signal = GetMessageObject(friend);
            signal.type = type;
            signal.objectId = fileId;
            return signal;
        }
    }
}
