/*
 * Builds one row of a chat-history list: a fixed header of avatar, sender name and time, plus one
 * content control chosen by message type. SetItemData must be called after construction; it stores
 * the message, lets OnBindItemMenu adjust the shared context menu, builds the content below the
 * name label and sizes the row to fit. The Create methods and every click handler read the stored
 * messageObject, so they depend on SetItemData having run first. A copy/forward/collect menu is
 * built once per item and attached by BindMenuItemList only for some content types.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WinFrmTalk.BubbleControl;
using WinFrmTalk.BubbleLayout;
using WinFrmTalk.Controls.BubbleControl;
using WinFrmTalk.Extension;
using WinFrmTalk.Help;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;
using WinFrmTalk.View;

namespace WinFrmTalk.Controls
{
    public partial class HistoryItem : UserControl
    {
        /// <summary>
        /// Set only by SetItemData. Every content builder and every menu or click handler reads
        /// this instance.
        /// </summary>
        public MessageObject messageObject { get; private set; }

        /// <summary>
        /// Called once per SetItemData with the item's menu and message, before the content is
        /// built. A handler can add or change menu items for that message.
        /// </summary>
        public Action<ContextMenu, MessageObject> OnBindItemMenu { get; internal set; }

        /// <summary>
        /// Base bubble width in pixels for file and location content. History content adds 16 to
        /// it, and red-packet and transfer content add 12.
        /// </summary>
        public const int CONTROL_WIDTH = 220;

        /// <summary>
        /// One menu per item, shared by the row and its text control. It is null only before the
        /// constructor finishes.
        /// </summary>
        private ContextMenu mContextMenu;

        public HistoryItem()
        {
            InitializeComponent();
            // Menu labels come from the language table, with the literal as the fallback. Each
            // item's click handler acts on whatever messageObject holds at click time.
            MenuItem mCopyMenu = new MenuItem(LanguageXmlUtils.GetValue("copy", "复制"), Item_CopyMessage);
            MenuItem mForwardMenu = new MenuItem(LanguageXmlUtils.GetValue("forward", "转发"), Item_FowardMessage);
            MenuItem mCollectMenu = new MenuItem(LanguageXmlUtils.GetValue("collect", "收藏"), Item_CollectMessage);
            mContextMenu = new ContextMenu();
            mContextMenu.MenuItems.Add(mCopyMenu);
            mContextMenu.MenuItems.Add(mForwardMenu);
            mContextMenu.MenuItems.Add(mCollectMenu);
        }

        public void SetItemData(MessageObject message, int item_width, string lighlight)
        {
            this.messageObject = message;
            Control content = null;
            if (this.OnBindItemMenu != null)
                this.OnBindItemMenu(this.mContextMenu, message);
            // Space to the right of the name column minus a 10px margin. For example, with
            // item_width 438 and tv_name at X 56, the width is 438 - 56 - 10 = 372. Only text,
            // reply, remind and fallback content receive it.
            int width = item_width - tv_name.Location.X - 10;
            switch (message.type)
            {
                case kWCMessageType.Text:
                    content = CreateControlText(width, lighlight);
                    break;
                case kWCMessageType.File:
                case kWCMessageType.RoomFileUpload:
                    content = CreateControlFile();
                    break;
                case kWCMessageType.Image:
                    content = CreateControlImage();
                    break;
                case kWCMessageType.Gif:
                    content = CreateControlGif();
                    break;
                case kWCMessageType.Video:
                    content = CreateControlVideo();
                    break;
                case kWCMessageType.Voice:
                    content = CreateControlVoice();
                    break;
                case kWCMessageType.Location:
                    content = CreateControlLocation();
                    break;
                case kWCMessageType.History:
                    content = CreateControlHistroy();
                    break;
                case kWCMessageType.Reply:
                    content = CreateControlReply(width, lighlight);
                    break;
                case kWCMessageType.Type_Dice:
                case kWCMessageType.Type_Rps:
                case kWCMessageType.PokeMessage:
                    content = CreateControlEmojiAnim();
                    break;
                case kWCMessageType.RedPacket:
                    content = CreateControlRedPacket();
                    break;
                case kWCMessageType.TRANSFER:
                    content = CreateControlMoney();
                    break;
                case kWCMessageType.Remind:
                    content = CreateControlRemind(width);
                    break;
                default:
                    // Any type not listed, including call-end and share types, becomes a one-line
                    // label whose text comes from ToMessageTipText.
                    content = CreateControlOther(width);
                    break;
            }
            // Content starts under the name label, left-aligned with it. With the designer values
            // (Y 10, height 20), y is 10 + 20 + 5 = 35.
            int x = tv_name.Location.X;
            int y = tv_name.Height + tv_name.Location.Y + 5;
            content.Location = new Point(x, y);
            // Row height is the content top plus content height plus a 15px bottom margin. A 96px
            // file bubble gives 35 + 15 + 96 = 146.
            Size = new Size(item_width, y + 15 + content.Height);
            // Content is added to the controls that the designer already created, so each call
            // adds one more child.
            Controls.Add(content);
            AvatarLoader.Instance.DisplayAvatar(message.fromUserId, message.fromUserName, iv_head);
            tv_name.Text = message.fromUserName;
            // timeSend is converted to a long before being formatted. A value Convert.ToInt64
            // cannot convert throws here, after the content has already been added.
            tv_time.Text = TimeUtils.UserLastLoginTime(Convert.ToInt64(message.timeSend));
        }

        /*根据消息类型返回创建内容*/
        private Control CreateControlText(int width, string lighlight)
        {
            // When the read-and-destroy flag is 1, a fixed placeholder is shown instead of the
            // body. Otherwise trailing whitespace is trimmed from the body.
            var content = messageObject.isReadDel == 1 ? "[阅后即焚消息]" : messageObject.content.TrimEnd();
            // The helper returns RTF only when the text needs emoji rendering. An empty result
            // falls back to plain Text below.
            string rtf = BubbleUtils.CheckTextExistEmojiRtf(content, Color.WhiteSmoke);
            var layx = BubbleUtils.CreateTextControl(Color.WhiteSmoke);
            // The control is named with the message id so Item_CopyMessage can look it up again
            // through Controls by that key.
            layx.Name = messageObject.messageId;
            if (UIUtils.IsNull(rtf))
            {
                layx.Text = content;
            }
            else
            {
                layx.Rtf = rtf;
            }
            layx.LinkClicked += Link_MouseDown;
            // The size comes from the message's stored bubble dimensions, not from the width
            // argument, which this method does not use.
            layx.Size = new Size(messageObject.BubbleWidth, messageObject.BubbleHeight);
            if (!UIUtils.IsNull(lighlight))
            {
                // Only the first occurrence of the search term is coloured, and the match is made
                // against the displayed text. For example, searching "ab" in "xxabab" colours
                // characters 2 to 3 only.
                int index = layx.Text.IndexOf(lighlight);
                if (index > -1)
                {
                    layx.Select(index, lighlight.Length);
                    layx.SelectionColor = Color.FromArgb(26, 173, 25);
                    // Collapsing the selection to the start keeps the colouring but leaves no
                    // visible selection highlight.
                    layx.Select(0, 0);
                }
            }
            // Text and reply content bind the menu to the row and to the text control, so
            // right-clicking either opens it.
            BindMenuItemList(this);
            BindMenuItemList(layx);
            return layx;
        }

        private Control CreateControlFile()
        {
            var layout = new FileInfoLayout();
            layout.Name = "file_control";
            layout.Cursor = Cursors.Hand;
            layout.SetContentData(messageObject);
            // The 210x88 layout sits at (6,2) inside a 220x96 bubble, which leaves 4px on the
            // right and 6px below.
            layout.Size = new Size(210, 88);
            layout.Location = new Point(6, 2);
            var content = new Fendeza.views.DataBubbleControl();
            content.Radius = 4;
            content.FrameColor = Color.FromArgb(218, 218, 218);
            content.Controls.Add(layout);
            content.Size = new Size(CONTROL_WIDTH, 96);
            layout.MouseDown += File_MouseDown;
            BindMenuItemList(this);
            return content;
        }

        private Control CreateControlImage()
        {
            var content = new ImageLayoutx()
            {
                Name = messageObject.messageId,
                Size = new Size(messageObject.BubbleWidth, messageObject.BubbleHeight),
                Cursor = Cursors.Hand,
            };
            // Built with the message's stored bubble size. The Name lets Item_CopyMessage find the
            // control and copy its displayed image.
            content.SetImageData(messageObject, messageObject.BubbleWidth, messageObject.BubbleHeight);
            content.MouseDown += Image_MouseDown;
            BindMenuItemList(this);
            return content;
        }

        private Control CreateControlGif()
        {
            // The message content is used as a file name under Res\Gif. GetResourcePath returns
            // null for a name that escapes that folder, and the box then stays empty.
            string imagePath = GetResourcePath("Res\\Gif", string.Format("{0}", messageObject.content));
            PictureBox box = new PictureBox
            {
                SizeMode = PictureBoxSizeMode.Zoom
            };
            if (imagePath != null)
            {
                var image = new Bitmap(imagePath);
                box.Image = image;
            }
            box.Size = new System.Drawing.Size(120, 120);
            return box;
        }

        /// <summary>
        /// Resolves fileName against folder and returns the full path only if it still lies under
        /// that folder. For example, "a.gif" under "Res\Gif" yields "&lt;cwd&gt;\Res\Gif\a.gif",
        /// while "..\x" resolves to "&lt;cwd&gt;\Res\x", which fails the prefix check and yields
        /// null. The comparison ignores case.
        /// </summary>
        private static string GetResourcePath(string folder, string fileName)
        {
            // The trailing separator keeps a sibling folder that shares the prefix, such as
            // "Res\GifX", from passing the StartsWith test.
            string baseDir = Path.GetFullPath(folder + Path.DirectorySeparatorChar);
            string fullPath = Path.GetFullPath(Path.Combine(baseDir, fileName));
            return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase) ? fullPath : null;
        }

        private Control CreateControlEmojiAnim()
        {
            string imagePath = string.Empty;
            // Dice and rock-paper-scissors results come from content-derived file names checked by
            // GetResourcePath. A poke always uses one fixed image.
            if (messageObject.type == kWCMessageType.Type_Dice)
            {
                imagePath = GetResourcePath("Res\\Dice", string.Format("dice_{0}.png", messageObject.content));
            }
            else if (messageObject.type == kWCMessageType.Type_Rps)
            {
                imagePath = GetResourcePath("Res\\Jsb", string.Format("jsb_{0}.png", messageObject.content));
            }
            else if (messageObject.type == kWCMessageType.PokeMessage)
            {
                imagePath = string.Format("Res\\CYC\\cyc_l.png");
            }
            PictureBox box = new PictureBox
            {
                SizeMode = PictureBoxSizeMode.Zoom
            };
            if (imagePath != null)
            {
                var image = new Bitmap(imagePath);
                box.Image = image;
            }
            // Animated emoji results are drawn at 60x60, half the 120x120 used for GIF stickers.
            box.Size = new System.Drawing.Size(60, 60);
            return box;
        }

        private Control CreateControlVideo()
        {
            var layx = new ImageViewxVideo();
            layx.Size = new Size(messageObject.BubbleWidth, messageObject.BubbleHeight);
            // The thumbnail loads through the shared loader into this control. The bubble size is
            // set first from the stored dimensions.
            ThubImageLoader.Instance.LoadImage(messageObject, layx, null);
            layx.MouseDown += Video_MouseDown;
            BindMenuItemList(this);
            return layx;
        }

        private Control CreateControlVoice()
        {
            // The voice layout sizes itself from the message. No size is set here, and the context
            // menu is not bound.
            var layx = new VoiceLayoutx();
            layx.SetDataContent(messageObject);
            layx.MouseDown += Voice_MouseDown;
            return layx;
        }

        private Control CreateControlLocation()
        {
            var layx = new LocationLayoutx();
            layx.Size = new Size(CONTROL_WIDTH, 144);
            layx.SetDataContent(messageObject);
            // Location uses MouseClick and reacts to any button. Most other content types handle
            // only left MouseDown.
            layx.MouseClick += Location_MouseDown;
            return layx;
        }

        private Control CreateControlHistroy()
        {
            // Content is expected to be a JSON array of message records. The layout receives the
            // raw list and the objectId, which is also used as the window title when the item is
            // opened.
            var records = JsonConvert.DeserializeObject<List<Object>>(messageObject.content);
            var layout = new HistoryLayout();
            layout.Cursor = Cursors.Hand;
            layout.SetDataContent(records, messageObject.objectId);
            layout.Location = new Point(6, 2);
            var content = new Fendeza.views.DataBubbleControl();
            content.Radius = 4;
            content.FrameColor = Color.FromArgb(218, 218, 218);
            content.Controls.Add(layout);
            // The bubble width is fixed at 236. Its height follows the layout, plus 4px.
            content.Size = new Size(CONTROL_WIDTH + 16, layout.Height + 4);
            layout.MouseClick += Histroy_MouseDown;
            return content;
        }

        private Control CreateControlReply(int width, string lighlight)
        {
            // Reply content is shown exactly like text, including search highlighting and menu
            // binding.
            return CreateControlText(width, lighlight);
        }

        /// <summary>
        /// Kept only so ChangeRedpacketState can redraw the red-packet card later. It stays null
        /// for other message types.
        /// </summary>
        private CardInfoLayout redpacket;

        private Control CreateControlRedPacket()
        {
            var action = new CardInfoLayout();
            action.BackColor = Color.FromArgb(235, 87, 69);
            action.Cursor = Cursors.Hand;
            // The card is drawn as opened when isDownload is 1.
            action.SetRedPackageData(messageObject.content, messageObject.isMySend2, messageObject.isDownload == 1);
            action.Location = new Point(2, 2);
            this.redpacket = action;
            var content = new Fendeza.views.DataBubbleControl()
            {
                Radius = 4,
                FrameColor = Color.FromArgb(218, 218, 218),
                FillColor = Color.FromArgb(235, 87, 69),
                Controls = { action },
                Size = new Size(CONTROL_WIDTH + 12, action.Height + 4),
            };
            return content;
        }

        /// <summary>
        /// Does nothing unless this row was built as a red packet. Otherwise it writes the new
        /// opened flag back to the message and redraws the card with it.
        /// </summary>
        internal void ChangeRedpacketState(bool state)
        {
            if (redpacket != null)
            {
                messageObject.isDownload = state ? 1 : 0;
                redpacket.SetRedPackageData(messageObject.content, messageObject.IsMySend(), state);
            }
        }

        private Control CreateControlMoney()
        {
            // Parsed with the invariant culture. Text that is not a number throws and stops
            // SetItemData.
            float money = float.Parse(messageObject.content, System.Globalization.CultureInfo.InvariantCulture);
            var action = new CardInfoLayout();
            action.BackColor = Color.FromArgb(237, 161, 80);
            action.Cursor = Cursors.Hand;
            action.SetTransferData(money, messageObject.fileName, messageObject.isMySend2, messageObject.isDownload == 1);
            action.Location = new Point(2, 2);
            var content = new Fendeza.views.DataBubbleControl()
            {
                Radius = 4,
                FrameColor = Color.FromArgb(218, 218, 218),
                FillColor = Color.FromArgb(237, 161, 80),
                Controls = { action },
                Size = new Size(CONTROL_WIDTH + 12, action.Height + 4),
            };
            return content;
        }

        private Control CreateControlOther(int width)
        {
            var tipLabel = new LabelEx();
            // Single-line label of fixed height 25, sized to the width computed in SetItemData.
            tipLabel.Font = Applicate.myFont;
            tipLabel.Text = ToMessageTipText(messageObject);
            tipLabel.Size = new System.Drawing.Size(width, 25);
            return tipLabel;
        }

        private Control CreateControlRemind(int width)
        {
            var tipLabel = new LabelEx();
            tipLabel.Font = Applicate.myFont;
            tipLabel.Text = messageObject.content;
            // Unlike the fallback label, the remind label uses the message's stored bubble size
            // and ignores width.
            tipLabel.Size = new System.Drawing.Size(messageObject.BubbleWidth, messageObject.BubbleHeight);
            return tipLabel;
        }

        /*根据系统消息类型创建提示信息*/
        private string ToMessageTipText(MessageObject message)
        {
            switch (message.type)
            {
                case kWCMessageType.VideoChatEnd:
                    return "[结束了视频通话]";
                case kWCMessageType.AudioChatEnd:
                    return "[结束了语音通话]";
                case kWCMessageType.VideoChatCancel:
                case kWCMessageType.AudioChatCancel:
                    // timeLen carries the call outcome here: 1 means rejected, -1 means not
                    // answered in time, and anything else means cancelled. For a message not sent
                    // by this user with timeLen -1, the text is the other-party prefix plus the
                    // timeout word, wrapped by AddBrackets.
                    var tip = message.timeLen == 1 ? "已拒绝" : message.timeLen == -1 ? "超时未接听" : "已取消";
                    return EQControlManager.AddBrackets((message.isMySend2 ? "" : "对方") + tip);
                case kWCMessageType.MeetingGroupShare:
                    return "[群会议邀请]";
                case kWCMessageType.LiveShare:
                    return "[直播分享]";
                case kWCMessageType.RoomVerityConfirm:
                    return "[群组邀请]";
                case kWCMessageType.PokeMessage:
                    return "[戳一戳]";
                case kWCMessageType.Type_Dice:
                case kWCMessageType.Type_Rps:
                    return "[表情]";
                case kWCMessageType.InformationShare:
                    return "[社交圈]";
                case kWCMessageType.WeGameShare:
                    return "[小游戏分享]";
                case kWCMessageType.RoomNotice:
                case kWCMessageType.RoomNoticeEdit:
                    return "[群公告]";
                case kWCMessageType.Link:
                    return "[链接]";
                case kWCMessageType.Card:
                    return "[名片]";
                case kWCMessageType.ImageTextSingle:
                    return "[单条图文]";
                case kWCMessageType.ImageTextMany:
                    return "[多条图文]";
                case kWCMessageType.TYPE_SECURE_LOST_KEY:
                    return "[请求群组通信密钥]";
                case kWCMessageType.GoodsShare:
                    return "[商品分享]";
                case kWCMessageType.CompanyInviteJoin:
                    return "[公司邀请消息]";
                case kWCMessageType.Visitors_Request_Assess:
                    return "[客服请求评价]";
                case kWCMessageType.RoomIsVerify:
                    return "[群组邀请确认消息]";
                case kWCMessageType.AudioMeetingSetSpeaker:
                    // Speaker changes show the message's own content in brackets rather than a
                    // fixed label.
                    return EQControlManager.AddBrackets(message.content);
                case kWCMessageType.RoomVote:
                    return "[群投票]";
                case kWCMessageType.WorkDaily:
                    return EQControlManager.AddBrackets("工作日志");
                case kWCMessageType.WorkNotice:
                    return EQControlManager.AddBrackets("工作通知");
                case kWCMessageType.LocationShare:
                    return EQControlManager.AddBrackets("位置共享");
                case kWCMessageType.PlanDay:
                case kWCMessageType.PlanInvite:
                case kWCMessageType.PlanRemind:
                    return EQControlManager.AddBrackets("日程");
                case kWCMessageType.ShareNormal:
                case kWCMessageType.ShareNormal_Work:
                    return EQControlManager.AddBrackets("通用消息");
                default:
                    return string.Format("未处理的消息类型{0}", message.type);
            }
        }

        /// <summary>
        /// Sets the item's shared menu on the given control. Binding the same control again just
        /// reassigns the same menu.
        /// </summary>
        public void BindMenuItemList(Control item)
        {
            item.ContextMenu = this.mContextMenu;
        }

        //复制消息
        private void Item_CopyMessage(object sender, EventArgs e)
        {
            if (messageObject.type == kWCMessageType.Image)
            {
                // Looks up the content control by the message id it was named with. Image copies
                // the image currently displayed.
                var image = this.Controls[messageObject.messageId] as ImageLayoutx;
                ClipboardUtils.CopyMessage(messageObject, image.GetDisplayImage());
            }
            else if (messageObject.type == kWCMessageType.Text || messageObject.type == kWCMessageType.Reply)
            {
                var richText = this.Controls[messageObject.messageId] as RichTextBox;
                // For text and reply, only the text the user has selected is copied, not the whole
                // message.
                ClipboardUtils.CopyMessage(messageObject, richText.SelectedText);
            }
            else
            {
                // Every other type copies the raw content string.
                ClipboardUtils.CopyMessage(messageObject, messageObject.content);
            }
        }

        //转发消息
        private void Item_FowardMessage(object sender, EventArgs e)
        {
            // Zeroes the stored bubble size on the same message object this item holds, then
            // forwards it. The control already on screen keeps its size.
            messageObject.BubbleWidth = 0;
            messageObject.BubbleHeight = 0;
            MsgUtils.FowardMsgToFd(messageObject, 0, false);
        }

        //收藏消息
        private void Item_CollectMessage(object sender, EventArgs e)
        {
            CollectUtils.CollectMessage(messageObject, false);
        }

        private void File_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                var content = sender as FileInfoLayout;
                // A file opens only when the layout reports status 0. Any other status shows a
                // downloading tip instead.
                if(content.Status == 0) 
                {
                    ChatClick.ChatOpenFile(messageObject, content);
                }
                else
                {
                    HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("downloading", "下载中"));
                }
            }
        }

        private void Image_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            // Reuses an open image viewer and brings it forward, or creates a new one. The second
            // argument is true only for messages that are not read-and-destroy.
            var frm = Applicate.GetWindow<FrmLookImage2>();
            if (frm == null)
            {
                frm = new FrmLookImage2();
            }
            else
            {
                Applicate.FormShow(frm);
            }
            frm.ShowImage(messageObject, messageObject.isReadDel == 0);
        }

        private void Link_MouseDown(object sender, LinkClickedEventArgs e)
        {
            var frm = new FrmBrowser() {  Text = "浏览器" };
            frm.OpenUrl(e.LinkText);
        }

        private void Video_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            Mediax.OpenVideoPlay(messageObject, true);
        }

        private void Voice_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            var content = sender as VoiceLayoutx;
            // At most one voice player window is kept: an open one is stopped and closed before a
            // new one is created.
            var frm = Applicate.GetWindow<WinFrmTalk.View.FrmvoiceTest>();
            if (frm != null)
            {
                frm.StopPlay();
                frm.Close();
            }
            frm = new WinFrmTalk.View.FrmvoiceTest();
            // Without a playback device, a tip is shown and the new window is never displayed.
            if (!frm.GetDevicde())
            {
                //获取不到播放设备
                HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("no_playback_device_found", "未发现播放设备"));
                return;
            }
            frm.userVoiceplayer1.VidoShowList(messageObject);
            var pt = content.PointToScreen(content.Location);
            // The popup is placed from the voice control's screen position, 20px above it.
            frm.Location = new Point(pt.X - content.Location.X, pt.Y - 20);
            frm.BringToFront();
            frm.Show();
        }

        private void Histroy_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            var frm = Applicate.GetWindow<WinFrmTalk.View.FrmHistoryRecord>();
            // If the record window already shows this same message, it is just brought forward
            // instead of being rebuilt.
            if (frm != null && frm.MsgId == messageObject.messageId)
            {
                Applicate.FormShow(frm);
                return;
            }
            frm = new WinFrmTalk.View.FrmHistoryRecord();
            frm.TitleText = messageObject.objectId;
            // Each element of the JSON array is serialised back to text with ToString and parsed
            // again as a full MessageObject for the record window.
            var records = JsonConvert.DeserializeObject<List<Object>>(messageObject.content);
            List<MessageObject> messages = new List<MessageObject>();
            foreach (object item in records)
            {
                MessageObject mm = JsonConvert.DeserializeObject<MessageObject>(item.ToString());
                messages.Add(mm);
            }
            frm.SetMessageList(messages, messageObject.messageId);
            frm.Show();
        }

        private void Location_MouseDown(object sender, EventArgs e)
        {
            // Maps open only when an API key is configured. Otherwise a tip is shown and nothing
            // opens.
            if (UIUtils.IsNull(ChatExtend.BaiduAPI_Key))
            {
                HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("please_configure_baidu_api_key", "请先配置百度API_KEY"));
                return;
            }
            // An open browser window is reused and brought forward before the map is loaded into
            // it.
            var frm = Applicate.GetWindow<FrmBrowser>();
            if (frm == null)
            {
                frm = new FrmBrowser();
            }
            else
            {
                Applicate.FormShow(frm);
            }
            frm.OpenMap(messageObject);
        }


    }
}
