/*
 * Shows a one-line banner for a meeting in progress and lets the user join it. SetMeetingData
 * stores the join URL, the room and the meeting type, and sets the banner text. A left click on
 * the label first checks that all three are set, then asks for confirmation, then passes them to
 * MeetingManager.ShowMeetingMain with the matching MeetType. After ClearData empties the stored
 * values, clicks do nothing.
 */
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk.Controls.CustomControls
{
    public partial class GroupMeetingTip : UserControl
    {

        private string mOpenUrl = "";
        private Friend roomData;
        private int meetingType = -1;

        public GroupMeetingTip()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 设置当前会议信息
        /// </summary>
        /// <param name="url"></param>
        /// <param name="type"></param>
        public void SetMeetingData(string url, Friend room,int type)
        {
            mOpenUrl = url;
            roomData = room;
            meetingType = type;
            // Type 0 clears the values just stored. Types 1 to 4 set the text for voice, video,
            // screen and tell meetings. Any other type keeps the stored values but leaves the text
            // as it was.
            switch (type)
            {
                case 0:
                    this.ClearData();
                    break;
                case 1:
                    lblTip.Text = "正在进行语音会议，点击进入";
                    break;
                case 2:
                    lblTip.Text = "正在进行视频会议，点击进入";
                    break;
                case 3:
                    lblTip.Text = "正在进行屏幕共享会议，点击进入";
                    break;
                case 4:
                    lblTip.Text = "正在进行对讲机会议，点击进入";
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Only the stored values are reset; the label text stays, so the banner keeps its last
        /// message while clicks on it are ignored.
        /// </summary>
        public void ClearData()
        {
            mOpenUrl = "";
            roomData = null;
            meetingType = -1;
        }

        private void LblTip_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            if (string.IsNullOrEmpty(mOpenUrl)) return;
            if (meetingType == -1) return;
            if (roomData == null) return;
            // No meeting opens while Applicate.IsOpenRecordView(null) reports true.
            if (Applicate.IsOpenRecordView(null)) return;
            switch (meetingType)
            {
                case 0:
                    break;
                case 1:
                    // ShowPromptBox returning true means confirmed. For example, after
                    // SetMeetingData(url, room, 1), a confirmed click opens room with
                    // MeetType.voice and url.
                    if (HttpUtils.Instance.ShowPromptBox("确定要进入语音会议吗？", false))
                    {
                        Meeting.MeetingManager.Instance.ShowMeetingMain(roomData, Meeting.MeetType.voice, mOpenUrl, true);
                    }
                    break;
                case 2:
                    if (HttpUtils.Instance.ShowPromptBox("确定要进入视频会议吗？", false))
                    {
                        Meeting.MeetingManager.Instance.ShowMeetingMain(roomData, Meeting.MeetType.video, mOpenUrl, true);
                    }
                    break;
                case 3:
                    if (HttpUtils.Instance.ShowPromptBox("确定要进入屏幕共享会议吗？", false))
                    {
                        Meeting.MeetingManager.Instance.ShowMeetingMain(roomData, Meeting.MeetType.screen, mOpenUrl, true);
                    }
                    break;
                case 4:
                    if (HttpUtils.Instance.ShowPromptBox("确定要进入对讲机会议吗？", false))
                    {
                        Meeting.MeetingManager.Instance.ShowMeetingMain(roomData, Meeting.MeetType.tell, mOpenUrl, true);
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
