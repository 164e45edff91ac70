using System.Drawing;
using WinFrmTalk.Model;

namespace WinFrmTalk.Meeting
{
    /// <summary>
    /// The outgoing call (opened when the server confirmed this user's call request): it rings
    /// until the other side answers (its first keep-alive, PhoneCalling, opens the call), rejects,
    /// is busy, or RingSeconds pass (then the call is cancelled as unanswered). Hanging up
    /// cancels it.
    /// </summary>
    public class FrmMeetingDial : FrmMeetCall
    {
        public FrmMeetingDial()
        {
            AddButton(LanguageXmlUtils.GetValue("hang_up", "挂断"), 100, Color.FromArgb(250, 81, 81), (s, e) => HangUp());
        }

        /// <summary>friend: the one called; meet_url: the call's room.</summary>
        internal void SetMeetingData(Friend friend, MeetType meetType, string meet_url, bool isGroup)
        {
            SetCallData(friend, meetType, meet_url, isGroup, friend.UserId, friend.GetRemarkName());
            tvState.Text = LanguageXmlUtils.GetValue("waiting_for_answer", "正在等待对方接听...");
        }

        protected override void HandleMeetMessage(MessageObject msg)
        {
            if (msg.fromUserId != mFriend.UserId)
            {
                return;
            }
            if (msg.type == kWCMessageType.PhoneCalling)
            {
                Finish();
                MeetingManager.Instance.ShowMeetingMain(mFriend, meetType, meetUrl, isGroup);
            }
            else if (msg.type == kWCMessageType.AudioMeetingSetSpeaker)
            {
                Finish(LanguageXmlUtils.GetValue("the_other_party_is_busy", "对方忙线中"));
            }
            else if (IsCancel(msg.type))
            {
                Finish(LanguageXmlUtils.GetValue("other_party_rejected", "对方已拒绝"));
            }
        }

        protected override void OnSecond(int elapsed)
        {
            if (elapsed >= RingSeconds)
            {
                ChatMessageManager.SendCancelMeetMessage(mFriend, meetType, -1);
                Finish(LanguageXmlUtils.GetValue("no_answer_in_timeout", "超时未接听"));
            }
        }

        protected override void HangUp()
        {
            ChatMessageManager.SendCancelMeetMessage(mFriend, meetType, 0);
            Finish();
        }
    }
}
