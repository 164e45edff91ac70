/*
 * Shows an invitation card for a group and lets the user join it. SetData must run before the
 * button is clicked: it stores the card and the callback that Join later reads, and fills the
 * avatar, name and inviter text from the card. Join first checks the local contact table. Only
 * when the group is not there with normal status does it call the server; the reply then joins the
 * socket room, runs the callback and closes the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;

namespace WinFrmTalk.View
{
    /// <summary>
    /// Joins a group from an invitation card (a RoomVerityConfirm message: objectId the group's
    /// jid, fileName its id, content its name). Joining goes through room/join with the inviter
    /// (InviteUserId); then the chat joins the group's relay and the card is marked used (the
    /// callback given to SetData). A group already joined is opened instead.
    /// </summary>
    public class FrmJoinGroup : FrmBase
    {
        private readonly AvatarViewx ivHead;
        private readonly Label tvName;
        private readonly Label tvInvite;
        private readonly Button btnJoin;
        /// <summary>
        /// Set only by SetData. Join reads it without a null check, so the window must get its data
        /// before the button can be clicked.
        /// </summary>
        private MessageObject message;
        /// <summary>
        /// May be null; both call sites use ?., so a missing callback just skips marking the card
        /// as used.
        /// </summary>
        private Action joined;

        public string InviteUserId { get; set; }

        public FrmJoinGroup()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            Icon = Properties.Resources.Icon;
            Text = LanguageXmlUtils.GetValue("group_invitation", "群组邀请");
            ClientSize = new Size(320, 280);
            ivHead = new AvatarViewx { Bounds = new Rectangle(130, 56, 60, 60) };
            tvName = new Label { Bounds = new Rectangle(20, 126, 280, 26), TextAlign = ContentAlignment.MiddleCenter, Font = new Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Pixel), AutoEllipsis = true };
            tvInvite = new Label { Bounds = new Rectangle(20, 156, 280, 40), TextAlign = ContentAlignment.TopCenter, Font = Applicate.myFont, ForeColor = Color.FromArgb(153, 153, 153), AutoEllipsis = true };
            btnJoin = new Button
            {
                Bounds = new Rectangle(90, 212, 140, 36),
                Text = LanguageXmlUtils.GetValue("join_group_chat", "加入群聊"),
                BackColor = Applicate.BackColor,
                ForeColor = Color.White,
                FlatStyle = FlatStyle.Flat
            };
            btnJoin.FlatAppearance.BorderSize = 0;
            btnJoin.Click += (s, e) => Join();
            Controls.AddRange(new Control[] { ivHead, tvName, tvInvite, btnJoin });
        }

        /// <summary>
        /// The invitation to show; joined runs once the group is joined.
        /// </summary>
        public void SetData(MessageObject message, Action joined)
        {
            this.message = message;
            this.joined = joined;
            // objectId (jid) and fileName (id) both go to the avatar loader. Join uses the same
            // pair, jid for the socket room and id for the room/join request.
            AvatarLoader.Instance.DisplayGroupAvatar(message.objectId, message.fileName, ivHead);
            tvName.Text = message.content;
            tvInvite.Text = string.Format(LanguageXmlUtils.GetValue("invite_you_join_group", "{0}邀请你加入群聊"), message.fromUserName);
        }

        private void Join()
        {
            Friend room = FriendDao.Instance.GetByUserId(message.objectId);
            // A local group row with any other status is not treated as joined, so it falls
            // through to the server request.
            if (room != null && room.Status == (int)FriendStatus.FRIEND_STATUS_NORMAL)
            {
                joined?.Invoke();
                Messenger.Default.Send(room, "START_NEW_CHAT");
                Close();
                return;
            }
            // Stays disabled while the request is pending, so repeated clicks cannot fire several
            // joins. Any reply enables it again.
            btnJoin.Enabled = false;
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "room/join")
                .AddParams("roomId", message.fileName)
                .AddParams("inviteUserId", InviteUserId)
                .Build().Execute((success, data) =>
                {
                    // The reply can arrive after the user has closed the window, and touching the
                    // controls of a disposed form would fail.
                    if (IsDisposed)
                    {
                        return;
                    }
                    btnJoin.Enabled = true;
                    // On failure nothing else happens: the window stays open with the button
                    // enabled for another try.
                    if (success)
                    {
                        // The server join alone does not put the chat connection into the group's
                        // relay; this step does, so the group's messages can arrive.
                        ChatMessageManager.mSocketCore.JoinRoom(message.objectId, 0);
                        joined?.Invoke();
                        HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("grouping_succeeded", "加群成功"), true);
                        Close();
                    }
                });
        }
    }
}
