using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WinFrmTalk.Model;
using WinFrmTalk.View;

namespace WinFrmTalk
{
    /// <summary>
    /// The chat's settings in the chat panel: the title's "···" opens a contact chat's settings
    /// (FrmSingleSet) along the panel's right edge under the title; the chat's background (the
    /// picture kept as "{me}_ChatBg_{chat}", redrawn on "refresh_chat_bg") and the watermark the
    /// other side set for this chat (ShowWaterMark, fetched from friends/settings when the chat
    /// opens) are drawn on the message list; a cleared chat ("clear_chat_history",
    /// "close_all_chat_message_panel") opens again from the store; a contact's new remark or
    /// nickname ("update_friend_remarks") renames the open chat.
    /// </summary>
    public partial class ShowMsgPanel
    {
        private readonly Label lblChatSet = new Label();
        private bool chatBgShown;

        private void InitChatSettings()
        {
            lblChatSet.Font = new Font(Applicate.myFont.FontFamily, 18f, GraphicsUnit.Pixel);
            AddHeadButton(lblChatSet, "···", () => OpenChatSettings());
            Messenger.Default.Register<string>(this, "refresh_chat_bg", id => RunOnUi(() =>
            {
                if (ChooseTarget?.UserId == id)
                {
                    ShowChatBackground(id);
                }
            }));
            Messenger.Default.Register<string>(this, "clear_chat_history", id => RunOnUi(() =>
            {
                if (ChooseTarget?.UserId == id)
                {
                    ReopenChat();
                }
            }));
            Messenger.Default.Register<string>(this, "close_all_chat_message_panel", s => RunOnUi(ReopenChat));
            Messenger.Default.Register<Friend>(this, "update_friend_remarks", f => RunOnUi(() =>
            {
                if (ChooseTarget?.UserId == f.UserId)
                {
                    ChooseTarget.RemarkName = f.RemarkName;
                    ChooseTarget.NickName = f.NickName;
                    lblTitle.Text = ChooseTarget.GetRemarkName();
                }
            }));
        }

        /// <summary>The open chat's settings window for a contact; a group's settings are the groups'.</summary>
        internal FrmSingleSet OpenChatSettings()
        {
            Friend friend = ChooseTarget;
            if (friend == null || friend.IsGroup == 1 || friend.IsDevice())
            {
                return null;
            }
            Applicate.GetWindow<FrmSingleSet>()?.Close();
            var frm = new FrmSingleSet { friend = friend };
            Point corner = PointToScreen(new Point(Width - frm.Width, pnlHead.Height));
            frm.Location = corner;
            frm.Height = Height - pnlHead.Height;
            frm.Show(FindForm());
            return frm;
        }

        /// <summary>Called as a chat opens: the settings entry, its background and its watermark.</summary>
        private void ApplyChatSettings(Friend friend)
        {
            lblChatSet.Visible = friend.IsGroup == 0 && !friend.IsDevice();
            ShowChatBackground(friend.UserId);
            messageList.BackgroundMark(friend.IsGroup == 0 ? friend.ShowWaterMark : null);
            if (friend.IsGroup != 0 || friend.IsDevice())
            {
                return;
            }
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "friends/settings")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("toUserId", friend.UserId)
                .NoErrorTip()
                .Build(false)
                .Execute((success, data) =>
                {
                    string mark = UIUtils.DecodeString(data, "showWaterMark") ?? "";
                    if (!success || mark == (friend.ShowWaterMark ?? ""))
                    {
                        return;
                    }
                    friend.ShowWaterMark = mark;
                    Model.dao.FriendDao.Instance.UpdateShowWaterMark(friend.UserId, mark);
                    if (ChooseTarget == friend)
                    {
                        messageList.BackgroundMark(mark);
                    }
                });
        }

        private void ShowChatBackground(string chatId)
        {
            string path = LocalDataUtils.GetStringData(Applicate.MyAccount.userId + "_ChatBg_" + chatId);
            bool show = !UIUtils.IsNull(path) && File.Exists(path);
            if (show || chatBgShown)
            {
                messageList.SetBackgroundImage(show ? path : null);
            }
            chatBgShown = show;
        }

        /// <summary>Opens the open chat again, from what is stored now.</summary>
        private void ReopenChat()
        {
            Friend friend = ChooseTarget;
            if (friend != null)
            {
                drafts[friend.UserId] = txtInput.GetDraftText();
                ChooseTarget = null;
                SwitchFriend(Model.dao.FriendDao.Instance.GetByUserId(friend.UserId) ?? friend);
            }
        }
    }
}
