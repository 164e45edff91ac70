using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.View;

namespace WinFrmTalk.Controls.CustomControls
{
    /// <summary>
    /// The settings of a chat with one contact, shown in FrmSingleSet: the contact (avatar, name,
    /// id), the remark (FrmFriendDescribe), the description, the labels (FrmLabelSelection),
    /// switches for do-not-disturb, pinning to the top and encryption, the chat watermark
    /// (FrmWaterMarkSet), the chat background (FrmSetChatBg) and clearing the chat's history.
    /// Do-not-disturb, top and the watermark go to the server (friends/settings/update) before
    /// they are kept in the local contact; the windows they open are owned by the hosting form so
    /// that it stays open meanwhile.
    /// </summary>
    public class USESingleSet : UserControl
    {
        private const int RowHeight = 44;
        private readonly AvatarViewx picHead = new AvatarViewx { Bounds = new Rectangle(16, 18, 48, 48), SizeMode = PictureBoxSizeMode.Zoom };
        private readonly Label lblName = new Label { Bounds = new Rectangle(74, 20, 160, 22), AutoEllipsis = true, UseMnemonic = false };
        private readonly Label lblAccount = new Label { Bounds = new Rectangle(74, 44, 160, 20), AutoEllipsis = true, ForeColor = Color.Gray };
        private readonly Label lblRemark, lblDescribe, lblLabels;
        private readonly USEToggle tgNoDisturb, tgTop, tgEncrypt;
        private int nextTop = 84;

        public Friend friend { get; set; }

        public USESingleSet()
        {
            BackColor = Color.White;
            Font = Applicate.myFont;
            Size = new Size(250, 1080);
            Controls.AddRange(new Control[] { picHead, lblName, lblAccount });
            lblRemark = AddLinkRow(LanguageXmlUtils.GetValue("remark_name", "备注名"), EditRemark);
            lblDescribe = AddLinkRow(LanguageXmlUtils.GetValue("describe", "描述"), EditRemark);
            lblLabels = AddLinkRow(LanguageXmlUtils.GetValue("label", "标签"), EditLabels);
            nextTop += 12;
            tgNoDisturb = AddSwitchRow(LanguageXmlUtils.GetValue("message_do_not_disturb", "消息免打扰"), on => SaveSetting("offlineNoPushMsg", on ? "1" : "0", () => friend.Nodisturb = on ? 1 : 0));
            tgTop = AddSwitchRow(LanguageXmlUtils.GetValue("top_chat", "置顶聊天"), on => SaveSetting("openTopChatTime", on ? TimeUtils.CurrentIntTime().ToString() : "0", () => friend.TopTime = on ? TimeUtils.CurrentIntTime() : 0));
            tgEncrypt = AddSwitchRow(LanguageXmlUtils.GetValue("encrypted_transmission", "加密传输"), ChangeEncrypt);
            nextTop += 12;
            AddLinkRow(LanguageXmlUtils.GetValue("chat_watermark", "聊天水印"), EditWaterMark);
            AddLinkRow(LanguageXmlUtils.GetValue("set_chat_background", "设置聊天背景"), EditBackground);
            nextTop += 12;
            var btnClear = new Label
            {
                Bounds = new Rectangle(0, nextTop, 240, RowHeight), TextAlign = ContentAlignment.MiddleCenter, Cursor = Cursors.Hand,
                ForeColor = Color.FromArgb(230, 80, 80), Text = LanguageXmlUtils.GetValue("clear_chat_history", "清空聊天记录")
            };
            btnClear.MouseClick += (s, e) => ClearHistory();
            Controls.Add(btnClear);
        }

        /// <summary>Shows the contact and the chat's current settings.</summary>
        public void BindViewData(Friend friend)
        {
            this.friend = friend;
            AvatarLoader.Instance.DisplayAvatar(friend, picHead);
            lblName.Text = friend.NickName;
            lblAccount.Text = "ID: " + friend.GetFriendInfoId();
            UpdateRemarks(friend);
            UpdateRemarkPhone(friend);
            bindLable();
            tgNoDisturb.Checked = friend.Nodisturb > 0;
            tgTop.Checked = friend.TopTime > 0;
            ChangeEncryptUI(friend.IsEncrypt);
        }

        public void UpdateRemarks(Friend item)
        {
            friend.RemarkName = item.RemarkName;
            SetValue(lblRemark, item.RemarkName);
        }

        /// <summary>The contact's description (the second line of its remark).</summary>
        public void UpdateRemarkPhone(Friend item)
        {
            friend.Description = item.Description;
            SetValue(lblDescribe, item.Description);
        }

        /// <summary>The names of the labels the contact is in.</summary>
        public void bindLable()
        {
            if (friend == null)
            {
                return;
            }
            var names = FriendLabelDao.Instance.GetAllFriendLabel()
                .Where(l => (l.userIdList ?? "").Trim('[', ']').Split(',').Contains(friend.UserId))
                .Select(l => l.groupName);
            SetValue(lblLabels, string.Join(", ", names));
        }

        public void ChangeEncryptUI(int isEncrypt)
        {
            tgEncrypt.Checked = isEncrypt > 0;
        }

        private static void SetValue(Label value, string text)
        {
            bool empty = UIUtils.IsNull(text);
            value.Text = empty ? LanguageXmlUtils.GetValue("not_set", "未设置") : text;
            value.ForeColor = empty ? Color.FromArgb(185, 185, 185) : Color.FromArgb(102, 102, 102);
        }

        private Label AddLinkRow(string title, Action onClick)
        {
            var row = NewRow(title);
            var value = new Label { Bounds = new Rectangle(100, 0, 130, RowHeight - 1), TextAlign = ContentAlignment.MiddleRight, AutoEllipsis = true, UseMnemonic = false, Cursor = Cursors.Hand };
            row.Controls.Add(value);
            row.Cursor = Cursors.Hand;
            foreach (Control c in row.Controls)
            {
                c.MouseClick += (s, e) => { if (e.Button == MouseButtons.Left) { onClick(); } };
            }
            row.MouseClick += (s, e) => { if (e.Button == MouseButtons.Left) { onClick(); } };
            return value;
        }

        private USEToggle AddSwitchRow(string title, Action<bool> onChange)
        {
            var row = NewRow(title);
            var toggle = new USEToggle { Location = new Point(192, (RowHeight - 16) / 2) };
            toggle.MouseClick += (s, e) => { if (e.Button == MouseButtons.Left) { onChange(toggle.Checked); } };
            row.Controls.Add(toggle);
            return toggle;
        }

        private Panel NewRow(string title)
        {
            var row = new Panel { Bounds = new Rectangle(0, nextTop, 240, RowHeight) };
            row.Controls.Add(new Label { Bounds = new Rectangle(16, 0, 110, RowHeight - 1), TextAlign = ContentAlignment.MiddleLeft, Text = title, ForeColor = Color.FromArgb(50, 50, 51) });
            row.Controls.Add(new Label { Bounds = new Rectangle(16, RowHeight - 1, 224, 1), BackColor = Color.FromArgb(240, 240, 240) });
            Controls.Add(row);
            nextTop += RowHeight;
            return row;
        }

        /// <summary>The window this panel sits in; dialogs opened from here are owned by it.</summary>
        private Form Host => FindForm();

        private void EditRemark()
        {
            var frm = new FrmFriendDescribe();
            frm.Show(Host);
            frm.ShowFriend(friend);
        }

        private void EditLabels()
        {
            var frm = new FrmLabelSelection();
            frm.Show(Host);
            frm.ShowFriend(friend);
        }

        private void EditWaterMark()
        {
            var frm = new FrmWaterMarkSet { friend = friend };
            frm.Show(Host);
            frm.OnConfirm = text => SaveSetting("chatWaterMark", text, () =>
            {
                friend.MeShowWaterMark = text;
                FriendDao.Instance.UpdateMeShowWaterMark(friend.UserId, text);
            });
        }

        private void EditBackground()
        {
            new FrmSetChatBg { UserId = friend.UserId, StartPosition = FormStartPosition.CenterScreen }.Show(Host);
        }

        /// <summary>
        /// Sends one setting of the chat to the server; on success apply changes the contact and
        /// it is stored, and the recent list reloads (pinned chats go first). A failed call puts
        /// the switches back.
        /// </summary>
        private void SaveSetting(string key, string value, Action apply)
        {
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "friends/settings/update")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("toUserId", friend.UserId)
                .AddParams(key, value)
                .Build(false)
                .Execute((success, data) =>
                {
                    if (success)
                    {
                        apply();
                        StoreSettings();
                        Messenger.Default.Send("1", "down_chats_compte");
                    }
                    else if (!IsDisposed)
                    {
                        BindViewData(friend);
                    }
                });
        }

        /// <summary>Encryption is a setting of this computer: kept in the contact and told to the open windows.</summary>
        private void ChangeEncrypt(bool on)
        {
            friend.IsEncrypt = on ? 1 : 0;
            StoreSettings();
            Messenger.Default.Send(friend, "update_friend_encrypt");
        }

        /// <summary>Keeps the switches in the contact's stored row.</summary>
        private void StoreSettings()
        {
            Friend f = friend;
            if (!FriendDao.Instance.CreateTable())
            {
                return;
            }
            try
            {
                DBSetting.SQLiteDBContext_Handle.Updateable<Friend>()
                    .UpdateColumns(it => new Friend { Nodisturb = f.Nodisturb, TopTime = f.TopTime, IsEncrypt = f.IsEncrypt })
                    .Where(it => it.UserId == f.UserId).ExecuteCommand();
            }
            catch (Exception e)
            {
                LogUtils.Error("chat settings of " + f.UserId + ": " + e.Message);
            }
            finally
            {
                Monitor.Exit(DBSetting.handle_lock);
            }
        }

        private void ClearHistory()
        {
            var host = Host as FrmBase;
            if (host != null && !host.ShowPromptBox(LanguageXmlUtils.GetValue("sure_clear_chat_history", "确定清空与该好友的聊天记录？")))
            {
                return;
            }
            MessageObjectDao.Instance.DeleteMessageTable(friend.UserId);
            FriendDao.Instance.ClearLastContext(friend.UserId);
            Messenger.Default.Send(friend.UserId, "clear_chat_history");
            Messenger.Default.Send("1", "down_chats_compte");
        }
    }
}
