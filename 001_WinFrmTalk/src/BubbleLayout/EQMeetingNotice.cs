/*
 * Renders a meeting notice card from JSON in the message content, and on click opens either the
 * meeting itself or its details. ContentControl deserializes a MeetInfoAdvance, copies its meeting
 * and user ids into the message, and builds a MeetNoticeLayout. For MeetAdvanceTip messages it
 * adds a countdown label and a divider in a 210-pixel-high panel. The layout's MeetStatus is
 * stored in type and decides on click whether to join or only view details. ChangeState redraws
 * the same layout after isDownload or the message type changes.
 */
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.BubbleControl;
using WinFrmTalk.Meeting;
using WinFrmTalk.Model;

namespace WinFrmTalk.BubbleLayout
{
    public class EQMeetingNotice : EQBaseControl
    {
        private MeetInfoAdvance itemData { get; set; }
        private MeetNoticeLayout panel;
        /// <summary>
        /// MeetStatus of the last layout built. A value of 1 makes a click try to join; any other
        /// value opens the details window.
        /// </summary>
        private int type = 0;

        public EQMeetingNotice(MessageObject messageObject) : base(messageObject)
        {
        }

        public override Control ContentControl()
        {
            // content must deserialize to a MeetInfoAdvance; a null result throws on the next
            // line. objectId and other are overwritten in the in-memory message on every build.
            itemData = Newtonsoft.Json.JsonConvert.DeserializeObject<MeetInfoAdvance>(messageObject.content);
            messageObject.objectId = itemData.meetId;
            messageObject.other = itemData.userId;
            if (messageObject.type == kWCMessageType.MeetAdvanceTip)
            {
                Label tvTip = new Label();
                // For tip messages fileSize holds the minutes left. A value of 0 gives the
                // "already started" text, and any other value is formatted in; for example, 5
                // reads as starting in 5 minutes.
                if (messageObject.fileSize == 0)
                {
                    tvTip.Text = string.Format(LanguageXmlUtils.GetValue("the_meeting_ready_start_time", "你参与的会议已到开始时间", false));
                }
                else
                    tvTip.Text = string.Format(LanguageXmlUtils.GetValue("the_meeting_start_minutes", "你参加的会议还有{0}分钟开始", false), messageObject.fileSize);
                tvTip.Size = new Size(MaxWidth, 30);
                tvTip.ForeColor = Color.FromArgb(168, 168, 168);
                tvTip.TextAlign = ContentAlignment.MiddleLeft;
                tvTip.MouseClick += ContentMouseClick;
                Label bottomLine = new Label();
                bottomLine.Size = new Size(MaxWidth, 1);
                bottomLine.Location = new Point(0, 31);
                bottomLine.BackColor = Color.FromArgb(230, 232, 238);
                bottomLine.MouseClick += ContentMouseClick;
                panel = CreateMeetingTipView(true);
                panel.Location = new Point(0, 0);
                panel.MouseClick += ContentMouseClick;
                // The label, the divider and the notice panel each route their mouse clicks to
                // ContentMouseClick.
                return new Panel() { Size = new Size(MaxWidth, 210), Controls = { tvTip, bottomLine, panel } };
            }
            else
            {
                // For other notice types the start time is written into fileSize, the same field
                // that holds minutes for tip messages.
                messageObject.fileSize = itemData.startTime;
                panel = CreateMeetingTipView(false);
                return panel;
            }
        }

        /// <summary>
        /// 会议通知布局
        /// </summary>
        /// <param name="tip"></param>
        /// <returns></returns>
        public MeetNoticeLayout CreateMeetingTipView(bool tip)
        {
            MeetNoticeLayout layout = new MeetNoticeLayout();
            // A notice is drawn as out of date once isDownload is 1 or the message type is
            // MeetAdvanceCancel. The same rule stops clicks and drives ChangeState.
            bool outData = messageObject.isDownload == 1 || messageObject.type == kWCMessageType.MeetAdvanceCancel;
            layout.SetContent(itemData, outData, tip);
            type = layout.MeetStatus;
            return layout;
        }

        public override Color GetBackColor(bool isLeft)
        {
            return Color.White;
        }

        internal override bool OnClickInterceptEvent()
        {
            if (messageObject.isDownload == 1 || messageObject.type == kWCMessageType.MeetAdvanceCancel)
                return true;
            // type comes from the layout's MeetStatus; 1 passes join as true.
            OpenMeetDetails(itemData.meetId, type == 1);
            return true;
        }

        internal void ChangeState()
        {
            bool outData = messageObject.isDownload == 1 || messageObject.type == kWCMessageType.MeetAdvanceCancel;
            // panel is null until ContentControl has run.
            panel.SetContent(itemData, outData, false);
        }

        /// <summary>
        /// Fetches the conference. With join set and endTime 0, the meeting window opens, but only
        /// if none is open. Every other successful case opens a details window, and a failed lookup
        /// shows the error in the owning form.
        /// </summary>
        private void OpenMeetDetails(string meetId, bool join)
        {
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "conference/find")
                .AddParams("conferenceID", meetId).Build(false).AddErrorListener((code, err) =>
                {
                    ((this.FindForm()) as FrmBase).ShowTip(err, true);
                }).ExecuteJson<MeetInfo>((sccess, result) =>
                {
                    if (sccess)
                    {
                        if (join && result.endTime == 0)
                        {
                            if (Applicate.GetWindow<FrmMeetMain>() == null)
                            {
                                FrmMeetMain frmMeet = new FrmMeetMain();
                                frmMeet.SetContentData(meetId, "", false, false);
                                frmMeet.Show();
                            }
                        }
                        else
                        {
                            FrmMain frmMain = Applicate.GetWindow<FrmMain>();
                            int tabHeight = 58;
                            FrmMeetDetails frmMeetDetails = new FrmMeetDetails();
                            // The details window is aligned to the main window's right edge, 58
                            // pixels below its top. For example, a main window at x 100 and 900
                            // wide with a 300-wide details window puts the details window at x
                            // 700.
                            Point p = new Point(frmMain.Location.X + frmMain.Width - frmMeetDetails.Width, frmMain.Location.Y + tabHeight);
                            frmMeetDetails.Location = p;
                            // The height is reduced by the same 58 pixels so the bottom edges line
                            // up.
                            frmMeetDetails.Height = frmMain.Height - tabHeight;
                            frmMeetDetails.Show(frmMain);
                            frmMeetDetails.LoadMeetingDetails(result);
                        }
                    }
                });
        }

        /// <summary>
        /// Adds the current user to the conference with the access token, then opens the meeting
        /// window if none is open.
        /// </summary>
        private void HttpJoinMeet(string meetId)
        {
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "conference/add")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("conferenceID", meetId).Build(false).Execute((sccess, result) =>
                {
                    if (sccess)
                    {
                        if (Applicate.GetWindow<FrmMeetMain>() == null)
                        {
                            FrmMeetMain frmMeet = new FrmMeetMain();
                            frmMeet.SetContentData(meetId, "", false, false);
                            frmMeet.Show();
                        }
                    }
                });
        }
    }
}
