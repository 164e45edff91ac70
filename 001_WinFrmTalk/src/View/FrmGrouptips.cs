using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BaseControls;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;

namespace WinFrmTalk.View
{
    /// <summary>
    /// The notices of a group, newest first: each with its publisher, time and text, read from the
    /// group's stored notice messages (a notice edited later shows its newest text). The owner and
    /// managers (CurrentRole 1 or 2) also get a box to publish a new notice through the server,
    /// which sends it to the members as a notice message.
    /// </summary>
    public class FrmGrouptips : FrmBase
    {
        /// <summary>
        /// The user's role in the group (1 owner, 2 manager, else member).
        /// </summary>
        public int CurrentRole;

        private Friend room;
        private readonly FlowLayoutPanel listPanel;
        private readonly Label lblEmpty;
        private readonly Panel publishPanel;
        private readonly TextBox txtNotice;

        public FrmGrouptips()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            Font = Applicate.myFont;
            ClientSize = new Size(380, 520);
            Text = LanguageXmlUtils.GetValue("group_notice", "群公告");
            listPanel = new FlowLayoutPanel
            {
                Bounds = new Rectangle(1, 41, 378, 478),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                FlowDirection = FlowDirection.TopDown,
                WrapContents = false,
                AutoScroll = true,
                BackColor = Color.White
            };
            lblEmpty = new Label { AutoSize = false, Size = new Size(340, 60), TextAlign = ContentAlignment.MiddleCenter, ForeColor = Color.Gray, Text = LanguageXmlUtils.GetValue("no_group_notice", "暂无群公告") };
            // A notice is at most 600 characters.
            txtNotice = new TextBox { Bounds = new Rectangle(16, 8, 346, 56), Multiline = true, ScrollBars = ScrollBars.Vertical, MaxLength = 600, BorderStyle = BorderStyle.FixedSingle };
            var btnPublish = new ButtonEx
            {
                Text = LanguageXmlUtils.GetValue("publish", "发布"),
                Bounds = new Rectangle(282, 70, 80, 28),
                Raduis = 3,
                Cursor = Cursors.Hand,
                FillColor = Applicate.BackColor,
                EnterColor = Applicate.EnterColor,
                FrameColor = Applicate.FrameColor,
                ForeColor = Color.White
            };
            btnPublish.Click += (s, e) => Publish();
            publishPanel = new Panel { Dock = DockStyle.Bottom, Height = 106, BackColor = Color.FromArgb(247, 247, 247), Visible = false };
            publishPanel.Controls.Add(txtNotice);
            publishPanel.Controls.Add(btnPublish);
            Controls.Add(listPanel);
            Controls.Add(publishPanel);
            // a notice published (here or by another manager) shows once it arrives in the group's chat
            Messenger.Default.Register<MessageObject>(this, "update_normal_message", msg =>
            {
                // Only notices and notice edits whose chat is this group's jid reload the list.
                if (room != null && !IsDisposed && (msg.type == kWCMessageType.RoomNotice || msg.type == kWCMessageType.RoomNoticeEdit) && msg.ChatJid == room.UserId)
                {
                    LoadData();
                }
            });
            // Unregistered on close, so the messenger no longer calls into a closed form.
            FormClosed += (s, e) => Messenger.Default.Unregister(this);
        }

        public void SetData(Friend friend)
        {
            room = friend;
            if (friend != null)
            {
                Text = LanguageXmlUtils.GetValue("group_notice", "群公告") + " - " + friend.GetRemarkName();
            }
        }

        /// <summary>
        /// Fills the list from the group's notice messages and shows the publish box to the owner
        /// and managers.
        /// </summary>
        public void LoadData()
        {
            // Roles 1 (owner) and 2 (manager) get the publish box.
            bool manager = CurrentRole == (int)GroupUserRole.Creator || CurrentRole == (int)GroupUserRole.Manager;
            publishPanel.Visible = manager;
            // 42 is the area above the list. With ClientSize height 520 the list is 520 - 42 - 106
            // = 372 for a manager and 478 for others.
            listPanel.Height = ClientSize.Height - 42 - (manager ? publishPanel.Height : 0);
            // Layout is held while every item is replaced.
            listPanel.SuspendLayout();
            listPanel.Controls.Clear();
            var notices = new List<MessageObject>();
            if (room != null)
            {
                notices.AddRange(MessageObjectDao.Instance.GetHistoryMessagesByType(room.UserId, kWCMessageType.RoomNotice) ?? new List<MessageObject>());
                notices.AddRange(MessageObjectDao.Instance.GetHistoryMessagesByType(room.UserId, kWCMessageType.RoomNoticeEdit) ?? new List<MessageObject>());
            }
            // One entry per notice id (an edit carries the id of the notice it changes), newest text.
            var shown = notices.OrderByDescending(m => m.timeSend)
                .GroupBy(m => UIUtils.IsNull(m.fileName) ? m.messageId : m.fileName)
                .Select(g => g.First())
                .ToList();
            // GroupBy keeps the source order, so each group's first message is its newest and the
            // groups come out newest first.
            foreach (MessageObject notice in shown)
            {
                listPanel.Controls.Add(CreateItem(notice));
            }
            // The empty label is reused and only added when no notice is left.
            if (shown.Count == 0)
            {
                listPanel.Controls.Add(lblEmpty);
            }
            listPanel.ResumeLayout();
        }

        private Control CreateItem(MessageObject notice)
        {
            // 24 narrower than the panel, so the 8 left margin and a scrollbar fit without
            // horizontal scrolling.
            int width = listPanel.ClientSize.Width - 24;
            var item = new Panel { Width = width, Margin = new Padding(8, 6, 0, 6), BackColor = Color.White };
            var lblHead = new Label
            {
                AutoSize = false,
                Bounds = new Rectangle(8, 4, width - 16, 24),
                ForeColor = Color.Gray,
                Text = notice.fromUserName + "  " + TimeUtils.FromatTime((long)notice.timeSend, "yyyy-MM-dd HH:mm")
            };
            // The height is measured with word wrap at the label's width, plus 6. For example,
            // text 40 high gives a 46-high label and an item of 30 + 46 + 8 = 84.
            int textHeight = TextRenderer.MeasureText(notice.content ?? "", Font, new Size(width - 16, 0), TextFormatFlags.WordBreak).Height + 6;
            var lblText = new Label
            {
                AutoSize = false,
                Bounds = new Rectangle(8, 30, width - 16, textHeight),
                ForeColor = Color.FromArgb(51, 51, 51),
                Text = notice.content
            };
            item.Controls.Add(lblHead);
            item.Controls.Add(lblText);
            item.Height = 30 + textHeight + 8;
            item.Paint += (s, e) =>
            {
                using (var pen = new Pen(Color.FromArgb(235, 235, 235)))
                {
                    // A separator along the bottom edge of each notice.
                    e.Graphics.DrawLine(pen, 8, item.Height - 1, item.Width - 8, item.Height - 1);
                }
            };
            return item;
        }

        private void Publish()
        {
            string text = txtNotice.Text.Trim();
            // An empty or all-space notice, or no group set, only shows the tip.
            if (room == null || UIUtils.IsNull(text))
            {
                ShowTip(LanguageXmlUtils.GetValue("input_is_empty", "输入为空"), true);
                return;
            }
            HttpUtils.Instance.Post().Url(Applicate.URLDATA.data.apiUrl + "room/notices/add")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("roomId", room.RoomId)
                .AddParams("text", text)
                .Build().Execute((success, data) =>
                {
                    // The list is not reloaded here. The new notice appears when its message
                    // reaches the group's chat.
                    if (success && !IsDisposed)
                    {
                        txtNotice.Clear();
                        ShowTip(LanguageXmlUtils.GetValue("publish_succeeded", "发布成功"), true);
                    }
                });
        }
    }
}
