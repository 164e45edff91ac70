using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BaseControls;
using Newtonsoft.Json;
using ScreenshotTool;
using WinFrmTalk.BubbleLayout;
using WinFrmTalk.Controls;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.View;

namespace WinFrmTalk
{
    /// <summary>
    /// The chat panel in the main window's right part: the chat's name, the group banners
    /// (TitleManagerControls), the bubbles (MessageListPanel), and under them the toolbar
    /// (ChatxToolsLayout) and the input box (ChatxTextBox), which sit in one panel so that the
    /// toolbar finds this panel as its Parent.Parent.
    /// SwitchFriend opens a chat: its newest page of stored messages, "show more" above them while
    /// older ones are stored or a roaming task (MsgRoamTask) says the server holds some; those come
    /// from the server's history (tigase/chatHistory) into the local store. Sending shows the new
    /// message at once in its sending state; pictures and files are uploaded first. Received,
    /// delivered, read and recalled messages of the open chat update their bubbles. While the main
    /// window is not active no chat counts as shown (Applicate.OpenChatJid), so read receipts wait
    /// in the list until it is active again.
    /// </summary>
    public partial class ShowMsgPanel : UserControl, IShowMsgPanel, IChatSendEvent
    {
        private const int PageSize = 20;
        private static readonly HashSet<string> membersLoaded = new HashSet<string>();
        private static readonly Random random = new Random();

        private readonly Panel pnlHead = new Panel();
        private readonly Label lblTitle = new Label();
        private readonly TitleManagerControls titleManager = new TitleManagerControls();
        private readonly MessageListPanel messageList = new MessageListPanel();
        private readonly Panel pnlInput = new Panel();
        private readonly ChatxToolsLayout tools = new ChatxToolsLayout();
        private readonly ChatxTextBox txtInput = new ChatxTextBox();
        private readonly Button btnSend = new Button();
        private readonly FlowLayoutPanel pnlBar = new FlowLayoutPanel();
        private readonly Label lblNewMsg = new Label();
        private readonly ContextMenuStrip atMenu = new ContextMenuStrip();
        private readonly Dictionary<string, string> drafts = new Dictionary<string, string>();
        private bool loadingHistory;
        private Form hostForm;

        /// <summary>The open chat (a contact or a group), or null.</summary>
        public Friend ChooseTarget { get; private set; }

        /// <summary>The message list.</summary>
        public Control listControl => messageList;

        public ShowMsgPanel()
        {
            BackColor = Color.FromArgb(245, 245, 245);
            lblTitle.Dock = DockStyle.Fill;
            lblTitle.Padding = new Padding(16, 0, 0, 0);
            lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            lblTitle.Font = new Font(Applicate.myFont.FontFamily, 16f, GraphicsUnit.Pixel);
            lblTitle.AutoEllipsis = true;
            pnlHead.Dock = DockStyle.Top;
            pnlHead.Height = 56;
            pnlHead.Controls.Add(lblTitle);
            pnlHead.Controls.Add(new Label { Dock = DockStyle.Bottom, Height = 1, BackColor = Color.Gainsboro });
            titleManager.Dock = DockStyle.Top;
            titleManager.Visible = false;
            messageList.Dock = DockStyle.Fill;

            tools.Dock = DockStyle.Top;
            txtInput.Dock = DockStyle.Fill;
            txtInput.BorderStyle = BorderStyle.None;
            txtInput.Font = BubbleUtils.TextFont;
            txtInput.SendEvent = this;
            btnSend.Text = LanguageXmlUtils.GetValue("btn_send", "发送");
            btnSend.Size = new Size(80, 28);
            btnSend.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            btnSend.Click += (s, e) => txtInput.SendContent();
            var sendBar = new Panel { Dock = DockStyle.Bottom, Height = 40, BackColor = Color.White };
            sendBar.Controls.Add(btnSend);
            sendBar.Resize += (s, e) => btnSend.Location = new Point(sendBar.Width - btnSend.Width - 16, 4);
            var textArea = new Panel { Dock = DockStyle.Fill, Padding = new Padding(12, 4, 12, 0), BackColor = Color.White };
            textArea.Controls.Add(txtInput);
            pnlInput.Dock = DockStyle.Bottom;
            pnlInput.Height = 170;
            pnlInput.BackColor = Color.White;
            pnlInput.Controls.Add(textArea);
            pnlInput.Controls.Add(sendBar);
            pnlInput.Controls.Add(tools);
            pnlBar.Dock = DockStyle.Bottom;
            pnlBar.Height = 50;
            pnlBar.FlowDirection = FlowDirection.RightToLeft;
            pnlBar.Padding = new Padding(8);
            pnlBar.BackColor = Color.White;
            pnlBar.Visible = false;
            lblNewMsg.Text = LanguageXmlUtils.GetValue("new_message_below", "↓ 新消息");
            lblNewMsg.AutoSize = true;
            lblNewMsg.Padding = new Padding(8, 4, 8, 4);
            lblNewMsg.BackColor = Color.White;
            lblNewMsg.ForeColor = Color.FromArgb(78, 169, 233);
            lblNewMsg.Cursor = Cursors.Hand;
            lblNewMsg.Visible = false;
            lblNewMsg.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            lblNewMsg.Click += (s, e) =>
            {
                lblNewMsg.Visible = false;
                messageList.ScrollToMessage();
            };
            // Docking lays out the last added first: head, banners, input (or bar) at the bottom, list in the rest.
            Controls.Add(lblNewMsg);
            Controls.Add(messageList);
            Controls.Add(pnlBar);
            Controls.Add(pnlInput);
            Controls.Add(titleManager);
            Controls.Add(pnlHead);
            lblNewMsg.BringToFront();

            tools.ExpressionAction = OnExpression;
            tools.SendFileAction = files => Array.ForEach(files, OnSendFile);
            tools.CaptureAction = OnCapture;
            tools.CameraAction = OnSendFile;
            tools.AudioAction = OnRecordVoice;
            messageList.HeaderRefresh += LoadOlderPage;
            messageList.BottomTip += msg => ShowNewMsgTip();
            messageList.OpenMulti += msg =>
            {
                messageList.SwitchMultiMode(true);
                SetDialogBoxSize(DialogBox.MultiSelect);
            };

            Messenger.Default.Register<MessageObject>(this, "update_normal_message", msg => RunOnUi(() => OnNewMessage(msg)));
            Messenger.Default.Register<MessageObject>(this, "msg_receipt", msg => RunOnUi(() => UpdateState(msg, true)));
            Messenger.Default.Register<MessageObject>(this, "msg_read", msg => RunOnUi(() => UpdateState(msg, false)));
            Messenger.Default.Register<MessageObject>(this, "msg_recall", msg => RunOnUi(() =>
            {
                if (IsOpenChat(msg) && messageList.GetItemIndexById(msg.messageId) > -1)
                {
                    messageList.UpdateMessage(msg);
                }
            }));
            Messenger.Default.Register<RoomMember>(this, "APPEND_INPUT_AT_TEXT", member => RunOnUi(() =>
            {
                if (ChooseTarget?.IsGroup == 1)
                {
                    txtInput.AppendAtMember(member.userId, member.nickName.Trim());
                    txtInput.Focus();
                }
            }));
            // text to send again (a recalled text to edit, a red packet's password)
            Messenger.Default.Register<string>(this, "red_update_command", text => RunOnUi(() =>
            {
                txtInput.AppendText(text);
                txtInput.Focus();
            }));
            InitChatSettings();
            InitGroupChat();
            InitActions();
            InitMeetBanner();
            InitFileSend();
            InitLive();
            InitRedPackets();
            Disposed += (s, e) => Messenger.Default.Unregister(this);
        }

        /// <summary>Opens the chat with friend (a contact or a group); the one open already stays as it is.</summary>
        public void SwitchFriend(Friend friend)
        {
            if (friend == null || friend.UserId == ChooseTarget?.UserId)
            {
                return;
            }
            if (ChooseTarget != null)
            {
                drafts[ChooseTarget.UserId] = txtInput.GetDraftText();
            }
            ChooseTarget = friend;
            Applicate.OpenChatJid = friend.UserId;
            Visible = true;
            messageList.CreateControl();
            lblTitle.Text = friend.GetRemarkName();
            lblNewMsg.Visible = false;
            loadingHistory = false;
            SetDialogBoxSize(DialogBox.Normal);
            tools.SetChooseFriend(friend);
            txtInput.Text = "";
            txtInput.ClearAtmember();
            if (drafts.TryGetValue(friend.UserId, out string draft) && !UIUtils.IsNull(draft))
            {
                txtInput.AppendText(draft);
            }
            // an ordinary member of a group that is all muted can't write
            bool muted = friend.IsGroup == 1 && friend.AllBannedTalk > 0 && friend.Role == 3;
            tools.SetControlEnabled(!muted);
            SetControlEnabled(txtInput, !muted);
            SetControlEnabled(btnSend, !muted);
            ShowBanners(friend);
            ShowMeetBanner(friend);
            ShowLiveBanner(friend);
            messageList.SwitchFriend(friend);
            CancelReply();
            ApplyChatSettings(friend);
            ApplyGroupChat(friend);
            ApplyRedPackets(friend);
            OnDownRecord(MessageObjectDao.Instance.GetMessageRecords(friend.UserId, 0, PageSize), friend.UserId);
            if (friend.IsGroup == 1)
            {
                LoadMembers(friend, null);
            }
            txtInput.Focus();
        }

        /// <summary>Scrolls the open chat to msg (the chat that shows it was opened first).</summary>
        internal void ShowMessage(MessageObject msg)
        {
            if (IsOpenChat(msg))
            {
                messageList.ScrollToMessage(msg.messageId);
            }
        }

        /// <summary>
        /// Normal: the toolbar and input box; OfficialAccount: a bar to go back to the input box;
        /// MultiSelect: the bar that deletes the checked messages or leaves the mode; HideInput:
        /// nothing under the list.
        /// </summary>
        public void SetDialogBoxSize(DialogBox box)
        {
            pnlInput.Visible = box == DialogBox.Normal;
            pnlBar.Visible = box == DialogBox.MultiSelect || box == DialogBox.OfficialAccount;
            pnlBar.Controls.Clear();
            if (box == DialogBox.MultiSelect)
            {
                pnlBar.Controls.Add(NewBarButton(LanguageXmlUtils.GetValue("btn_cancel", "取消"), () =>
                {
                    messageList.SwitchMultiMode(false);
                    SetDialogBoxSize(DialogBox.Normal);
                }));
                pnlBar.Controls.Add(NewBarButton(LanguageXmlUtils.GetValue("delete", "删除"), DeleteChecked));
            }
            else if (box == DialogBox.OfficialAccount)
            {
                pnlBar.Controls.Add(NewBarButton(LanguageXmlUtils.GetValue("input_message", "输入消息"), () => SetDialogBoxSize(DialogBox.Normal)));
            }
        }

        /// <summary>Enables or disables a control (a toolbar button, the input box, a whole panel).</summary>
        public static void SetControlEnabled(Control control, bool enable)
        {
            if (control != null && control.Enabled != enable)
            {
                control.Enabled = enable;
            }
        }

        #region IShowMsgPanel

        /// <summary>The "show more" row turns into its loading spinner.</summary>
        public void OnShowLoading()
        {
            messageList.GetLoadMoreControl()?.ShowLoadDialog();
        }

        /// <summary>
        /// A page of the chat userid's history, newest first (at most PageSize), goes above the
        /// messages shown, with "show more" on top while there may be older ones.
        /// </summary>
        public void OnDownRecord(List<MessageObject> data, string userid)
        {
            loadingHistory = false;
            if (ChooseTarget?.UserId != userid)
            {
                return;
            }
            data = data ?? new List<MessageObject>();
            MessageObject oldFirst = messageList.GetFristMessage();
            List<MessageObject> page = data.Where(m => m.IsVisibleMsg()).OrderBy(m => m.timeSend).ToList();
            if (data.Count >= PageSize || MsgRoamTaskDao.Instance.QueryLastTask(userid) != null)
            {
                page.Insert(0, new MessageObject { messageId = Guid.NewGuid().ToString("N"), type = kWCMessageType.labMoreMsg, fromUserId = userid, ToId = userid, isSend = 1, isRead = 1 });
            }
            messageList.RemoveMoreMessage();
            messageList.AppendMessage(page);
            messageList.ScrollToMessage(oldFirst?.messageId ?? "");
        }

        #endregion

        #region IChatSendEvent

        public void OnSendText(string text, Dictionary<string, string> atMembers)
        {
            if (ChooseTarget == null || UIUtils.IsNull(text))
            {
                return;
            }
            MessageObject msg = ChatMessageManager.GetMessageObject(ChooseTarget);
            msg.type = kWCMessageType.Text;
            msg.content = text;
            if (ChooseTarget.IsGroup == 1 && atMembers != null && atMembers.Count > 0)
            {
                // the mentioned members' ids, for their clients to tell them
                msg.objectId = string.Join(",", atMembers.Keys);
            }
            QuoteReply(msg);
            ChatMessageManager.SendMessage(msg);
            Messenger.Default.Send(msg, "update_normal_message");
        }

        /// <summary>
        /// A picture (by its extension) or any other file: kept in the chat at once with its local
        /// path and shown sending, uploaded, then sent with the file's address as its content; a
        /// failed upload marks it failed (its red mark uploads it again).
        /// </summary>
        public void OnSendFile(string filePath)
        {
            if (ChooseTarget == null || UIUtils.IsNull(filePath) || !File.Exists(filePath))
            {
                return;
            }
            var info = new FileInfo(filePath);
            if (info.Length == 0)
            {
                HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("cannot_send_empty_file", "不能发送空文件"));
                return;
            }
            MessageObject msg = ChatMessageManager.GetMessageObject(ChooseTarget);
            msg.type = kWCMessageType.File;
            msg.fileName = filePath;
            msg.fileSize = info.Length;
            msg.content = "";
            msg.isSend = 0;
            if (txtInput.IsImage(filePath))
            {
                try
                {
                    using (var image = Image.FromStream(new MemoryStream(File.ReadAllBytes(filePath))))
                    {
                        msg.location_x = image.Width;
                        msg.location_y = image.Height;
                        msg.type = kWCMessageType.Image;
                    }
                }
                catch (Exception e)
                {
                    LogUtils.Log("not a picture, sent as a file: " + filePath + " " + e.Message);
                }
            }
            else if (txtInput.IsVideo(filePath))
            {
                // a video message: its picture and bubble size read from the file
                msg.type = kWCMessageType.Video;
                Mediax.HanlderVideoMessage(msg);
            }
            Upload(msg, filePath, ChooseTarget);
        }

        /// <summary>
        /// Keeps msg in chat at once, shown sending, uploads its file, then sends it with the file's
        /// address as its content.
        /// </summary>
        private void Upload(MessageObject msg, string filePath, Friend chat)
        {
            msg.InsertData();
            // the file bubble takes over this upload's callbacks (its progress) when it is shown
            UploadEngine.Instance.From(filePath, msg.messageId).UploadFile((success, url) =>
            {
                if (success)
                {
                    msg.content = url;
                    msg.UpdateMessageContent();
                    ChatMessageManager.SendMessage(msg);
                }
                else
                {
                    msg.isSend = -1;
                    msg.UpdateIsSend(-1);
                    UpdateState(msg, true);
                }
            }, chat);
            Messenger.Default.Send(msg, "update_normal_message");
        }

        /// <summary>"@" in a group: a menu of its members at the caret; the chosen one goes into the box.</summary>
        public void OnInputAt()
        {
            if (ChooseTarget?.IsGroup != 1)
            {
                return;
            }
            Friend room = ChooseTarget;
            LoadMembers(room, () =>
            {
                if (room != ChooseTarget)
                {
                    return;
                }
                atMenu.Items.Clear();
                foreach (RoomMember member in RoomMemberDao.Instance.GetRommMemberListByHead(room.RoomId) ?? new List<RoomMember>())
                {
                    if (member.userId == Applicate.MyAccount.userId)
                    {
                        continue;
                    }
                    string name = member.GetRoomShowName();
                    atMenu.Items.Add(name, null, (s, e) =>
                    {
                        txtInput.AppendAtMember(member.userId, name);
                        txtInput.Focus();
                    });
                }
                if (atMenu.Items.Count > 0)
                {
                    Point caret = txtInput.GetPositionFromCharIndex(Math.Max(0, txtInput.SelectionStart - 1));
                    atMenu.Show(txtInput, new Point(caret.X, caret.Y + txtInput.Font.Height + 4));
                }
            });
        }

        #endregion

        private void OnExpression(ExpressionType type, string value)
        {
            if (ChooseTarget == null)
            {
                return;
            }
            switch (type)
            {
                case ExpressionType.Emoji:
                    txtInput.AppendText("[" + value + "]");
                    txtInput.Focus();
                    return;
                case ExpressionType.Gif:
                    SendExpression(kWCMessageType.Gif, value);
                    return;
                case ExpressionType.Dice:
                    SendExpression(kWCMessageType.Type_Dice, random.Next(1, 7).ToString());
                    return;
                case ExpressionType.Jsb:
                    SendExpression(kWCMessageType.Type_Rps, random.Next(1, 4).ToString());
                    return;
                case ExpressionType.Image:
                    SendExpression(kWCMessageType.Image, value);
                    return;
            }
        }

        private void SendExpression(kWCMessageType type, string content)
        {
            MessageObject msg = ChatMessageManager.GetMessageObject(ChooseTarget);
            msg.type = type;
            msg.content = content;
            ChatMessageManager.SendMessage(msg);
            Messenger.Default.Send(msg, "update_normal_message");
        }

        /// <summary>The region chosen in the capture window is sent as a picture.</summary>
        private void OnCapture(FrmCapture capture)
        {
            if (BitmapUtils.IsNull(capture.m_imgLastLayer))
            {
                return;
            }
            string path = Path.Combine(AppDirectory.ImageFolderPath, "Capture_" + Guid.NewGuid().ToString("N") + ".png");
            capture.m_imgLastLayer.Save(path, ImageFormat.Png);
            OnSendFile(path);
            txtInput.Focus();
        }

        private void OnNewMessage(MessageObject msg)
        {
            if (!IsOpenChat(msg))
            {
                return;
            }
            if (msg.type == kWCMessageType.RoomNotice && ChooseTarget.IsGroup == 1)
            {
                titleManager.ShowRoomNotice(msg.fileName, msg.content);
            }
            messageList.AppendMessage(msg);
        }

        /// <summary>updateSend: delivered or failed; else read (or read by one more member).</summary>
        private void UpdateState(MessageObject msg, bool updateSend)
        {
            if (IsOpenChat(msg))
            {
                messageList.UpdateMessageReadState(msg, updateSend);
                if (updateSend)
                {
                    // a bubble measured meanwhile stored its whole row with the state it had then
                    msg.UpdateIsSend(msg.isSend);
                }
            }
        }

        private bool IsOpenChat(MessageObject msg)
        {
            return msg != null && ChooseTarget != null && msg.ChatJid == ChooseTarget.UserId;
        }

        /// <summary>"show more" or the list dragged to its top: the page before the first message shown.</summary>
        private void LoadOlderPage()
        {
            if (ChooseTarget == null || loadingHistory)
            {
                return;
            }
            string jid = ChooseTarget.UserId;
            MessageObject first = messageList.GetFristMessage();
            double before = first == null || first.type == kWCMessageType.labMoreMsg ? TimeUtils.CurrentTimeDouble() + 1 : first.timeSend;
            List<MessageObject> page = MessageObjectDao.Instance.GetMessageRecords(jid, before, PageSize) ?? new List<MessageObject>();
            MsgRoamTask task = MsgRoamTaskDao.Instance.QueryLastTask(jid);
            // the stored history ends at the gap of a roaming task: the server fills it first
            if (task != null && (page.Count < PageSize || page.Any(m => m.seqNo > 0 && m.seqNo <= task.startSeqNo)))
            {
                loadingHistory = true;
                OnShowLoading();
                RequestHistory(ChooseTarget, task, before);
                return;
            }
            if (page.Count == 0 && !messageList.ExistMoreMessage())
            {
                return;
            }
            OnDownRecord(page, jid);
        }

        /// <summary>
        /// The server's messages of the chat before the time shown (or before the task's oldest
        /// fetched one) are kept; the task moves on, or ends when the server has no older ones or
        /// they reach the messages kept before the gap. Then the stored page goes to OnDownRecord.
        /// </summary>
        private void RequestHistory(Friend chat, MsgRoamTask task, double before)
        {
            string jid = chat.UserId;
            double end = task.endTime > 0 ? Math.Min(task.endTime, before) : before;
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "tigase/chatHistory")
                .AddParams(chat.IsGroup == 1 ? "roomJid" : "toUserId", jid)
                .AddParams("endTime", ((long)(end * 1000)).ToString())
                .AddParams("pageSize", PageSize.ToString())
                .NoErrorTip()
                .Build()
                .ExecuteJson<FillChatMessage>((success, result) =>
                {
                    if (success && result?.resultList != null)
                    {
                        foreach (SeqMessage item in result.resultList)
                        {
                            MessageObject msg = item.ToMessageObject(jid);
                            if (msg.IsVisibleMsg())
                            {
                                if (msg.isEncrypt > 0)
                                {
                                    SkSSLUtils.DecryptXmppMessage(msg, msg.isGroup == 1);
                                    msg.IsDecryptFail = msg.isEncrypt > 0 ? 1 : 0;
                                }
                                msg.InsertData();
                            }
                        }
                        if (result.resultList.Count < PageSize || result.resultList.Any(m => m.seqNo > 0 && m.seqNo <= task.startSeqNo + 1))
                        {
                            MsgRoamTaskDao.Instance.DeleteTask(task.taskId, jid);
                        }
                        else
                        {
                            MsgRoamTaskDao.Instance.UpdateTaskEndTime(task.taskId, jid, result.resultList.Min(m => m.timeSend));
                        }
                    }
                    OnDownRecord(MessageObjectDao.Instance.GetMessageRecords(jid, before, PageSize), jid);
                });
        }

        /// <summary>A group's members into the local store (once a session), then done.</summary>
        private void LoadMembers(Friend room, Action done)
        {
            if (membersLoaded.Contains(room.RoomId) || UIUtils.IsNull(room.RoomId))
            {
                done?.Invoke();
                return;
            }
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "room/member/getMemberListByPage")
                .AddParams("roomId", room.RoomId)
                .AddParams("joinTime", "0")
                .AddParams("pageSize", "500")
                .NoErrorTip()
                .Build()
                .ExecuteJson<List<RoomMember>>((success, members) =>
                {
                    if (success && members != null)
                    {
                        members.ForEach(m => m.roomId = room.RoomId);
                        RoomMemberDao.Instance.InserOrUpdte_Range(members, room.RoomId);
                        membersLoaded.Add(room.RoomId);
                    }
                    done?.Invoke();
                });
        }

        /// <summary>The banners of a group: its newest notice (unless closed); a contact has none.</summary>
        private void ShowBanners(Friend friend)
        {
            titleManager.Clear();
            if (friend.IsGroup != 1)
            {
                return;
            }
            titleManager.SetFriend(friend, friend.Role);
            MessageObject notice = MessageObjectDao.Instance.GetHistoryMessagesByType(friend.UserId, kWCMessageType.RoomNotice, 1)?.FirstOrDefault();
            if (notice != null && !UIUtils.IsNull(notice.content))
            {
                titleManager.DecodeJson(JsonConvert.SerializeObject(new GroupNotices { id = notice.fileName, text = notice.content, userId = notice.fromUserId }), null, null, null);
            }
        }

        private void DeleteChecked()
        {
            foreach (MessageObject msg in messageList.GetCheckedData())
            {
                MessageObjectDao.Instance.DeleteMessage(msg.ChatJid, msg.messageId);
                FileUtils.WipeDelete(msg);
                CollectUtils.RequestDeleteMessage(msg);
            }
            messageList.RemoveChecked();
            messageList.SwitchMultiMode(false);
            SetDialogBoxSize(DialogBox.Normal);
        }

        private Button NewBarButton(string text, Action click)
        {
            var button = new Button { Text = text, Size = new Size(90, 32) };
            button.Click += (s, e) => click();
            return button;
        }

        private void ShowNewMsgTip()
        {
            lblNewMsg.Location = new Point(Width - lblNewMsg.Width - 30, messageList.Bottom - lblNewMsg.Height - 10);
            lblNewMsg.Visible = true;
            lblNewMsg.BringToFront();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Form form = FindForm();
            if (form != null && form != hostForm)
            {
                hostForm = form;
                form.Activated += (s, a) =>
                {
                    if (ChooseTarget != null)
                    {
                        Applicate.OpenChatJid = ChooseTarget.UserId;
                        messageList.ActivatedSendRead();
                    }
                };
                form.Deactivate += (s, a) => Applicate.OpenChatJid = null;
            }
        }

        /// <summary>
        /// A text button at the right of the title bar (the areas' "···" and "红包"), hidden until a
        /// chat shows it; a left click runs open.
        /// </summary>
        private void AddHeadButton(Label button, string text, Action open)
        {
            button.Text = text;
            button.Dock = DockStyle.Right;
            button.Width = 56;
            button.TextAlign = ContentAlignment.MiddleCenter;
            button.Cursor = Cursors.Hand;
            button.Visible = false;
            button.MouseClick += (s, e) =>
            {
                if (e.Button == MouseButtons.Left)
                {
                    open();
                }
            };
            pnlHead.Controls.Add(button);
        }

        private void RunOnUi(Action action)
        {
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(action);
                return;
            }
            action();
        }
    }
}
