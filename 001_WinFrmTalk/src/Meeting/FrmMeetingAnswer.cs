using System.Drawing;
using WinFrmTalk.Model;

namespace WinFrmTalk.Meeting
{
    /// <summary>
    /// An incoming call or meeting invitation: answering opens the call (a one-to-one call first
    /// tells the caller with a keep-alive, PhoneCalling) or joins the meeting; rejecting a call
    /// tells the caller. It closes when the caller cancels, or after RingSeconds and a little
    /// (the caller cancels an unanswered call itself).
    /// </summary>
    public class FrmMeetingAnswer : FrmMeetCall
    {
        private string fromUserId;

        public FrmMeetingAnswer()
        {
            AddButton(LanguageXmlUtils.GetValue("reject", "拒绝"), 30, Color.FromArgb(250, 81, 81), (s, e) => HangUp());
            AddButton(LanguageXmlUtils.GetValue("answer", "接听"), 170, Color.FromArgb(49, 201, 49), (s, e) => Answer());
        }

        /// <summary>
        /// friend: the caller (a group invitation: the group, its NickName the inviter's name);
        /// meet_url: the room; fromUserId: who sent the call or invitation.
        /// </summary>
        internal void SetMeetingData(Friend friend, MeetType meetType, string meet_url, bool isGroup, string fromUserId)
        {
            this.fromUserId = fromUserId;
            SetCallData(friend, meetType, meet_url, isGroup, fromUserId, isGroup ? friend.NickName : friend.GetRemarkName());
            string kind;
            switch (meetType)
            {
                case MeetType.voice: kind = isGroup ? "语音会议" : "语音通话"; break;
                case MeetType.tell: kind = "对讲机"; break;
                case MeetType.class_video: kind = "视频课堂"; break;
                case MeetType.screen: kind = "屏幕共享"; break;
                default: kind = isGroup ? "视频会议" : "视频通话"; break;
            }
            tvState.Text = (isGroup ? "邀请你加入" : "邀请你进行") + kind;
        }

        private void Answer()
        {
            Finish();
            if (!isGroup)
            {
                ChatMessageManager.SendMeetPingMessage(mFriend);
            }
            MeetingManager.Instance.ShowMeetingMain(mFriend, meetType, meetUrl, isGroup);
        }

        protected override void HandleMeetMessage(MessageObject msg)
        {
            if (msg.fromUserId == fromUserId && IsCancel(msg.type))
            {
                Finish(msg.timeLen == -1 ? null : LanguageXmlUtils.GetValue("other_party_canceled", "对方已取消"));
            }
        }

        protected override void OnSecond(int elapsed)
        {
            if (elapsed >= RingSeconds + 5)
            {
                Finish();
            }
        }

        protected override void HangUp()
        {
            if (!isGroup)
            {
                ChatMessageManager.SendCancelMeetMessage(mFriend, meetType, 1);
            }
            Finish();
        }
    }
}
