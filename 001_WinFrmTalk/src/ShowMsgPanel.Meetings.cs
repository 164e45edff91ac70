using WinFrmTalk.Model;

namespace WinFrmTalk
{
    /// <summary>
    /// The running-meeting banner of a group chat (GroupMeetingTip in the title bar): shown while
    /// the group's meeting runs, as the socket tells ("room_meeting"); a click joins it.
    /// </summary>
    public partial class ShowMsgPanel
    {
        private bool meetBannerShown;

        private void InitMeetBanner()
        {
            Messenger.Default.Register<string>(this, "room_meeting", jid => RunOnUi(() =>
            {
                if (ChooseTarget != null && ChooseTarget.UserId == jid)
                {
                    ShowMeetBanner(ChooseTarget);
                }
            }));
        }

        private void ShowMeetBanner(Friend friend)
        {
            var meeting = friend.IsGroup == 1 ? ChatMessageManager.GetRoomMeeting(friend.UserId) : null;
            if (meeting == null)
            {
                friend.meetingStatus = 0;
                if (meetBannerShown)
                {
                    meetBannerShown = false;
                    titleManager.HideRoomMeet();
                }
                return;
            }
            meetBannerShown = true;
            titleManager.ShowRoomMeet(friend, meeting.Value.MeetId, meeting.Value.Kind);
        }
    }
}
