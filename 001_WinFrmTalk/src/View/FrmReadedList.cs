/*
 * Lists the readers of one group message. The caller sets messageObject and GetFriend, then calls
 * HttpGetData(0). Each reply adds one page of rows. When the page is full, a "load more" label is
 * appended; its click asks for the next page, computed from the number of rows loaded so far. The
 * running count is shown in the title.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Dictionarys;
using WinFrmTalk.Model;

namespace WinFrmTalk.View
{
    /// <summary>
    /// Who has read one of the user's group messages, first reader first: avatar, name and when.
    /// The readers come from the server a page at a time ("room/message/readList"); a full page
    /// ends with a row that loads the next.
    /// </summary>
    public class FrmReadedList : FrmBase
    {
        /// <summary>
        /// The page size sent to the server and also the test for a full page: a reply of exactly
        /// 20 readers shows the load-more row.
        /// </summary>
        private const int PageSize = 20;

        /// <summary>The group message whose readers are shown.</summary>
        public MessageObject messageObject;
        /// <summary>The group it was sent in.</summary>
        public Friend GetFriend;

        private readonly FlowLayoutPanel listPanel;
        private readonly Label lblMore;
        /// <summary>
        /// Rows loaded so far. It is reset on page 0 and divided by PageSize to pick the next page.
        /// </summary>
        private int count;

        /// <summary>One reader as the server sends it: timeSend in seconds.</summary>
        public class ReadItem
        {
            public string userId;
            public string nickname;
            /// <summary>
            /// Passed to TimeUtils.ChatMessageTime to build the row's time text.
            /// </summary>
            public double timeSend;
        }

        public FrmReadedList()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            Font = Applicate.myFont;
            ClientSize = new Size(320, 460);
            Text = LanguageXmlUtils.GetValue("read_list", "已读列表");
            listPanel = new FlowLayoutPanel
            {
                Bounds = new Rectangle(1, 41, 318, 418),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                FlowDirection = FlowDirection.TopDown,
                WrapContents = false,
                AutoScroll = true,
                BackColor = Color.White
            };
            // Created once and moved to the end of the list after each full page, so it is never
            // added twice.
            lblMore = new Label
            {
                AutoSize = false,
                Size = new Size(290, 32),
                TextAlign = ContentAlignment.MiddleCenter,
                ForeColor = Color.FromArgb(78, 169, 233),
                Cursor = Cursors.Hand,
                Text = LanguageXmlUtils.GetValue("load_more", "加载更多")
            };
            // The label appears only after a full page, so count is a multiple of PageSize here.
            // For example, 40 rows loaded asks for page 2.
            lblMore.Click += (sender, e) => HttpGetData(count / PageSize);
            Controls.Add(listPanel);
        }

        /// <summary>Loads page pageIndex (0 the first) of the readers and adds them to the list; page 0 starts it again.</summary>
        public void HttpGetData(int pageIndex)
        {
            // Without the message and its group there is nothing to ask for.
            if (messageObject == null || GetFriend == null)
            {
                return;
            }
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "room/message/readList")
                .AddParams("roomJid", GetFriend.UserId)
                .AddParams("messageId", messageObject.messageId)
                .AddParams("pageIndex", pageIndex.ToString())
                .AddParams("pageSize", PageSize.ToString())
                .Build()
                .ExecuteJson<List<ReadItem>>((success, readers) =>
                {
                    // A failed reply leaves the list as it was.
                    if (!success || IsDisposed)
                    {
                        return;
                    }
                    // Page 0 clears the rows and the count, so calling HttpGetData(0) again
                    // reloads the whole list.
                    if (pageIndex == 0)
                    {
                        listPanel.Controls.Clear();
                        count = 0;
                    }
                    // Layout is suspended while up to 20 rows are added, so the panel lays out
                    // once.
                    listPanel.SuspendLayout();
                    // Taken out first so new rows land above it; it goes back below them only
                    // after a full page.
                    listPanel.Controls.Remove(lblMore);
                    foreach (ReadItem reader in readers ?? new List<ReadItem>())
                    {
                        listPanel.Controls.Add(CreateItem(reader));
                        count++;
                    }
                    // A short page is the last one, so no load-more row follows it. An exact
                    // multiple of 20 readers needs one more request, which returns fewer.
                    if (readers != null && readers.Count == PageSize)
                    {
                        listPanel.Controls.Add(lblMore);
                    }
                    listPanel.ResumeLayout();
                    // The title shows the number of readers loaded so far.
                    Text = string.Format(LanguageXmlUtils.GetValue("people", "已读({0})"), count);
                });
        }

        private Control CreateItem(ReadItem reader)
        {
            var item = new Panel { Size = new Size(290, 52), Margin = new Padding(8, 2, 0, 2), BackColor = Color.White };
            // The name known for this user in the group is preferred; the server's nickname is
            // used when none is found.
            string name = NicknameDictionary.Instance.GetUserName(reader.userId, GetFriend.RoomId, "");
            name = UIUtils.IsNull(name) ? reader.nickname : name;
            var head = new AvatarViewx { Bounds = new Rectangle(4, 8, 36, 36), SizeMode = PictureBoxSizeMode.Zoom };
            AvatarLoader.Instance.DisplayAvatar(reader.userId, name, head);
            var lblName = new Label { AutoSize = false, AutoEllipsis = true, Bounds = new Rectangle(50, 6, 230, 22), ForeColor = Color.FromArgb(51, 51, 51), Text = name };
            var lblTime = new Label
            {
                AutoSize = false,
                Bounds = new Rectangle(50, 28, 230, 18),
                ForeColor = Color.Gray,
                Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel),
                Text = TimeUtils.ChatMessageTime(reader.timeSend)
            };
            item.Controls.AddRange(new Control[] { head, lblName, lblTime });
            return item;
        }
    }
}
