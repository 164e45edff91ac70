/*
 * Declares meeting status, meeting type and single-call status enums, plus four delegate types for
 * received messages, close with a count, load, and user changes.
 */
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk.Meeting
{
    /// <summary>
    /// Values start at zero, so an unassigned MeetStatus reads as init.
    /// </summary>
    public enum MeetStatus
    {
        init,
        fromloaded,
        webloaded,
        meetjoined,
        fromcloseed
    }
    public enum MeetType
    {
        voice,
        video,
        tell,
        class_video,
        unkown,
        screen
    }
    public enum SingleMeetStatus
    {
        init,
        dia,
        anwer,
        joined,
        close
    }
    public delegate void ReceiveMsgEventHandler(MessageObject message);
    public delegate void MeetCloseEventHandler(int count);
    public delegate void MeetLoadEventHandler();
    public delegate void UserChangeEventHandler(string tag, string url, string name);
}
