using System.Windows.Forms;
using WinFrmTalk.Meeting;

namespace WinFrmTalk
{
    /// <summary>
    /// Meetings in the main window: the "会议" entry shows the meeting launcher (MeetingListLayout:
    /// voice, video, walkie-talkie and class meetings, join by id, schedule) in the left column and
    /// the meeting records (UseMeetingInfo) on the right, over the chat while the launcher shows.
    /// The launcher's search box filters the records (SearchMeet).
    /// </summary>
    public partial class FrmMain
    {
        private MeetingListLayout meetingList;
        private UseMeetingInfo meetingRecords;

        partial void InitMeetings()
        {
            meetingList = new MeetingListLayout { MainForm = this };
            meetingRecords = new UseMeetingInfo { Dock = DockStyle.Fill, Visible = false };
            pnlChat.Controls.Add(meetingRecords);
            AddNavItem(LanguageXmlUtils.GetValue("meeting", "会议"), meetingList);
            meetingList.VisibleChanged += (s, e) =>
            {
                meetingRecords.Visible = meetingList.Visible;
                if (meetingList.Visible)
                {
                    meetingRecords.BringToFront();
                }
            };
        }

        /// <summary>Filters the loaded meeting records by title ("" shows them all).</summary>
        public void SearchMeet(string search)
        {
            meetingRecords.SearchMeet(search);
        }
    }
}
