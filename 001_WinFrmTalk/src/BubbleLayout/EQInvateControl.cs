/*
 * Renders a clickable card bubble for meeting, live room, group invitation, group admin
 * confirmation and location share messages, and routes each click by message type. ContentControl
 * builds a CardInfoLayout and fills it through the setter that matches messageObject.type. The
 * click handlers later disable that same layout field, and Dispose releases it.
 * OnClickInterceptEvent first checks isDownload and sends a read receipt, then dispatches to a
 * meeting lookup, a live room lookup, or one of the group or location windows. An isDownload value
 * of 1, also saved through UpdateDownloadState, is what keeps a card inert after a failed action.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.BubbleControl;
using WinFrmTalk.Meeting;
using WinFrmTalk.Model;
using WinFrmTalk.View;

namespace WinFrmTalk.BubbleLayout
{
    /// <summary>
    /// 邀请卡信息布局
    /// </summary>
    public class EQInvateControl : EQBaseControl
    {
        /// <summary>
        /// Built by ContentControl, so it is null before that call and after Dispose. The click
        /// callbacks call DisableClick on it.
        /// </summary>
        public CardInfoLayout layout;
        public EQInvateControl(MessageObject messageObject) : base(messageObject)
        {

        }
        public override Control ContentControl()
        {
            layout = new CardInfoLayout();
            layout.Cursor = Cursors.Hand;
            // ParseCard and any unlisted type get no setter call, so the layout is returned
            // without message data.
            switch (messageObject.type)
            {
                case kWCMessageType.MeetingGroupShare:
                    layout.SetMeetingData(messageObject);
                    break;
                case kWCMessageType.LiveShare:
                    layout.SetLiveData(messageObject);
                    break;
                case kWCMessageType.RoomVerityConfirm: //群邀请
                    layout.SetRoomVerityData(messageObject);
                    break;
                case kWCMessageType.RoomIsVerify: //群管理员确认
                    layout.SetRoomManagerConfrimData(messageObject);
                    break;
                case kWCMessageType.LocationShare: //位置共享
                    layout.SetLocationShareData(messageObject);
                    break;
                case kWCMessageType.ParseCard: //通讯录名片
                    break;
                default:
                    break;
            }
            return layout;
        }

        public override Color GetBackColor(bool isLeft)
        {
            return Color.White;
        }

        internal override bool AvailableRedPoint()
        {
            // A red dot shows only on a received bubble whose isRead is still 0 and for which
            // AvailableReadDel() is false. The ternary returns the same boolean as the condition.
            return isLeftBubble && !AvailableReadDel() && messageObject.isRead == 0 ? true : false;
        }

        /// <summary>
        /// 点击事件
        /// </summary>
        /// <returns></returns>
        internal override bool OnClickInterceptEvent()
        {
            // Once isDownload is 1, a click sends no receipt and takes no action. The method
            // returns true on every path.
            if (messageObject.isDownload == 1)
                return true;
            // The receipt is sent before the type switch, so it goes out even when the action that
            // follows is skipped or fails.
            SendReadMessage(true);
            switch (messageObject.type)
            {
                case kWCMessageType.MeetingGroupShare:
                    // No meeting is opened while Applicate.IsOpenRecordView() is true, but the
                    // read receipt has already been sent.
                    if (!Applicate.IsOpenRecordView())
                    {
                        MeetingClick();
                    }
                    break;
                case kWCMessageType.LiveShare:
                    if (!Applicate.IsOpenRecordView())
                    {
                        LiveClick();
                    }
                    break;
                case kWCMessageType.RoomVerityConfirm://邀请进群通知
                    RoomInviteClick();
                    break;
                case kWCMessageType.RoomIsVerify://群管理确认进群通知
                    Label_MouseDown();
                    break;
                case kWCMessageType.LocationShare://位置共享
                    LocationShare_MouseDown();
                    break;
                case kWCMessageType.ParseCard://名片分享
                    break;
                default:
                    break;
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (layout != null)
            {
                layout.Dispose();
                layout = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Looks up the conference by objectId. On an HTTP error the card is marked spent in memory
        /// and in storage, disabled, and the error is shown in the owning form. A successful lookup
        /// with endTime 0 asks for confirmation and then opens the meeting.
        /// </summary>
        private void MeetingClick()
        {
            string meetId = messageObject.objectId;
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "conference/find")
                .AddParams("conferenceID", meetId).Build(false)
                .AddErrorListener((code, err) =>
                {
                    // Both the in-memory flag and the stored state are set, so the next click is
                    // stopped by the isDownload check in OnClickInterceptEvent without reloading
                    // the message.
                    messageObject.isDownload = 1;
                    messageObject.UpdateDownloadState(messageObject.messageId, 1);
                    layout.DisableClick();
                    ((this.FindForm()) as FrmBase).ShowTip(err, true);
                }).ExecuteJson<MeetInfo>((sccess, result) =>
                 {
                     // A successful result with a nonzero endTime does nothing and leaves the card
                     // enabled.
                     if (sccess && result.endTime == 0)
                     {
                         string msg = string.Format(LanguageXmlUtils.GetValue("confirm_join_the_meeting", "确定要加入{0}会议吗"), layout.GetMeetingData(messageObject));
                         if (HttpUtils.Instance.ShowPromptBox(msg))
                         {
                             // The server's meeting type is mapped to the local MeetType, and the
                             // meeting window is opened with a null Friend and the conference id.
                             MeetType type = MeetingManager.HttpTypeToMeet(result.type);
                             MeetingManager.Instance.ShowMeetingMain((Friend)null, type, meetId, true);
                         }
                     }
                 });
        }

        /// <summary>
        /// Confirmation is asked before any request, so declining sends nothing. A failed request,
        /// or a result with two or fewer entries, marks the card spent in storage and disables it.
        /// </summary>
        private void LiveClick()
        {
            if (HttpUtils.Instance.ShowPromptBox(LanguageXmlUtils.GetValue("confirm_join_live", "确定要进入该直播间吗?")))
            {
                HttpUtils.Instance.Get().Url(
                    Applicate.URLDATA.data.apiUrl + "/liveRoom/get")
                    .AddParams("access_token", Applicate.Access_Token)
                    .AddParams("roomId", messageObject.objectId).Build(false).Execute((sucess, result) =>
                    {
                        if (sucess && result != null && result.Count > 2)
                        {
                            #region  进入直播
                            // The untyped response is serialized back to JSON and deserialized,
                            // which turns it into a typed LiveCardBean.
                            LiveCardBean liveCard = Newtonsoft.Json.JsonConvert.DeserializeObject<LiveCardBean>(Newtonsoft.Json.JsonConvert.SerializeObject(result));
                            // Only status 1 is broadcasting (2 ended, -1 disabled); otherwise the
                            // card is disabled, but the stored state is not updated here.
                            if (liveCard.status != 1)
                            {
                                layout.DisableClick();
                                Applicate.GetWindow<FrmMain>()
                                    .ShowTipBox(LanguageXmlUtils.GetValue("this_studio_is_not_live", "该直播间不在直播状态"));
                                return;
                            }
                            try
                            {
                                // Opening one's own room stops before any window is created. A
                                // null userId throws here, and the catch below logs it.
                                if (liveCard.userId.Equals(Applicate.MyAccount.userId))
                                {
                                    Applicate.GetWindow<FrmMain>().ShowTip(LanguageXmlUtils.GetValue("can't_open_your_own_studio", "不能打开自己的直播间"), true);
                                    return;
                                }
                                int liveType = 1; // 1推拉流，2外部视频源直播， 3自建流媒体服务器直播
                                // When liveRoomId is set, it replaces the last path segment of
                                // url; for example, a url ending in /live/abc with liveRoomId 42
                                // ends in /live/42. A url with no '/' gives LastIndexOf -1, so
                                // Remove(0) empties it and only the room id remains.
                                if (!string.IsNullOrEmpty(liveCard.liveRoomId))
                                {
                                    liveType = 3; // 自建流媒体
                                    liveCard.url = liveCard.url.Remove(liveCard.url.LastIndexOf('/') + 1) + liveCard.liveRoomId;
                                }
                                var frmLive = new FrmLive();
                                frmLive.LiveStart(liveCard.url, liveCard, liveType, false);
                                frmLive.Show();
                            }
                            catch (Exception ex)
                            {
                                // A failure while opening the live window is only logged, and the
                                // card stays enabled.
                                LogHelper.log.Error("----------------打开直播间失败:", ex);
                            }
                            liveCard.isOpen = true;
                            #endregion
                        }
                        else
                        {
                            messageObject.UpdateDownloadState(messageObject.messageId, 1);
                            layout.DisableClick();
                        }
                    });
            }
        }

        private void RoomInviteClick()
        {
            // Invitations sent by this user are ignored. Only one join window is created, so a
            // click while it is open does nothing.
            if (messageObject.IsMySend())
                return;
            if (Applicate.GetWindow<FrmJoinGroup>() == null)
            {
                FrmJoinGroup frm = new FrmJoinGroup();
                frm.InviteUserId = messageObject.fromUserId;
                frm.TopMost = true;
                // The window calls this back to save the spent state for this message and disable
                // the card.
                frm.SetData(messageObject, () =>
                {
                    messageObject.UpdateDownloadState(messageObject.messageId, 1);
                    layout.DisableClick();
                });
                frm.Show();
            }
        }

        private void Label_MouseDown()
        {
            // An open FrmInviteToGroup is brought forward as it is, without this message's data. A
            // new one is filled from the message before it is shown.
            var frm = Applicate.GetWindow<FrmInviteToGroup>();
            if (frm == null)
            {
                frm = new FrmInviteToGroup();
                frm.SetMessageData(messageObject);
                frm.Show();
            }
            else
            {
                Applicate.FormShow(frm);
            }
        }

        /// <summary>
        /// 位置共享
        /// </summary>
        private void LocationShare_MouseDown()
        {
            // A new FrmLocateShare gets the message content and the sender's friend record through
            // OpenLocate, the only call made on it here. An existing one is raised and activated
            // and keeps its current location.
            var frmLocateShare = Applicate.GetWindow<FrmLocateShare>();
            if (frmLocateShare == null)
            {
                Friend friend = messageObject.GetFriend();
                frmLocateShare = new FrmLocateShare();
                frmLocateShare.OpenLocate(messageObject.content, friend);

            }
            else
            {
                frmLocateShare.BringToFront();
                frmLocateShare.Activate();
                frmLocateShare.Show();
            }
        }

    }
}
