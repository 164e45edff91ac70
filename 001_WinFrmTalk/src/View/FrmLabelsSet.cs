/*
 * A side panel for one friend label: it shows the label name with its member count, the member
 * tiles, a member search and a delete button. SetLabelDetails must run first, because every
 * request reads FriendGroup. The "remove" head tile switches to delete mode, where tiles are only
 * hidden and BtnDelete sends the remaining list. The "add" tile opens a friend selector and sends
 * the enlarged list. Outside delete mode BtnDelete deletes the whole label after a prompt, and
 * clicking the name opens a rename editor. Successful requests update FriendGroup, the local
 * FriendLabelDao row and broadcast "update_lable_list".
 */
using System.Collections.Generic;


using WinFrmTalk.View.Common;
using WinFrmTalk.Model;
using WinFrmTalk.Controls.CustomControls;
using System.Windows.Forms;
using WinFrmTalk.Model.dao;
using WinFrmTalk.Properties;

namespace WinFrmTalk.View
{
    public partial class FrmLabelsSet : FrmSuspension
    {
        /// <summary>
        /// Null until SetLabelDetails is called; the title and all server requests read it.
        /// </summary>
        public FriendLabel FriendGroup { get; private set; }

        public FrmLabelsSet()
        {
            InitializeComponent();
            LoadLanguageText();
            this.Icon = System.Drawing.Icon.FromHandle(Resources.Icon.Handle);

            // IsClose starts true; it is set false while a prompt, selector or editor is open and
            // set back to true afterwards.
            this.IsClose = true;
            this.Is_DropShadow = false;
            this.Radius = 0;
            this.searchLayout.tips = LanguageXmlUtils.GetValue("search", "搜索");
            this.searchLayout.SearchEvent += SearchMemberName;
            memberLayout.MouseClick_MemberHead += new System.EventHandler(this.MemberLayout_MemberHead);
            memberLayout.MouseClick_MemberRemove += new System.EventHandler(this.MemberLayout_MemberRemove);
        }

        private void LoadLanguageText()
        {
            // With multi-language off, the designer's Chinese button texts stay as they are.
            if (!Applicate.ENABLE_MULTI_LANGUAGE) return;

            BtnDelete.Text = LanguageXmlUtils.GetValue("delete", BtnDelete.Text);
            BtnCancel.Text = LanguageXmlUtils.GetValue("btn_cancel", BtnCancel.Text);
        }

        internal void SetLabelDetails(FriendLabel friendLabel)
        {
            FriendGroup = friendLabel;
            // Title format is "name (count)", e.g. "Family (3)"; the same string is rebuilt after
            // every successful change.
            tvName.Text = friendLabel.groupName + " (" + friendLabel.GetFriendCount() + ")";

            var friendList = friendLabel.GetFriendList();
            memberLayout.SetGroupMembers(friendList, true);
        }

        /// <summary>
        /// Removing a tile only flags and hides it; nothing is sent until BtnDelete is pressed in
        /// delete mode.
        /// </summary>
        private void MemberLayout_MemberRemove(object sender, System.EventArgs e)
        {
            (sender as UseLaberDel).PreDelete = true;
            (sender as UseLaberDel).Visible = false;
        }

        private void MemberLayout_MemberInviate()
        {
            IsClose = false;
            // A null or empty selection does nothing; otherwise Invoke moves the request onto
            // memberLayout's UI thread before the tiles are touched.
            ShowSelectFriend((result) =>
            {
                if (result == null || result.Count == 0) return;
                memberLayout.Invoke(new System.Action(() =>
                {
                    HttpInviteMember(result);
                }));
            });
            // The selector is owned by the panel (ShowSelectFriend), which keeps the panel open
            // while it is.
            IsClose = true;
        }

        private void MemberLayout_MemberHead(object sender, System.EventArgs e)
        {
            UseLaberDel d = sender as UseLaberDel;
            // AccessibleName marks the special "remove" and "add" tiles; clicks on any other tile
            // are ignored here.
            if (d.AccessibleName == "remove")
            {
                ChangeDeleteMode(true);
            }
            else if (d.AccessibleName == "add")
            {
                MemberLayout_MemberInviate();
            }
        }

        private void BtnDelete_Click(object sender, System.EventArgs e)
        {
            // One button, two jobs: in delete mode it commits the hidden tiles; otherwise it
            // deletes the whole label.
            if (memberLayout.isDelete) { HttpRemoveMember(); }
            else { HttpRemoveLabel(FriendGroup.groupId); }
        }

        private void ChangeDeleteMode(bool sender)
        {
            this.memberLayout.ChangeDeleteMode(sender);
            // The delete-mode caption is fixed Chinese text, so it replaces any translated caption
            // set by LoadLanguageText.
            if (sender) BtnDelete.Text = "完成";
            else BtnDelete.Text = "删除";
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void BtnCancel_Click(object sender, System.EventArgs e)
        {
            // In delete mode, Cancel only leaves delete mode and keeps the panel open.
            if (memberLayout.isDelete) { ChangeDeleteMode(false); }
            else this.Close();
        }

        private void SearchMemberName(string name)
        {
            memberLayout.SearchLocateMembers(name);
        }

        /** 请求删除标签的用户 */
        private void HttpRemoveMember()
        {
            // The returned ids become the label's entire stored list on success, so this is the
            // new member list, not just the removed ids.
            string userIds = memberLayout.ConfirmRemove();
            // Delete mode ends before the request, whatever its outcome.
            ChangeDeleteMode(false);

            Applicate.UpdateUserId = "user_label";
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "friendGroup/updateGroupUserList")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("groupId", FriendGroup.groupId)
                .AddParams("userIdListStr", userIds)
                .Build()
                .Execute((suss, data) =>
                {
                    if (!suss)
                    {
                        // the tiles go back to the members the label still has
                        SetLabelDetails(FriendGroup);
                        return;
                    }
                    // On success the in-memory label, the title count, the local database row and
                    // other views (through the "update_lable_list" message) are updated in that
                    // order.
                    FriendGroup.userIdList = EQControlManager.AddBrackets(userIds);

                    tvName.Text = FriendGroup.groupName + " (" + FriendGroup.GetFriendCount() + ")";
                    FriendLabelDao.Instance.UpdateFriendIdListById(FriendGroup.groupId, FriendGroup.userIdList);
                    Messenger.Default.Send<string>("update", "update_lable_list");
                });
        }

        /** 请求删除标签 */
        public void HttpRemoveLabel(string groupId)
        {
            IsClose = false;
            // Declining the prompt restores IsClose and sends nothing.
            if (!HttpUtils.Instance.ShowPromptBox(LanguageXmlUtils.GetValue("confirm_delete_label", "确认删除此标签"), true))
            {
                IsClose = true; return;
            }

            Applicate.UpdateUserId = "user_label";
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "friendGroup/delete")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("groupId", groupId)
                .Build()
                .Execute((suss, data) =>
                {
                    // On failure nothing changes locally and the panel stays open.
                    if (suss)
                    {
                        HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("deletion_succeeded", "删除成功"));
                        FriendLabelDao.Instance.DeleteLabelById(groupId);
                        Messenger.Default.Send<string>("update", "update_lable_list");

                        Close();
                    }
                });
        }

        /** 发起请求加入标签 */
        private void HttpInviteMember(Dictionary<string, Friend> invite)
        {
            // As in HttpRemoveMember, the returned string is stored whole as the label's list, so
            // it holds the full membership after the invite.
            string userIds = memberLayout.InviteMember(invite);

            Applicate.UpdateUserId = "user_label";
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "friendGroup/updateGroupUserList")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("groupId", FriendGroup.groupId)
                .AddParams("userIdListStr", userIds)
                .Build()
                .Execute((suss, data) =>
                {
                    if (!suss)
                    {
                        // the tiles go back to the members the label still has
                        SetLabelDetails(FriendGroup);
                        return;
                    }
                    FriendGroup.userIdList = EQControlManager.AddBrackets(userIds);

                    tvName.Text = FriendGroup.groupName + " (" + FriendGroup.GetFriendCount() + ")";
                    FriendLabelDao.Instance.UpdateFriendIdListById(FriendGroup.groupId, FriendGroup.userIdList);
                    Messenger.Default.Send<string>("update", "update_lable_list");
                });
        }

        /** 选择好友 */
        private void ShowSelectFriend(System.Action<Dictionary<string, Friend>> action)
        {
            // The current member ids go to the selector together with the friend data.
            string selectUserIds = FriendGroup.userIdList;
            FrmFriendSelect form = new FrmFriendSelect() { TopMost = true, Owner = this };
            form.LoadFriendsData(selectUserIds, false, false);
            form.Focus();
            form.Show();
            // The listener is attached after Show; the confirmed selection comes back through
            // action.
            form.AddConfrmListener(action);
        }

        private void tvName_Click(object sender, System.EventArgs e)
        {
            HttpUpdateLabel();
        }

        /** 更改标签名称 */
        private void HttpUpdateLabel()
        {
            IsClose = false;
            FrmMyColleagueEidt form = new FrmMyColleagueEidt();
            form.maxLength = 20;
            form.NameEdit = FriendGroup.groupName;
            form.ColleagueName((labelName) =>
            {
                // The new name is trimmed at both ends before it is sent and stored.
                labelName = labelName.TrimStart().Trim();
                HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "friendGroup/update")
                    .AddParams("access_token", Applicate.Access_Token)
                    .AddParams("groupId", FriendGroup.groupId)
                    .AddParams("groupName", labelName)
                    .Build()
                    .Execute((suss, data) =>
                    {
                        if (suss)
                        {
                            FriendLabelDao.Instance.UpdateLabelNameById(FriendGroup.groupId, labelName);
                            FriendGroup.groupName = labelName;
                            tvName.Text = FriendGroup.groupName + " (" + FriendGroup.GetFriendCount() + ")";
                            HttpUtils.Instance.ShowTip("修改成功", true);
                        }

                        // The editor closes and IsClose is restored whether or not the request
                        // succeeded; on failure the name and title stay unchanged.
                        form.Close();
                        IsClose = true;
                    });
            });
            string title = LanguageXmlUtils.GetValue("title_modify_label", "修改标签");
            string labelHint = LanguageXmlUtils.GetValue("name_label_name", "标签名称", true);
            // The editor is shown only after its callback is registered, with the 20-character
            // limit set above.
            form.ShowThis(title, labelHint, true);
        }
    }
}
