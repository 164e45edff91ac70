using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using TestListView;
using WinFrmTalk.API.p2p;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.View.list;

namespace WinFrmTalk.View
{
    /// <summary>
    /// "文件传输": the queue of files sent straight to contacts and of files contacts offer
    /// (SendFilesAdapter, a SendFileItem row each). It answers the file-send signals: an offer adds a
    /// receive row and tells the sender it is shown ("0"); an accept ("1") starts sending that file; a
    /// cancel drops its row. A file that goes offline (no answer within 3 s, or switched to 离线发送)
    /// is sent through the server. Closing the window only hides it while rows remain; it closes when
    /// the queue is empty. The UDP rendezvous is the server at the HTTP API's host and port number.
    /// </summary>
    public class FrmSendFiles : FrmBase
    {
        private static FrmSendFiles current;

        private readonly XListView xlvFiles = new XListView();

        public SendFilesAdapter Adapter { get; } = new SendFilesAdapter();

        public FrmSendFiles()
        {
            current = this;
            Text = LanguageXmlUtils.GetValue("file_transfer", "文件传输");
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            ClientSize = new Size(316, 300);
            Icon = Icon.FromHandle(Properties.Resources.Icon.Handle);
            xlvFiles.Dock = DockStyle.Fill;
            xlvFiles.BackColor = Color.White;
            Controls.Add(xlvFiles);
            Adapter.xlvFiles = xlvFiles;
            xlvFiles.SetAdapter(Adapter);
            var api = new Uri(Applicate.URLDATA.data.apiUrl);
            IPAddress host = Dns.GetHostAddresses(api.Host).First(a => a.AddressFamily == AddressFamily.InterNetwork);
            SocketLibrary.Client.ServerPoint = new IPEndPoint(host, api.Port);
            Messenger.Default.Register<FileSend>(this, "offline_communicate_msg", SendOffline);
            Messenger.Default.Register<bool>(this, "close_send_file_panel", _ => BeginInvoke(new Action(() =>
            {
                if (Adapter.GetItemCount() == 0)
                {
                    isClosed = true;
                    Close();
                }
            })));
        }

        /// <summary>The window (made when there is none), shown.</summary>
        public static FrmSendFiles Open()
        {
            FrmSendFiles frm = current ?? new FrmSendFiles();
            frm.Show();
            return frm;
        }

        /// <summary>Queues paths to go straight to friend (online send).</summary>
        public static void SendFiles(Friend friend, IEnumerable<string> paths)
        {
            foreach (string path in paths)
            {
                var info = new FileInfo(path);
                if (!info.Exists || info.Length == 0)
                {
                    HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("cannot_send_empty_file", "不能发送空文件"));
                    continue;
                }
                Open().Add(new FileSend { FileId = Guid.NewGuid().ToString("N"), FileName = info.Name, FilePath = path, FileSize = info.Length, SendType = 1, Receiver = friend });
            }
        }

        /// <summary>A file-send signal from a contact (on the UI thread).</summary>
        internal static void OnSignal(MessageObject msg)
        {
            string fileId = msg.objectId;
            Friend friend = FriendDao.Instance.GetByUserId(msg.fromUserId) ?? new Friend { UserId = msg.fromUserId, NickName = msg.fromUserName };
            switch (msg.type)
            {
                case kWCMessageType.FileSendAsk:
                    // an offer kept for this user while away is out of date
                    if (TimeUtils.CurrentTimeDouble() - msg.timeSend > 60 || UIUtils.IsNull(fileId))
                    {
                        return;
                    }
                    Open().Add(new FileSend { FileId = fileId, FileName = msg.fileName, FileSize = msg.fileSize, SendType = 2, Receiver = friend });
                    ChatMessageManager.SendUdpResult(friend, "0", fileId);
                    break;
                case kWCMessageType.FileSendResult:
                    if (current != null)
                    {
                        Messenger.Default.Send(new MessageObject { content = fileId, fromUserId = msg.fromUserId }, "online_communicate_msg");
                        if (msg.content == "1")
                        {
                            current.Adapter.SendFileStart(fileId);
                        }
                    }
                    break;
                case kWCMessageType.FileSendCancel:
                    current?.Adapter.CancelFileSend(fileId);
                    break;
            }
        }

        private void Add(FileSend file)
        {
            Adapter.AddData(file);
            xlvFiles.InsertItem(Adapter.GetItemCount() - 1);
        }

        // a file no longer sent directly goes through the server, as the chat sends files
        private void SendOffline(FileSend file)
        {
            if (File.Exists(file.FilePath))
            {
                Messenger.Default.Send(ChatMessageManager.SendFileByServer(file.Receiver, file.FilePath), "update_normal_message");
            }
        }

        protected override bool InterceptClose()
        {
            if (Adapter.GetItemCount() > 0)
            {
                Hide();
                return true;
            }
            return false;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            current = null;
            Messenger.Default.Unregister(this);
            Messenger.Default.Unregister(Adapter);
            base.OnFormClosed(e);
        }
    }
}
