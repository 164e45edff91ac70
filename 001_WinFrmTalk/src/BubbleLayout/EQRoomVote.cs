using System;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk.BubbleLayout
{
    /// <summary>
    /// A group vote: objectId the vote's id, content its title, fileName its options as the vote
    /// is created ("A,B,"), timeLen their count, other "1" for multiple choice; isDownload -1 once
    /// the vote is deleted. Shown as a RoomVoteBubble card; opening the vote's details
    /// (FrmVoteDetails, not in the build yet) is left to the votes issue.
    /// </summary>
    public class EQRoomVote : EQBaseControl
    {
        public EQRoomVote(MessageObject messageObject) : base(messageObject)
        {
        }

        public override Control ContentControl()
        {
            string[] options = (messageObject.fileName ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            return new RoomVoteBubble(messageObject.content, options, messageObject.timeLen, messageObject.other != "1", messageObject.isDownload == -1);
        }

        public override Color GetBackColor(bool isLeft)
        {
            return Color.White;
        }
    }
}
