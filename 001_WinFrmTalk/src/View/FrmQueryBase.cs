/*
 * A base search window plus three searches built on it. A subclass supplies Search, which calls
 * the server and hands rows to ShowResults. The base handles the box, the button and Enter, and
 * turns each row into a clickable panel whose click runs that row's own action. The contact and
 * official-account searches share SearchUsers and differ only in the user type they send. The
 * group search builds group contacts from the raw JSON and joins a group the user is not yet in
 * before opening it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BaseControls;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;

namespace WinFrmTalk.View
{
    /// <summary>
    /// A search window of the "+" menu: a box and 搜索 (or Enter); the hits show as rows (avatar,
    /// name, a grey detail) that do their own thing when clicked.
    /// </summary>
    public abstract class FrmQueryBase : FrmBase
    {
        private readonly TextBox txtKeyword = new TextBox { Bounds = new Rectangle(20, 68, 290, 28) };
        private readonly FlowLayoutPanel pnlResult = new FlowLayoutPanel { Bounds = new Rectangle(10, 106, 390, 334), AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
        /// <summary>
        /// Shown only when a search returns no rows.
        /// </summary>
        private readonly Label lblEmpty = new Label { Bounds = new Rectangle(10, 130, 390, 24), TextAlign = ContentAlignment.MiddleCenter, ForeColor = Color.Gray, Visible = false };

        protected FrmQueryBase(string title, string tips)
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            Font = Applicate.myFont;
            ClientSize = new Size(410, 450);
            Text = title;
            lblEmpty.Text = LanguageXmlUtils.GetValue("no_data", "没有找到相关结果");
            var btnSearch = new ButtonEx
            {
                Bounds = new Rectangle(320, 67, 70, 30), Raduis = 3, Cursor = Cursors.Hand, ForeColor = Color.White, Text = LanguageXmlUtils.GetValue("search", "搜索"),
                FillColor = Applicate.BackColor, FrameColor = Applicate.FrameColor, EnterColor = Applicate.EnterColor
            };
            var lblTips = new Label { Bounds = new Rectangle(20, 46, 290, 20), ForeColor = Color.Gray, Text = tips };
            btnSearch.Click += (s, e) => StartSearch();
            txtKeyword.KeyPress += (s, e) =>
            {
                // 13 is the carriage-return character, so Enter starts a search. Handled keeps the
                // key from reaching the box.
                if (e.KeyChar == 13)
                {
                    e.Handled = true;
                    StartSearch();
                }
            };
            Controls.AddRange(new Control[] { lblTips, txtKeyword, btnSearch, lblEmpty, pnlResult });
        }

        public string Keyword
        {
            // Trimmed here, so StartSearch and Search both get the keyword without surrounding
            // spaces.
            get { return txtKeyword.Text.Trim(); }
            set { txtKeyword.Text = value; }
        }

        public void StartSearch()
        {
            // A blank or whitespace-only keyword sends no request.
            if (!UIUtils.IsNull(Keyword))
            {
                Search(Keyword);
            }
        }

        /// <summary>Asks for the hits of keyword, then calls ShowResults.</summary>
        protected abstract void Search(string keyword);

        /// <summary>The hits: who (a contact or a group), the detail under the name, and what a click does.</summary>
        protected void ShowResults(List<(Friend Who, string Detail, Action Open)> rows)
        {
            // Results arrive in a server callback that may run after the window was closed.
            if (IsDisposed)
            {
                return;
            }
            // Each search replaces the previous hits instead of adding to them.
            pnlResult.Controls.Clear();
            lblEmpty.Visible = rows.Count == 0;
            foreach (var row in rows)
            {
                // Tag keeps the contact or group that the row shows.
                var item = new Panel { Size = new Size(366, 56), Margin = new Padding(0), Cursor = Cursors.Hand, Tag = row.Who };
                var head = new AvatarViewx { Bounds = new Rectangle(10, 8, 40, 40), SizeMode = PictureBoxSizeMode.StretchImage };
                var name = new Label { Bounds = new Rectangle(60, 8, 290, 22), AutoEllipsis = true, UseMnemonic = false, Text = row.Who.GetRemarkName() };
                var detail = new Label { Bounds = new Rectangle(60, 30, 290, 20), AutoEllipsis = true, UseMnemonic = false, ForeColor = Color.Gray, Text = row.Detail };
                item.Controls.AddRange(new Control[] { head, name, detail });
                AvatarLoader.Instance.DisplayAvatar(row.Who, head);
                // Copied into a local, so every handler of this row calls this row's action.
                Action open = row.Open;
                // The handlers go on the panel and on each child, because a click or hover on a
                // child is not raised on the panel.
                foreach (Control crl in new Control[] { item, head, name, detail })
                {
                    crl.Click += (s, e) => open();
                    crl.MouseEnter += (s, e) => item.BackColor = Color.FromArgb(240, 240, 240);
                    crl.MouseLeave += (s, e) => item.BackColor = Color.White;
                }
                pnlResult.Controls.Add(item);
            }
        }

        /// <summary>The profile card of a user found (its buttons add, message and so on).</summary>
        protected static void ShowCard(string userId)
        {
            new FrmMemberBasic().BandMemberData(userId);
        }
    }

    /// <summary>添加好友: finds users by name or id (user/search); a hit opens its profile card.</summary>
    public class FrmFriendQuery : FrmQueryBase
    {
        public FrmFriendQuery() : base(LanguageXmlUtils.GetValue("add_friend", "添加好友"), LanguageXmlUtils.GetValue("input_nickname_or_account", "输入昵称或通讯号"))
        {
        }

        protected override void Search(string keyword)
        {
            // User type "1" here and "2" in the official-account search are the only difference
            // between the two searches.
            SearchUsers(keyword, "1", ShowResults);
        }

        /// <summary>The users of type userType found by keyword, as rows that open the card.</summary>
        internal static void SearchUsers(string keyword, string userType, Action<List<(Friend, string, Action)>> show)
        {
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "user/search")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("keyword", keyword)
                .AddParams("userType", userType)
                .Build()
                .ExecuteJson<List<Friend>>((success, users) =>
                {
                    var rows = new List<(Friend, string, Action)>();
                    // A failed or empty reply gives a null list, which is treated as no users, so
                    // the empty label shows.
                    foreach (Friend user in users ?? new List<Friend>())
                    {
                        // The local contact table only decides the "already friend" note; the row
                        // itself shows the user from the server reply.
                        Friend local = FriendDao.Instance.GetByUserId(user.UserId);
                        string detail = LanguageXmlUtils.GetValue("account_IM", "通讯号") + ": " + user.UserId
                            + (local?.Status == (int)FriendStatus.FRIEND_STATUS_NORMAL ? "  " + LanguageXmlUtils.GetValue("already_friend", "已是好友") : "");
                        // Every hit opens the profile card, whether or not the user is already a
                        // friend.
                        rows.Add((user, detail, () => ShowCard(user.UserId)));
                    }
                    show(rows);
                });
        }
    }

    /// <summary>搜索公众号: finds official accounts (user/search, userType 2); a hit opens its card.</summary>
    public class FrmOfficialAccount : FrmQueryBase
    {
        public FrmOfficialAccount() : base(LanguageXmlUtils.GetValue("search_account", "搜索公众号"), LanguageXmlUtils.GetValue("input_public_name", "输入公众号名称"))
        {
        }

        protected override void Search(string keyword)
        {
            FrmFriendQuery.SearchUsers(keyword, "2", ShowResults);
        }
    }

    /// <summary>
    /// 添加群组: finds groups by name (room/search). A group the user is in opens its chat; another
    /// one is joined (room/join), kept as a contact and opened.
    /// </summary>
    public class FrmGroupQuery : FrmQueryBase
    {
        public FrmGroupQuery() : base(LanguageXmlUtils.GetValue("add_group", "添加群组"), LanguageXmlUtils.GetValue("input_group_name", "输入群组名称"))
        {
        }

        protected override void Search(string keyword)
        {
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "room/search")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("keyword", keyword)
                .Build()
                .Execute((success, data) =>
                {
                    var rows = new List<(Friend, string, Action)>();
                    // The "data" entry is read as a JSON array. When it is missing or not an
                    // array, an empty array is used, which gives zero rows and the empty label.
                    foreach (var room in (data.TryGetValue("data", out object list) ? list as Newtonsoft.Json.Linq.JArray : null) ?? new Newtonsoft.Json.Linq.JArray())
                    {
                        // Each hit becomes a group contact with normal status. Its jid is the user
                        // id and the room id is kept separately; room/join uses the id and the
                        // socket join uses the jid.
                        var group = new Friend { UserId = (string)room["jid"], RoomId = (string)room["id"], NickName = (string)room["name"], IsGroup = 1, Status = (int)FriendStatus.FRIEND_STATUS_NORMAL };
                        // isMember and userSize are cast directly, so every room in the reply must
                        // carry both as numbers.
                        bool member = (int)room["isMember"] == 1;
                        string detail = string.Format(LanguageXmlUtils.GetValue("group_member_count", "{0}人"), (int)room["userSize"])
                            + (member ? "  " + LanguageXmlUtils.GetValue("joined", "已加入") : "");
                        // group and member are fresh for each iteration, so each row's click opens
                        // its own group.
                        rows.Add((group, detail, () => Open(group, member)));
                    }
                    ShowResults(rows);
                });
        }

        private void Open(Friend group, bool member)
        {
            if (member)
            {
                // The stored local contact is preferred when present; otherwise the group built
                // from the search result is used.
                Messenger.Default.Send(FriendDao.Instance.GetByUserId(group.UserId) ?? group, "START_NEW_CHAT");
                Close();
                return;
            }
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "room/join")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("roomId", group.RoomId)
                .Build()
                .Execute((success, data) =>
                {
                    // On failure the window stays open and nothing is stored.
                    if (success)
                    {
                        // The group is saved as a local contact, then its relay is joined and its
                        // chat opened.
                        group.InsertAuto();
                        ChatMessageManager.mSocketCore.JoinRoom(group.UserId, 0);
                        HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("grouping_succeeded", "加群成功"), true);
                        Messenger.Default.Send(group, "START_NEW_CHAT");
                        Close();
                    }
                });
        }
    }
}
