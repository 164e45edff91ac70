/*
 * Renders a one-row call record bubble, an icon and a status text, for cancelled, ended and busy
 * call messages, and starts a new call of the same kind when clicked. ContentControl first derives
 * meetType from the message and then uses it to pick the icon; GetMeetingText supplies the text.
 * Left clicks on the icon or text call OnClickInterceptEvent directly. That sends a call request
 * to a single contact, or opens the meeting creation window for a group, subject to the group's
 * conference permission.
 */
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Helper;
using WinFrmTalk.Meeting;
using WinFrmTalk.Model;
using WinFrmTalk.Properties;
namespace WinFrmTalk.BubbleLayout
{
    /// <summary>
    /// 会议信息布局
    /// </summary>
    public class EQMeetingTip : EQBaseControl
    {
        /// <summary>
        /// Set by ContentControl; the click handler reads whatever value it last set.
        /// </summary>
        private MeetType meetType { get; set; }

        public EQMeetingTip(MessageObject messageObject) : base(messageObject)
        {
        }

        public override Control ContentControl()
        {
            meetType = GetMeetType(messageObject);
            PictureBox ivIcon = new PictureBox();
            ivIcon.Cursor = Cursors.Hand;
            ivIcon.BackgroundImageLayout = ImageLayout.Stretch;
            ivIcon.Location = new Point(0, 3);
            ivIcon.Name = "ivIcon";
            ivIcon.Size = new Size(20, 20);
            ivIcon.MouseClick += Parent_MouseClick;
            SetMeetingIcon(ivIcon, meetType);
            Label tvContent = new Label();
            tvContent.Cursor = Cursors.Hand;
            tvContent.Font = Applicate.myFont;
            tvContent.ForeColor = Color.FromArgb(50, 50, 51);
            tvContent.Name = "tvContent";
            tvContent.TabIndex = 0;
            tvContent.Text = GetMeetingText(messageObject);
            tvContent.MouseClick += Parent_MouseClick;
            // The text is measured with a 600-pixel limit and centred in the 26-pixel row; for
            // example, an 18-pixel-high text gets y (26 - 18) / 2 = 4.
            Size size = MeasureUtils.MeasureString(tvContent.Text, tvContent.Font, 600, null, true);//整体内容宽高
            tvContent.Size = size;
            tvContent.Location = new Point(20, (26 - size.Height) / 2);
            // The width is text width + 20, so the panel fits icon plus
            // text.
            return new Panel() { Size = new Size(20 + tvContent.Width, 26), Controls = { ivIcon, tvContent } };
        }

        /// <summary>
        /// 通过文本内容来分配会议类型及显示的会议文本内容
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private string GetMeetingText(MessageObject message)
        {
            switch (messageObject.type)
            {
                case kWCMessageType.AudioChatCancel:
                case kWCMessageType.VideoChatCancel:
                case kWCMessageType.ScreenMeetCancel:
                    // timeLen carries the outcome: 1 means rejected, -1 means timed out, and any
                    // other value means cancelled. Received bubbles get the "other party" prefix.
                    string meetStatus = message.timeLen == 1 ? LanguageXmlUtils.GetValue("rejected", "已拒绝") :
                        message.timeLen == -1 ? LanguageXmlUtils.GetValue("no_answer_in_timeout", "超时未接听") : LanguageXmlUtils.GetValue("canceled", "已取消");
                    return (isLeftBubble ? LanguageXmlUtils.GetValue("other_party", "对方") : "") + meetStatus;
                case kWCMessageType.AudioMeetingSetSpeaker:
                    // Busy messages read "busy, not answered" on the sender's own bubble and
                    // "other party is busy" on a received one.
                    if(!isLeftBubble)
                    {
                        return LanguageXmlUtils.GetValue("busy_line_not_answered", "忙线未接听");
                    }
                    return LanguageXmlUtils.GetValue("the_other_party_is_busy", "对方忙线中");
                case kWCMessageType.AudioChatEnd:
                    // For ended calls timeLen is the duration that TimeUtils.FromatCountdown
                    // formats.
                    return string.Format(LanguageXmlUtils.GetValue("AudioChatEnd", "结束了语音通话:{0}"), TimeUtils.FromatCountdown(message.timeLen));
                case kWCMessageType.VideoChatEnd:
                    return string.Format(LanguageXmlUtils.GetValue("VideoChatEnd", "结束了视频通话:{0}"), TimeUtils.FromatCountdown(message.timeLen));

                default:
                    // Any other type shows the raw content.
                    return message.content;
            }
        }

        /// <summary>
        /// 会议类型 通过会议消息类型来分配  或会议结束消息内容
        /// </summary>
        /// <param name="messageObject"></param>
        /// <returns></returns>
        public MeetType GetMeetType(MessageObject messageObject)
        {
            switch (messageObject.type)
            {
                case kWCMessageType.AudioMeetingSetSpeaker:
                    // For busy messages objectId holds the call kind as a string. An unlisted
                    // value breaks out to the second switch, whose default gives video.
                    switch (messageObject.objectId)
                    {
                        case "1":
                            return MeetType.video;
                        case "2":
                        case "0":
                            return MeetType.voice;
                        case "3":
                            return MeetType.tell;
                        case "4":
                            return MeetType.class_video;
                        case "5":
                            return MeetType.screen;
                    }
                    break;
            }

            // Cancel and end types map to their media, and TYPE_TALK_END maps to tell. Every other
            // type, including busy messages with an unlisted objectId, becomes video.
            switch (messageObject.type)
            {
                case kWCMessageType.AudioChatCancel:
                case kWCMessageType.AudioChatEnd:
                    return MeetType.voice;
                case kWCMessageType.VideoChatCancel:
                case kWCMessageType.VideoChatEnd:
                    return MeetType.video;
                case kWCMessageType.ScreenMeetCancel:
                case kWCMessageType.ScreenMeetEnd:
                    return MeetType.screen;
                case kWCMessageType.TYPE_TALK_END:
                    return MeetType.tell;
                default:
                    return MeetType.video;
            }
        }

        private void SetMeetingIcon(PictureBox ivIcon, MeetType type)
        {
            // A MeetType with no case here leaves the icon without an image.
            switch (type)
            {
                case MeetType.voice:
                    ivIcon.Image = Resources.ic_bubble_meet_voice;
                    break;
                case MeetType.video:
                    ivIcon.Image = Resources.ic_bubble_meet_video;
                    break;
                case MeetType.screen:
                    ivIcon.Image = Resources.ic_bubble_meet_screen;
                    break;
                case MeetType.tell:
                    ivIcon.Image = Resources.ic_bubble_meet_talk;
                    break;
                case MeetType.class_video:
                    ivIcon.Image = Resources.ic_bubble_meet_class;
                    break;
            }
        }

        private void Parent_MouseClick(object sender, MouseEventArgs e)
        {
            // Only left clicks start a call, and the return value is discarded.
            if (e.Button == MouseButtons.Left)
            {
                OnClickInterceptEvent();
            }
        }

        /// <summary>
        /// 点击事件
        /// </summary>
        /// <returns></returns>
        internal override bool OnClickInterceptEvent()
        {
            // GetFriend must return a record, since it is used without a null check. IsGroup 0
            // sends a call request straight to the contact.
            Friend friend = messageObject.GetFriend();
            if (friend.IsGroup == 0)
            {
                ChatMessageManager.SendAskMeetMessage(friend, meetType);
            }
            else
            {
                // When AllowConference is 0, only roles 1 and 2 go on to the creation window.
                // Other roles get a tip, and nothing opens.
                if (friend.AllowConference == 0)
                {
                    if (friend.Role == 1 || friend.Role == 2)
                    {

                    }
                    else
                    {
                        HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("this_group_does_not_allow_ordinary_members_to_open_voice_conference", "该群组不允许普通成员开启语音会议"));
                        return true;
                    }
                }
                // An open FrmCreateMeet is reused, and its meeting type and room id are reset for
                // this group on each click.
                var frmCreateMeet = Applicate.GetWindow<FrmCreateMeet>();
                this.FindForm();
                if (frmCreateMeet == null)
                {
                    frmCreateMeet = new FrmCreateMeet();
                }
                frmCreateMeet.SetMeetType(meetType, "", friend.RoomId);
                frmCreateMeet.Show();
                frmCreateMeet.Activate();
            }
            return true;
        }

        internal override bool IsCreatedSendRead()
        {
            return true;
        }
    }
}
