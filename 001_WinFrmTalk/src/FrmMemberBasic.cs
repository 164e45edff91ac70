/*
 * Shows a small profile card for one user, placed next to the mouse pointer. BandMemberData and
 * ShowMemberData first paint any locally stored Friend record, then ask the server for fresh data:
 * group member details when a room is known, plain user data otherwise. Both responses go through
 * HandlerFriendJson, which merges the relationship fields, writes changed fields back to local
 * storage and calls ShowData. ShowData either fills the labels or masks them for a hidden user,
 * and assigns action tags to the five image buttons; ImgBtn_MouseClick later dispatches clicks by
 * those tags. The card closes itself when it loses activation and sets distory so that
 * SetUserOrigin skips late callbacks.
 */
using Newtonsoft.Json;
using RichTextBoxLinks;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.Helper;
using WinFrmTalk.Properties;

namespace WinFrmTalk
{
    public partial class FrmMemberBasic : FrmBase
    {
        /// <summary>
        /// Public flag read by the Deactivate handler; while it is true, the next deactivation
        /// disposes and closes the card.
        /// </summary>
        public bool isDeactivate = false;
        /// <summary>
        /// Set just before Dispose in the Deactivate handler. SetUserOrigin checks it and returns
        /// early, because server callbacks can arrive after the card's controls are gone.
        /// </summary>
        public bool distory = false;
        /// <summary>
        /// Replaces the designer's captions with localized strings, but only when multi-language
        /// support is enabled. Each key falls back to the label's current caption, except the
        /// account caption, whose fallback is a literal that matches its designer text.
        /// </summary>
        private void LoadLanguageText()
        {
            if (!Applicate.ENABLE_MULTI_LANGUAGE)
                return;

            lblRemarkName_text.Text = LanguageXmlUtils.GetValue("remark_name", lblRemarkName_text.Text);
            lblAddress_text.Text = LanguageXmlUtils.GetValue("address", lblAddress_text.Text);
            lblBirthday_text.Text = LanguageXmlUtils.GetValue("birthday", lblBirthday_text.Text);
            lblAccountIM_text.Text = LanguageXmlUtils.GetValue("account_IM", "通讯号");
            lbLasttime.Text = LanguageXmlUtils.GetValue("last_online_time", lbLasttime.Text);
        }

        /// <summary>
        /// Defaults to 1. ShowMemberData overwrites it with the room's setting unless the viewer's
        /// role is 1. OnMouseClickAddFriend refuses to run when it is 0, so here a 0 blocks adding
        /// friends from this card.
        /// </summary>
        private int AllowSendCard { get; set; } = 1;

        /// <summary>
        /// Colour of the presence dot that picHead_Paint draws over the avatar; SetUserStatus sets
        /// it and forces a repaint.
        /// </summary>
        public Color Statebrg = Color.Gray;
        /// <summary>
        /// Captions are localized after InitializeComponent because the labels must exist first.
        /// Both rich text boxes are switched to read mode so they behave as selectable labels.
        /// </summary>
        public FrmMemberBasic()
        {
            ControlBox = false;
            InitializeComponent();
            LoadLanguageText();
            lblAccount.SetReadMode();
            lastOnLineTime.SetReadMode();
            // HideCaret runs on every hover and move event, not just once, which keeps a caret
            // from showing in the read-only account box while the pointer is over it.
            lblAccount.MouseHover += delegate (object send, EventArgs e)
            {
                APIUtils.HideCaret(lblAccount.Handle);
            };
            lblAccount.MouseMove += delegate (object send, MouseEventArgs e)
            {
                APIUtils.HideCaret(lblAccount.Handle);
            };
            // Once the card has been active, losing the focus closes it (Mono raises no
            // deactivation while the card opens, which the first-Deactivate rule waited for).
            Activated += (s, e) => isDeactivate = true;
        }

        /// <summary>
        /// Public property that this class only reads. OnMouseClickEqCode uses its location when
        /// the current view is the group settings control, and OnMouseClickSendMsg closes it when
        /// it is set.
        /// </summary>
        public WinFrmTalk.View.FrmSMPGroupSet frmSMP {get;set;}
        /// <summary>
        /// The user shown on the card. It is filled first from local storage and then replaced in
        /// HandlerFriendJson by the object parsed from the server. Every click handler dereferences
        /// it, so it must be set before any button or label is used.
        /// </summary>
        private Friend FriendData { get; set; }
        /// <summary>
        /// Character count of the inviter's nickname at the start of the join text, or -1 when
        /// there is none. SetUserOrigin colours that many leading characters, and
        /// lblAccount_MouseClick follows the inviter only when the count is positive.
        /// </summary>
        private int SelectionLength { get; set; }

        /// <summary>
        /// Room of the member-details request; it is reused when the inviter link is clicked.
        /// </summary>
        private string RoomId { get; set; }
        private int CurrnetRole { get; set; }
        private string inviteUserId { get; set; }
        /// <summary>
        /// Taken from the friends object's fromAddType; -1 means unknown. It selects the caption in
        /// SetUserOrigin and the text in ToBecomeFriendStr.
        /// </summary>
        private int BecomeFriendType { get; set; }
        /// <summary>
        /// Sent as fromAddType when adding a friend: "2" when the card is opened through
        /// BandMemberData, "3" when it is opened from a group. It stays null if ShowMemberData
        /// takes the own-account path or finds no room.
        /// </summary>
        private string FromAddType { get; set; }
        /// <summary>
        /// Positions and shows the card first so it appears at once, paints cached data if the user
        /// is stored locally, then refreshes it through user/get. SelectionLength and
        /// BecomeFriendType are reset to -1 so values from an earlier display do not carry over.
        /// </summary>
        public void BandMemberData(string userId)
        {
            ChangeFormLocation();
            Friend friend = FriendDao.Instance.GetByUserId(userId);
            if (friend != null)
            {
                FriendData = friend;
                ShowData(friend, "", 0, true);
            }
            FromAddType = "2";
            SelectionLength = -1;
            BecomeFriendType = -1;
            RequestUserInfo(userId);
        }

        /// <summary>
        /// For the viewer's own account this behaves like BandMemberData, without setting
        /// FromAddType. For anyone else it requests member details only when the room JID resolves
        /// to a stored record with a RoomId. Otherwise the card keeps the cached data, or stays
        /// blank if there is none.
        /// </summary>
        public void ShowMemberData(string userId, string roomJId, int role = -1)
        {
            ChangeFormLocation();
            CurrnetRole = role;
            Friend friend = FriendDao.Instance.GetByUserId(userId);
            if (friend != null)
            {
                FriendData = friend;
                ShowData(friend, "", 0, true);
            }
            if (String.Equals(userId, Applicate.MyAccount.userId))
            {
                SelectionLength = -1;
                BecomeFriendType = -1;
                RequestUserInfo(userId);
            }
            else
            {
                Friend room = FriendDao.Instance.GetByUserId(roomJId);
                if (room != null && !UIUtils.IsNull(room.RoomId))
                {
                    // Role 1 overrides the room restriction. For example, with room.AllowSendCard
                    // 0, role 1 yields 1 and any other role copies the 0.
                    AllowSendCard = CurrnetRole == 1 ? 1 : room.AllowSendCard;
                    RoomId = room.RoomId;
                    FromAddType = "3";
                    SelectionLength = -1;
                    BecomeFriendType = -1;
                    RequestUserInfo(userId, room.RoomId);
                }
            }
        }

        /// <summary>
        /// Puts the card's top-left corner at the mouse pointer, then flips it left or up when it
        /// would run past the primary screen's edge. Example with width 320 on a 1920-wide screen
        /// and pointer X 1700: 1700+320 = 2020 ≥ 1920, so X becomes 1380. With height 333 on a
        /// 1080-high screen and pointer Y 900: 1233 ≥ 1080, so Y becomes 900-333+40 = 607, leaving
        /// the bottom edge 40 px below the pointer.
        /// </summary>
        private void ChangeFormLocation()
        {
            int maxWidth = Screen.PrimaryScreen.Bounds.Width;
            int maxHeight = Screen.PrimaryScreen.Bounds.Height;
            int X = MousePosition.X;
            int Y = MousePosition.Y;
            if (X + Width >= maxWidth)
            {
                X = X - Width;
            }

            if (Y + Height >= maxHeight)
            {
                Y = Y - Height + 40;
            }

            Location = new Point(X, Y);
            Show();
        }

        /// <summary>
        /// Requests the room-specific member details with error tips suppressed. Error code 100409
        /// hides all five buttons and falls back to the plain user request; any other error code is
        /// ignored and the card keeps what it shows.
        /// </summary>
        private void RequestUserInfo(string userId, string roomId)
        {
            HttpUtils.Instance.Get()
             .Url(Applicate.URLDATA.data.apiUrl + "room/member/get/details")
             .AddParams("access_token", Applicate.Access_Token)
             .AddParams("userId", userId)
             .AddParams("roomId", roomId)
             .NoErrorTip()
             .AddErrorListener((int code, string msg) =>
             {
                 if (code == 100409)
                 {
                     ImgBtn1.Visible = false;
                     ImgBtn2.Visible = false;
                     ImgBtn3.Visible = false;
                     ImgBtn4.Visible = false;
                     ImgBtn5.Visible = false;
                     RequestUserInfo(userId);
                 }

             })
             .Build(false)
             .Execute((bool suus, Dictionary<string, object> data) =>
             {
                 if (suus)
                 {
                     // Stays empty when the response has no member object, and HandlerFriendJson
                     // then takes the non-group branches of SetUserOrigin.
                     string jionContent = string.Empty;
                     string member = UIUtils.DecodeString(data, "member");
                     if (!UIUtils.IsNull(member))
                     {
                         Dictionary<string, object> members = JsonConvert.DeserializeObject<Dictionary<string, object>>(member);
                         // The inviter nickname is shortened to fit 90 px and the join details are
                         // appended to it. SelectionLength is the length of the shortened name, so
                         // the highlighted range covers exactly the name part. For example, if the
                         // name fits as "Alice", the first 5 characters are coloured.
                         string inviteNickName = EQControlManager.StrAddEllipsis(UIUtils.DecodeString(members, "inviteUserNikeName"), lblAccount.Font, 90);
                         jionContent = inviteNickName + UIUtils.DecodeString(members, "addRoomDetails");
                         // The inviter id is kept only when the combined join text is non-empty;
                         // lblAccount_MouseClick relies on this id being present.
                         this.inviteUserId = string.IsNullOrEmpty(jionContent) ? "" : UIUtils.DecodeString(members, "inviteUserId");
                         if (!UIUtils.IsNull(inviteNickName))
                         {
                             SelectionLength = inviteNickName.Length;
                         }
                         else
                         {
                             SelectionLength = -1;
                         }
                     }
                     string user = UIUtils.DecodeString(data, "user");
                     // The user object is passed on as a raw JSON string together with the join
                     // text, which becomes the joinType argument.
                     HandlerFriendJson(user, jionContent);
                 }
             });
        }

        /// <summary>
        /// Leaves userId out of the request when the card shows the viewer's own account. The whole
        /// response dictionary is serialized back to JSON so that HandlerFriendJson can parse it
        /// both as a Friend and as a dictionary.
        /// </summary>
        private void RequestUserInfo(string userId)
        {
            BaseRequstBuilder requstBuilder = HttpUtils.Instance.Get()
            .Url(Applicate.URLDATA.data.apiUrl + "user/get")
            .AddParams("access_token", Applicate.Access_Token);
            if (!String.Equals(userId, Applicate.MyAccount.userId))
            {
                requstBuilder.AddParams("userId", userId);
            }

            requstBuilder.Build(false)
            .Execute((bool suus, Dictionary<string, object> data) =>
            {
                if (suus)
                {
                    string friendJson = JsonConvert.SerializeObject(data);
                    HandlerFriendJson(friendJson, string.Empty);
                }
            });
        }

        /// <summary>
        /// Parses the same JSON twice: once as a typed Friend and once as a dictionary for fields
        /// the Friend mapping does not fill. A friends object means a relationship record exists,
        /// and its fields are merged in. Without one, the status is forced to 0. The merge writes
        /// changed remark names, nicknames and keys to the stored record before the parsed object
        /// replaces FriendData.
        /// </summary>
        private void HandlerFriendJson(string friendJson, string joinType)
        {
            // Set when a stored remark name or nickname was changed; after display it triggers the
            // update_friend_remarks broadcast so other views refresh.
            bool remarksChangeToYou = false;
            Friend friend = JsonConvert.DeserializeObject<Friend>(friendJson);
            Dictionary<string, object> friendData = JsonConvert.DeserializeObject<Dictionary<string, object>>(friendJson);
            if (!UIUtils.IsNull<string, object>(friendData) && friendData.ContainsKey("friends"))
            {
                Dictionary<string, object> friends = JsonConvert.DeserializeObject<Dictionary<string, object>>(UIUtils.DecodeString(friendData, "friends"));
                friend.RemarkName = UIUtils.DecodeString(friends, "remarkName");
                friend.TopTime = UIUtils.DecodeInt(friends, "openTopChatTime");
                friend.Description = UIUtils.DecodeString(friends, "describe");
                friend.IsHiding = UIUtils.DecodeInt(friends, "hiding");
                friend.DhPublicKey = UIUtils.DecodeString(friends, "dhMsgPublicKey");
                friend.RsaPublicKey = UIUtils.DecodeString(friends, "rsaMsgPublicKey");
                BecomeFriendType = UIUtils.DecodeInt(friends, "fromAddType");

                // The blacklist flag takes precedence over isBeenBlack, which takes precedence
                // over the server status: blacklist 1 gives 18, otherwise isBeenBlack 1 gives 19,
                // otherwise status is copied. SetButtonFunction shows no buttons for 18 or 19.
                if (UIUtils.DecodeInt(friends, "blacklist") == 1)
                {
                    friend.Status = 18;
                }
                else if (UIUtils.DecodeInt(friends, "isBeenBlack") == 1)
                {
                    friend.Status = 19;
                }
                else
                {
                    friend.Status = UIUtils.DecodeInt(friends, "status");
                }

                // This comparison must run while FriendData still holds the cached record, before
                // it is replaced at the end of this method; afterwards both sides would be the
                // same object.
                if (FriendData != null && !String.Equals(friend.RemarkName, FriendData.RemarkName))
                {
                    FriendData.RemarkName = friend.RemarkName;
                    FriendData.UpdateRemarkName();
                    remarksChangeToYou = true;
                }
                // With no cached record, the parsed friend is inserted and becomes FriendData. The
                // nickname and key checks below then compare the object with itself and do
                // nothing. Status 2 or 4 is announced as an existing friend.
                if (FriendData == null)
                {
                    friend.InsertData();
                    FriendData = friend;
                    if (friend.Status == 2 || friend.Status == 4)
                    {
                        Messenger.Default.Send(friend.UserId, "ADD_EXISTS_FRIEND");
                    }
                }
            }
            else
            {
                friend.Status = 0;
            }
            // The viewer's own nickname is never written back here, only other users'.
            if (FriendData != null && !String.Equals(friend.NickName, FriendData.NickName) && !String.Equals(friend.UserId, Applicate.MyAccount.userId))
            {
                FriendData.NickName = friend.NickName;
                FriendData.UpdateNickName();
                remarksChangeToYou = true;
            }
            if (FriendData != null && !friend.EqualsEncryptKey(FriendData))
            {
                FriendData.UpdateEncryptKey(friend.DhPublicKey, friend.RsaPublicKey);
            }

            friend.AccountId = UIUtils.DecodeString(friendData, "account");

            // The viewer's own online state comes from the local socket (1 only when
            // authenticated) rather than from the server field.
            if (String.Equals(friend.UserId, Applicate.MyAccount.userId))
            {
                friend.IsOnLine = ChatMessageManager.GetXmppState() == WinFrmTalk.socket.SocketConnectionState.Authenticated ? 1 : 0;
            }
            else
            {
                friend.IsOnLine = UIUtils.DecodeInt(friendData, "onlinestate");
            }

            // These top-level fields are copied from the dictionary after the merge, so they
            // override whatever the typed parse produced.
            friend.Sex = UIUtils.DecodeInt(friendData, "sex");
            friend.CityId = UIUtils.DecodeInt(friendData, "cityId");
            friend.NickName = UIUtils.DecodeString(friendData, "nickname");
            friend.CreateTime = UIUtils.DecodeInt(friendData, "createTime");
            long lastLoginTime = UIUtils.DecodeLong(friendData, "showLastLoginTime");
            FriendData = friend;
            // A hiding value in settings overrides the one taken from the friends object.
            if (friendData.ContainsKey("settings"))
            {
                Dictionary<string, object> settings = JsonConvert.DeserializeObject<Dictionary<string, object>>(friendData["settings"].ToString());
                FriendData.IsHiding = UIUtils.DecodeInt(settings, "hiding");
            }  
            ShowData(FriendData, joinType, lastLoginTime, false);
            CheckImageRefresh();
            if (remarksChangeToYou)
            {
                Messenger.Default.Send(FriendData, "update_friend_remarks");
            }
        }
        /// <summary>
        /// Users marked as hiding are masked unless they are the viewer. Otherwise the labels are
        /// filled, and the sex icon is placed 8 px right of the auto-sized nickname label. For
        /// example, a label at X 24 with width 100 puts the icon at X 132. Sex 1 selects one icon
        /// and any other value selects the other.
        /// </summary>
        private void ShowData(Friend friend, string joinType, long lastLoginTime, bool advance = true)
        {
            if (friend.IsHidingUser() && !friend.UserId.Equals(Applicate.MyAccount.userId))
            {          
                SetHidind(friend, joinType, lastLoginTime);
                return;
            }

            SetHeadImage(friend);
            SetUserStatus(friend.IsOnLine);
            lblNickname.Text = EQControlManager.StrAddEllipsis(friend.NickName, lblNickname.Font, 180);
            toolTip1.SetToolTip(lblNickname, friend.NickName);

            if (friend.Sex == 1)
            {
                pic_sex.Image = Resources.ic_sex_man;
            }
            else
            {
                pic_sex.Image = Resources.ic_sex_men;
            }

            pic_sex.Location = new Point(lblNickname.Location.X + lblNickname.Width + 8, 25);
            lblRemarks.Text = UIUtils.IsNull(friend.RemarkName) ? "点击设置备注" : friend.RemarkName;

            // A birthday of 0 falls back to the account's creation time, so the row always shows a
            // date.
            if (friend.Birthday != 0)
            {
                lblBirthday.Text = TimeUtils.FromatTime(friend.Birthday, "yyyy/MM/dd");
            }
            else
            {
                lblBirthday.Text = TimeUtils.FromatTime(friend.CreateTime, "yyyy/MM/dd");
            }

            lblAccount.Text = friend.AccountId;
            lblAccount.SetReadMode();
            SetUserOrigin(friend, joinType, lastLoginTime);
            SetUserPosition(friend);
            SetButtonFunction(friend);
            Refresh();
        }

        /// <summary>
        /// Replaces every personal field with "*". Status 2 or 4 leaves only send-message on
        /// ImgBtn4, status 0 leaves only blacklist there, and any other status hides all buttons.
        /// </summary>
        private void SetHidind(Friend friend, string joinType, long lastLoginTime)
        {
            SetHeadImage(friend);
            SetUserStatus(friend.IsOnLine);
            lblNickname.Text = "*";
            lblRemarks.Text = "*";
            lblBirthday.Text = "*";
            lblAccount.Text = "*";
            lblLocation.Text = "*";

            if (friend.Status == 2 || friend.Status == 4)
            {
                RefreshButton(String.Empty, String.Empty, String.Empty, "sendmsg", String.Empty);
            }
            else if (friend.Status == 0)
            {
                RefreshButton(String.Empty, String.Empty, String.Empty, "btn_blacklist", String.Empty);
            }
            else
            {
                RefreshButton(String.Empty, String.Empty, String.Empty, String.Empty, String.Empty);
            }
            Refresh();
        }
        /// <summary>
        /// Chooses the caption and text of the bottom row. The own account shows its last online
        /// time, with 0 shown as just now. Another user with join text shows the group join way.
        /// Otherwise a known BecomeFriendType shows the friend source, a positive last-login time
        /// shows the last online time, and anything else shows the friend source, which for -1 is
        /// "other".
        /// </summary>
        private void SetUserOrigin(Friend friend, string joinType, long lasttime)
        {
            if (distory)
            {
                return;
            }
            if (friend.UserId == Applicate.MyAccount.userId)
            {
                lbLasttime.Text = LanguageXmlUtils.GetValue("last_online_time", lbLasttime.Text);
                if (lasttime == 0)
                {
                    lastOnLineTime.Text = LanguageXmlUtils.GetValue("just_now", "刚刚");
                }
                else
                {
                    lastOnLineTime.Text = TimeUtils.UserLastLoginTime(lasttime);
                }
            }
            else
            {
                if (!UIUtils.IsNull(joinType))
                {
                    lbLasttime.Text = LanguageXmlUtils.GetValue("enter_group_way", "进群方式");
                    lastOnLineTime.Text = joinType;
                    // Select plus SelectionColor colours the inviter's name at the start of the
                    // text; Select(0, 0) clears any earlier selection so nothing stays
                    // highlighted.
                    if (SelectionLength > 0)
                    {
                        lastOnLineTime.Select(0, SelectionLength);
                        lastOnLineTime.SelectionColor = Color.FromArgb(22, 138, 205);
                    }
                    else
                    {
                        lastOnLineTime.Select(0, 0);
                    }
                }
                else
                {
                    if (BecomeFriendType > -1)
                    {
                        lbLasttime.Text = LanguageXmlUtils.GetValue("friend_source", "好友来源");
                        lastOnLineTime.Text = ToBecomeFriendStr();
                    }
                    else if (lasttime > 0)
                    {
                        lbLasttime.Text = LanguageXmlUtils.GetValue("last_online_time", lbLasttime.Text);
                        lastOnLineTime.Text = TimeUtils.UserLastLoginTime(lasttime);
                    }
                    else
                    {
                        lbLasttime.Text = LanguageXmlUtils.GetValue("friend_source", "好友来源");
                        lastOnLineTime.Text = ToBecomeFriendStr();
                    }
                }
            }
        }

        /// <summary>
        /// Maps the friend source codes 0 to 6 to localized labels; every other value, including
        /// -1, returns the "other" label.
        /// </summary>
        private string ToBecomeFriendStr()
        {
            switch (BecomeFriendType)
            {
                case 0:
                    return LanguageXmlUtils.GetValue("system_added_friends", "系统加好友");
                case 1:
                    return LanguageXmlUtils.GetValue("scan_qr_code", "扫描二维码");
                case 2:
                    return LanguageXmlUtils.GetValue("Card", "名片");
                case 3:
                    return LanguageXmlUtils.GetValue("group", "群组");
                case 4:
                    return LanguageXmlUtils.GetValue("mobile_number_search", "手机号搜索");
                case 5:
                    return LanguageXmlUtils.GetValue("nickname_search", "昵称搜索");
                case 6:
                    return LanguageXmlUtils.GetValue("pay_to_add_friends", "付费加好友");
                default:
                    return LanguageXmlUtils.GetValue("other", "其他");
            }
        }
        private void SetHeadImage(Friend friend)
        {
            AvatarLoader.Instance.DisplayAvatar(friend, picHead);
        }

        /// <summary>
        /// Hidden users are skipped, which matches picHead_Click refusing to open their avatar.
        /// </summary>
        private void CheckImageRefresh()
        {
            if (!FriendData.IsHidingUser())
            {
                ImageRefreshLoader.Instance.CheckRefresh(FriendData.UserId, false);
            }
        }

        /// <summary>
        /// Looks up the city by CityId, then its parent area, and puts the parent's name in front.
        /// For example, a city "B" with parent "A" gives "AB". Only an empty combined name shows
        /// the unknown caption.
        /// </summary>
        private void SetUserPosition(Friend friend)
        {
            Areas area = new Areas() { id = friend.CityId }.GetModel();
            string address = area.name;
            area.id = area.parent_id;
            address = area.GetModel().name + address;
            if (UIUtils.IsNull(address))
            {
                lblLocation.Text = LanguageXmlUtils.GetValue("unknown", "未知");
            }
            else
            {
                lblLocation.Text = address;
            }
        }
        /// <summary>
        /// The own account gets QR code and send card. Status -1, 18 or 19 hides everything. Status
        /// 2 or 4 gets QR, card and message. Other users get QR, card and add friend, plus
        /// blacklist when the status is 0 or 1 and UserType is not 2. Add friend and send message
        /// always land in ImgBtn4, the button that OnMouseClickAddFriend disables.
        /// </summary>
        private void SetButtonFunction(Friend user)
        {
            if (user.UserId.Equals(Applicate.MyAccount.userId))
            {
                RefreshButton(String.Empty, String.Empty, "eqcode", "sendcard", String.Empty);
            }
            else if (user.Status == -1 ||
                user.Status == 19 ||
                user.Status == 18)
            {
                RefreshButton(String.Empty, String.Empty, String.Empty, String.Empty, String.Empty);
            }
            else if (user.Status == 2 || user.Status == 4)
            {
                RefreshButton(String.Empty, "eqcode", "sendcard", "sendmsg", String.Empty);
            }
            else if ((user.Status == 0 || user.Status == 1) && user.UserType != 2)
            {
                RefreshButton("btn_blacklist", "eqcode", "sendcard", "addfriend", String.Empty);
            }
            else
            {
                RefreshButton(String.Empty, "eqcode", "sendcard", "addfriend", String.Empty);
            }
        }

        /// <summary>
        /// The arguments map to ImgBtn1 to ImgBtn5 in order. On the card ImgBtn1 to ImgBtn4 run
        /// left to right from X 95 to 260, and ImgBtn5 sits leftmost at X 40.
        /// </summary>
        private void RefreshButton(string btn1, string btn2, string btn3, string btn4, string btn5)
        {
            RefreshButton(ImgBtn1, btn1);
            RefreshButton(ImgBtn2, btn2);
            RefreshButton(ImgBtn3, btn3);
            RefreshButton(ImgBtn4, btn4);
            RefreshButton(ImgBtn5, btn5);
        }
        /// <summary>
        /// The tag stored here is what ImgBtn_MouseClick dispatches on. An empty or unrecognised
        /// tag clears the image and leaves the tooltip text empty, which also hides the button.
        /// </summary>
        private void RefreshButton(Controls.ImageViewx view, string tag)
        {
            view.Tag = tag;
            string tips = string.Empty;
            if ("eqcode".Equals(tag))
            {
                view.Image = Resources.ic_eq;
                tips = LanguageXmlUtils.GetValue("QR_code", "二维码");
            }
            else if ("sendcard".Equals(tag))
            {
                view.Image = Resources.share;
                tips = LanguageXmlUtils.GetValue("send_card", "发送名片");
            }
            else if ("sendmsg".Equals(tag))
            {
                view.Image = Resources.sendmsg;
                tips = LanguageXmlUtils.GetValue("send_msg", "发消息");
            }
            else if ("addfriend".Equals(tag))
            {
                view.Image = Resources.AddFriend;
                tips = LanguageXmlUtils.GetValue("add_friend", "加好友");
            }
            else if ("btn_blacklist".Equals(tag))
            {
                view.Image = Resources.AddBlack;
                tips = LanguageXmlUtils.GetValue("btn_blacklist", "加入黑名单");
            }
            else
            {
                view.Image = null;
            }
            view.Visible = !UIUtils.IsNull(tips);
            toolTip1.SetToolTip(view, tips);
        }

        /// <summary>
        /// Hover highlight for ImgBtn1 to ImgBtn4, which the designer wires to this handler and the
        /// MouseEnter one below.
        /// </summary>
        private void picQRCode_MouseLeave(object sender, EventArgs e)
        {
            (sender as Control).BackColor = Color.White;
        }

        private void picQRCode_MouseEnter(object sender, EventArgs e)
        {
            (sender as Control).BackColor = Color.WhiteSmoke;
        }

        /// <summary>
        /// Only left clicks act, and the action is chosen from the Tag string that RefreshButton
        /// assigned.
        /// </summary>
        private void ImgBtn_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                string tag = (Control)sender == null ? "" : ((Control)sender).Tag.ToString();
                if ("eqcode".Equals(tag))
                {
                    OnMouseClickEqCode();
                }
                else if ("sendcard".Equals(tag))
                {
                    OnMouseClickSendCard();
                }
                else if ("sendmsg".Equals(tag))
                {
                    OnMouseClickSendMsg();
                }
                else if ("addfriend".Equals(tag))
                {
                    OnMouseClickAddFriend();
                }
                else if ("btn_blacklist".Equals(tag))
                {
                    OnMouseClickblacklist();
                }
            }
        }

        /// <summary>
        /// Places the QR form over the group settings window when the current view is that control,
        /// and otherwise centres it on the current control. For example, a control at X 100 that is
        /// 800 wide and a form 400 wide give X = 100 + (800-400)/2 = 300. The card is then removed
        /// from the view stack and closed.
        /// </summary>
        private void OnMouseClickEqCode()
        {
            FrmQRCode form = new FrmQRCode();
            Control control = HttpUtils.Instance.GetControl();
            if (control.Name == "useGroupSet1")
            {
                form.Location = frmSMP.Location;
            }
            else
            {
                form.Location = new Point(control.Location.X + (control.Width - form.Width) / 2, control.Location.Y + (control.Height - form.Height) / 2);
            }
            HttpUtils.Instance.PopView(this);
            form.FriendShow(FriendData.GetFriendInfoId(), FriendData.NickName, FriendData.UserId);
            Close();
        }

        /// <summary>
        /// Uses a single friend selector window. On confirm, it sends this user's card to each
        /// selected friend, except those for which EnableForward returns true, and broadcasts each
        /// message so the chat view updates. If the selector is already open, it is only brought to
        /// the front.
        /// </summary>
        private void OnMouseClickSendCard()
        {
            FrmFriendSelect form = Applicate.GetWindow<FrmFriendSelect>();
            if (form == null)
            {
                form = new FrmFriendSelect();
                form.LoadFriendsData(1, "");
                form.AddConfrmListener((Dictionary<string, Friend> UserFriends) =>
                {
                    foreach (KeyValuePair<string, Friend> item in UserFriends)
                    {
                        if (CollectUtils.EnableForward(item.Value))
                            continue;
                        MessageObject messageEntity = ChatMessageManager.SendCardMessage(item.Value, FriendData, true);
                        LogUtils.Log("发送名片给：" + item.Value.UserId);
                        Messenger.Default.Send(messageEntity, "update_normal_message");
                    }
                });
            }
            else
            {
                form.BringToFront();
                form.Activate();
            }
        }

        /// <summary>
        /// Closes the group settings window and this card before broadcasting START_NEW_CHAT, so
        /// the chat opens without the popups on top.
        /// </summary>
        private void OnMouseClickSendMsg()
        {
            if(frmSMP != null)
            {
                frmSMP.Close();
            }
            HttpUtils.Instance.PopView(this);
            Close();
            Messenger.Default.Send(FriendData, "START_NEW_CHAT");
        }

        /// <summary>
        /// Blocked when the room forbids it. ImgBtn4 is disabled for the duration of the request so
        /// repeated clicks cannot send duplicates, and it is re-enabled in both the error listener
        /// and the success callback. Errors are shown on the main window because this card may
        /// already be closed.
        /// </summary>
        private void OnMouseClickAddFriend()
        {
            if (AllowSendCard == 0)
            {
                ShowTip(LanguageXmlUtils.GetValue("other_member_information_cannot_be_viewed_in_the_current_group", "当前群组禁止查看其他成员信息"), true);
                return;
            }

            ImgBtn4.Enabled = false;
            HttpUtils.Instance.Get()
                .Url(Applicate.URLDATA.data.apiUrl + "friends/attention/add")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("fromAddType", FromAddType)
                .AddParams("toUserId", FriendData.UserId)
                .NoErrorTip()
                .Build(false)
                .AddErrorListener((int code, string err) =>
                {
                    ImgBtn4.Enabled = true;
                    var error = HttpUtils.Instance.FindFrm(typeof(FrmMain));
                    error.ShowTip(err, true);
                }).ExecuteJson<Attention>((bool isSuccessed, Attention result) =>
                    {
                        if (isSuccessed)
                        {
                            // Result types 2 and 4 mean an immediate friendship; other types wait
                            // for verification, and the user stays a stranger until then.
                            if (result.type == 2 || result.type == 4)
                            {
                                FriendData.Status = 2;
                                FriendData.InsertAuto();
                                ChatMessageManager.SendBecomeFriendMsg(FriendData);
                                RefreshButton(String.Empty, "eqcode", "sendcard", "sendmsg", String.Empty);
                            }
                            else
                            {
                                // For a pending request, a greeting is sent, any group settings
                                // window is closed, and the main window shows a waiting prompt;
                                // the card's buttons stay unchanged.
                                ChatMessageManager.SendHelloFriendMsg(FriendData);
                                //加好友验证
                                FrmBase main = HttpUtils.Instance.FindFrm(typeof(FrmMain));
                                var frg = Applicate.GetWindow<View.FrmSMPGroupSet>();
                                if (frg != null)
                                {
                                    frg.Close();
                                }
                                main.ShowPromptBox(LanguageXmlUtils.GetValue("wait_validation", "等待验证"), 12f);
                            }
                        }
                        ImgBtn4.Enabled = true;
                    });
        }

        /// <summary>
        /// Adds the user to the blacklist; on success a block message is sent, on failure only a
        /// log entry is written. The card closes in both cases.
        /// </summary>
        private void OnMouseClickblacklist()
        {
            HttpUtils.Instance.Get()
                .Url(Applicate.URLDATA.data.apiUrl + "friends/blacklist/add")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("toUserId", FriendData.UserId)
                .Build(false)
                .Execute((bool suss, Dictionary<string, object> data) =>
                {
                    if (suss)
                    {
                        ChatMessageManager.SendBlockfriend(FriendData);
                    }
                    else
                    {
                        LogUtils.Log("加入黑名单失败");
                    }
                    Close();
                });
        }

        /// <summary>
        /// The first Deactivate after the card opens only arms isDeactivate (as does the card's
        /// activation); the next one disposes and closes the card. Setting distory before Dispose
        /// lets request callbacks that arrive later skip writing to disposed controls.
        /// </summary>
        private void FrmFriendsBasic_Deactivate(object sender, EventArgs e)
        {
            if (isDeactivate)
            {
                distory = true;
                Dispose();
                Close();
            }

            isDeactivate = true;
        }

        /// <summary>
        /// An online state of 1 selects the first colour and any other value selects the second;
        /// Refresh makes picHead raise Paint so the dot is redrawn at once.
        /// </summary>
        private void SetUserStatus(int isOnLine)
        {
            string color = isOnLine == 1 ? "#0AD007" : "#BBBBBB";
            Statebrg = ColorTranslator.FromHtml(color);
            picHead.Refresh();
        }

        /// <summary>
        /// Draws a 14 px dot at (46, 46) inside the 62 px avatar, so its right and bottom edges sit
        /// at 60, 2 px inside the picture. The outline and fill use the same colour and
        /// anti-aliasing.
        /// </summary>
        private void picHead_Paint(object sender, PaintEventArgs e)
        {
            int space = 46;
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.DrawEllipse(new Pen(Statebrg), new Rectangle(space, space, 14, 14));
            Brush b = new SolidBrush(Statebrg);
            g.FillEllipse(b, new Rectangle(space, space, 14, 14));
        }

        /// <summary>
        /// The user id "10000" and hidden users do not open the avatar viewer. Only one viewer
        /// exists; an open one is activated and restored before it shows the new image.
        /// </summary>
        private void picHead_Click(object sender, EventArgs e)
        {
            if(string.Equals(FriendData.UserId, "10000"))
            {
                return;
            }
            if(FriendData.IsHidingUser())
            {
                return;
            }
            FrmHeadImage form = Applicate.GetWindow<FrmHeadImage>();
            if (form == null)
            {
                form = new FrmHeadImage();
                form.ShowImage(FriendData.UserId, FriendData.GetRemarkName());
            }
            else
            {
                form.Activate();
                form.WindowState = FormWindowState.Normal;
                form.ShowImage(FriendData.UserId, FriendData.GetRemarkName());
            }
        }

        /// <summary>
        /// Left click opens the remark editor, except for UserType 2 or 4 and for the viewer's own
        /// account, which only show a tip. An existing editor window is reused and filled with this
        /// friend.
        /// </summary>
        private void lblRemarks_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (FriendData.UserType == 2 || FriendData.UserType == 4)
                {
                    ShowTip(LanguageXmlUtils.GetValue("official_account_is_not_allowed_to_modify_remarks", "公众号不允许修改备注"), true);
                    return;
                }
                else if (FriendData.UserId == Applicate.MyAccount.userId)
                {
                    ShowTip(LanguageXmlUtils.GetValue("you_are_not_allowed_to_modify_your_own_comments", "不允许修改自己的备注"), true);
                    return;
                }
                else
                {
                    WinFrmTalk.View.FrmFriendDescribe form = Applicate.GetWindow<WinFrmTalk.View.FrmFriendDescribe>();
                    if (form == null)
                    {
                        form = new WinFrmTalk.View.FrmFriendDescribe();
                        form.ShowFriend(FriendData);
                        form.Show();
                    }
                    else
                    {
                        form.Activate();
                        form.ShowFriend(FriendData);
                        form.Show();
                    }
                }
            }
        }

        /// <summary>
        /// The designer wires this to lastOnLineTime, not lblAccount. A left click on the join text
        /// with a known inviter reloads this same card with the inviter's member details in the
        /// same room. The handler then unsubscribes itself, so only the first click of any button
        /// is handled.
        /// </summary>
        private void lblAccount_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left && !UIUtils.IsNull(inviteUserId) && SelectionLength > 0)
            {
                RequestUserInfo(inviteUserId, RoomId);
            }
            lastOnLineTime.MouseClick -= lblAccount_MouseClick;
        }

        /// <summary>
        /// Pressing A adds the user as a friend, but only when one of the form's image buttons
        /// currently carries the "addfriend" tag, which is the same condition as that button being
        /// shown.
        /// </summary>
        private void FrmMemberBasic_KeyDown(object sender, KeyEventArgs e)
        {
            bool flag = false;
            if (this.Controls.Count > 0)
            {
                foreach (Control item in this.Controls)
                {
                    if(item is WinFrmTalk.Controls.ImageViewx&&"addfriend".Equals(item.Tag))
                    {
                        flag = true;
                    }
                }
            }
            if (e.KeyCode == Keys.A&& flag)
            {
               OnMouseClickAddFriend();
            }
        }
    }
}
