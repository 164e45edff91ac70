/*
 * Shows a group join request or invitation that arrives in a message, and lets the user approve
 * the people it lists. SetMessageData must run before the form loads, because the Load handler
 * reads the message and group that it stores. On load, the message's objectId JSON becomes a
 * RoomVerify, which sets the header texts and adds one UseInviteToGroup row per invitee, and the
 * form then grows to fit those rows. Confirm collects the rows not yet joined and sends them to
 * the server, with a loading indicator on the confirm button while the request runs.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Model;
using WinFrmTalk.Properties;

namespace WinFrmTalk.View {
    public partial class FrmInviteToGroup : FrmBase {
        /// <summary>
        /// The sender's user id, used to load the avatar and sent as inviteUserId on confirm.
        /// </summary>
        private string formUserId;
        private LodingUtils loding;

        /// <summary>
        /// Runs only when multi-language is enabled, and the button keeps its designer text as the
        /// fallback.
        /// </summary>
        private void LoadLanguageText() {
            if(!Applicate.ENABLE_MULTI_LANGUAGE) {
                return;
            }
            this.btnConfirm.Text = LanguageXmlUtils.GetValue("btn_confirm_invite", this.btnConfirm.Text);
            this.label1.Text = LanguageXmlUtils.GetValue("invite_reason", "邀请原因：");
        }

        public FrmInviteToGroup() {
            this.InitializeComponent();
            this.LoadLanguageText();
        }

        public MessageObject ConfirmMessage {
            get;
            private set;
        }

        private Friend mGroup {
            get;
            set;
        }

        /// <summary>
        /// Must be called before the form is shown, because FrmInviteToGroup_Load relies on all
        /// three values set here.
        /// </summary>
        public void SetMessageData(MessageObject message) {
            this.formUserId = message.fromUserId;
            this.ConfirmMessage = message;
            this.mGroup = message.GetFriend();
        }

        private void FrmInviteToGroup_Load(object sender, EventArgs e) {
            this.ChangeText(LanguageXmlUtils.GetValue("frmInviteToGroup_title", "邀请详情"));
            this.InitControldata(this.ConfirmMessage, this.mGroup);
            return;
        }

        private void InitControldata(MessageObject message, Friend group) {
            RoomVerify content = JsonConvert.DeserializeObject<RoomVerify>(message.objectId);
            content.DecodeList();
            AvatarLoader.Instance.DisplayAvatar(this.formUserId, message.fromUserName, this.ivHead, 0);
            this.tvName.Text = message.fromUserName;
            this.tvReson.Text = content.reason;
            // The group name is cut with an ellipsis to fit 500 pixels in the description font,
            // then added to the end of either phrase below.
            string strAddEllipsis = EQControlManager.StrAddEllipsis(group.NickName, this.tvDescription.Font, 500);
            // An isInvite of 1 shows the apply-to-join wording, and any other value shows the
            // invite wording with the invitee count.
            if(content.isInvite == 1) {
                this.tvDescription.Text = LanguageXmlUtils.GetValue("apply_to_join_group", "申请加入群聊：", true) + strAddEllipsis;
            } else {
                string text = LanguageXmlUtils.GetValue("invite_fd_join_group", "想邀请" + content.Count + "位朋友进入群聊：", true) + strAddEllipsis;
                this.tvDescription.Text = text;
            }
            this.label2.Text = string.Format(LanguageXmlUtils.GetValue("people_invited", "受邀人({0}):"), content.Count);
            this.SetInviteList(content);
            return;
        }

        private void SetInviteList(RoomVerify data) {
            this.tabPal.Controls.Clear();
            if(data.Count > 0) {
                // InviteNames is read at the same index as InviteIds, so it must be at least as
                // long.
                for(int i = 0; i < data.InviteIds.Length; i++) {
                    UseInviteToGroup item = new UseInviteToGroup();
                    item.SetItemData(data.InviteIds[i], data.InviteNames[i], this.mGroup.RoomId);
                    item.Margin = new Padding(0);
                    this.tabPal.Controls.Add(item);
                }
            }
            // The height is 405 plus 86 for each started row of five entries. For example, 7
            // entries give ceil(1.4) = 2 rows, so 2*86 + 405 = 577, and an empty list gives 405.
            // The width stays the same.
            this.Size = new System.Drawing.Size(this.Width, Convert.ToInt32(Math.Ceiling((this.tabPal.Controls.Count / 5f)) *
                86d) + 405);
        }

        // 点击确认邀请加入
        private void Confirm_Click(object sender, EventArgs e) {
            // GetCurrentInviteIds returns null for an empty panel and an empty string when every
            // row has joined. If UIUtils.IsNull rejects the value, the 'added' tip is shown and no
            // request is sent.
            string invitingIds = this.GetCurrentInviteIds();
            if(UIUtils.IsNull(invitingIds)) {
                ShowTip(LanguageXmlUtils.GetValue("added", "已添加"), true);
                return;
            }
            this.ShowLodingDialog();
            // operationType 1, with text holding the JSON array of user ids, asks
            // room/member/update to act on this group. The loading indicator is hidden in the
            // callback whether or not the call succeeds.
            HttpUtils.Instance.Get()
                .Url(Applicate.URLDATA.data.apiUrl + "room/member/update")
                  .AddParams("roomId", this.mGroup.RoomId)
                     .AddParams("inviteUserId", this.formUserId)
                        .AddParams("operationType", "1")
                           .AddParams("text", invitingIds)
                              .Build(false).Execute(delegate (bool sccess, Dictionary<string, object> data) {
                                  this.HideLodingDialog();
                                  if(sccess) {
                                      GroupUtils.InviateRoomTip(this.mGroup.UserId, data);
                                      ShowTip(LanguageXmlUtils.GetValue("successfully_added", "添加成功"),true);
                                  }
                              });
        }

        private string GetCurrentInviteIds() {
            if(this.tabPal.Controls.Count == 0) {
                return null;
            }
            JArray array = new JArray();
            // The cast holds because SetInviteList adds only UseInviteToGroup rows to this panel.
            // For example, rows a, b and c with b joined give the array ["a","c"].
            foreach(UseInviteToGroup item in this.tabPal.Controls) {
                if(!item.Joined) {
                    array.Add(item.UserId);
                }
            }
            if(array.Count == 0) {
                return "";
            }
            return array.ToString();
        }

        /// <summary>
        /// Creates an indicator only if none is running, so repeated clicks do not start a second
        /// one. HideLodingDialog clears the field so that the next click can start a new one.
        /// </summary>
        private void ShowLodingDialog() {
            if(this.loding == null) {
                this.loding = new LodingUtils();
                this.loding.parent = this.btnConfirm;
                this.loding.start();
            }
        }

        private void HideLodingDialog() {
            if(this.loding != null) {
                this.loding.stop();
                this.loding = null;
            }
        }
    }
}
