using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.View;

namespace WinFrmTalk
{
    /// <summary>
    /// A group chat in the chat panel: the title's "···" opens the group's settings
    /// (FrmSMPGroupSet) along the panel's right edge; a notice the user has not read (the newest
    /// RoomNotice of someone else, isRead 0) opens FrmReadNotice when the chat opens or the notice
    /// comes; the title and role follow the group's changes ("group_members_changed"), and the
    /// chat closes when the user is no longer in the group ("group_removed").
    /// </summary>
    public partial class ShowMsgPanel
    {
        private readonly Label lblGroupSet = new Label();

        private void InitGroupChat()
        {
            lblGroupSet.Font = new Font(Applicate.myFont.FontFamily, 18f, GraphicsUnit.Pixel);
            AddHeadButton(lblGroupSet, "···", () => OpenGroupSettings());
            Messenger.Default.Register<MessageObject>(this, "update_normal_message", msg => RunOnUi(() =>
            {
                if (msg.type == kWCMessageType.RoomNotice && IsOpenChat(msg))
                {
                    ShowUnreadNotice(ChooseTarget);
                }
            }));
            Messenger.Default.Register<string>(this, "group_members_changed", jid => RunOnUi(() =>
            {
                Friend stored = ChooseTarget?.UserId == jid ? FriendDao.Instance.GetByUserId(jid) : null;
                if (stored != null)
                {
                    ChooseTarget.NickName = stored.NickName;
                    ChooseTarget.Role = stored.Role;
                    ChooseTarget.IsNeedVerify = stored.IsNeedVerify;
                    lblTitle.Text = ChooseTarget.GetRemarkName();
                }
            }));
            Messenger.Default.Register<string>(this, "group_removed", jid => RunOnUi(() =>
            {
                if (ChooseTarget?.UserId == jid)
                {
                    drafts.Remove(jid);
                    ChooseTarget = null;
                    Applicate.OpenChatJid = null;
                    Visible = false;
                }
            }));
        }

        /// <summary>The open group's settings window (one for all groups), or null when the chat is no group.</summary>
        internal FrmSMPGroupSet OpenGroupSettings()
        {
            Friend group = ChooseTarget;
            if (group == null || group.IsGroup != 1)
            {
                return null;
            }
            FrmSMPGroupSet frm = Applicate.GetWindow<FrmSMPGroupSet>() ?? new FrmSMPGroupSet { StartPosition = FormStartPosition.Manual };
            frm.Location = PointToScreen(new Point(Width - frm.Width, pnlHead.Height));
            if (!frm.Visible)
            {
                frm.Show(FindForm());
            }
            Applicate.FormShow(frm);
            frm.ShowGroup(group);
            return frm;
        }

        /// <summary>Called as a chat opens: the settings entry and an unread notice of a group.</summary>
        private void ApplyGroupChat(Friend friend)
        {
            lblGroupSet.Visible = friend.IsGroup == 1;
            if (friend.IsGroup == 1)
            {
                ShowUnreadNotice(friend);
            }
        }

        private void ShowUnreadNotice(Friend group)
        {
            MessageObject notice = MessageObjectDao.Instance.GetHistoryMessagesByType(group.UserId, kWCMessageType.RoomNotice, 1)?.FirstOrDefault();
            if (notice == null || notice.isRead == 1 || notice.IsMySend())
            {
                return;
            }
            Applicate.GetWindow<FrmReadNotice>()?.Close();
            var read = new FrmReadNotice { CurrentRole = group.Role };
            read.SetDataToPanel(notice, group, group.Role);
            read.Show(FindForm());
        }
    }
}
