using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WinFrmTalk.Model;
using WinFrmTalk.View;

namespace WinFrmTalk.BubbleLayout
{
    /// <summary>
    /// A group vote: objectId the vote's id, content its title, fileName its options as the vote
    /// is created ("A,B,"), timeLen their count, fileSize 1 for multiple choice (kept with the
    /// stored message, which other is not); isDownload -1 once the vote is deleted. Shown as a
    /// RoomVoteBubble card; a click opens the vote's details (FrmVoteDetails, one window a vote,
    /// loaded afresh), and the card then shows the state they leave stored.
    /// </summary>
    public class EQRoomVote : EQBaseControl
    {
        public EQRoomVote(MessageObject messageObject) : base(messageObject)
        {
        }

        public override Control ContentControl()
        {
            string[] options = (messageObject.fileName ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            return new RoomVoteBubble(messageObject.content, options, messageObject.timeLen, messageObject.fileSize != 1, messageObject.isDownload == -1);
        }

        public override Color GetBackColor(bool isLeft)
        {
            return Color.White;
        }

        internal override bool OnClickInterceptEvent()
        {
            // one window a vote, showing it as it is now
            Application.OpenForms.OfType<FrmVoteDetails>().FirstOrDefault(f => f.VoteId == messageObject.objectId && !f.IsDisposed)?.Close();
            var details = new FrmVoteDetails();
            details.BindData(messageObject, messageObject.objectId);
            // deleted or stopped there (MessageObjectDao.UpdateVoteState): the card is drawn again
            details.FormClosed += (sender, e) =>
            {
                int state = messageObject.GetMessageObject().isDownload;
                if (state != messageObject.isDownload && !IsDisposed)
                {
                    messageObject.isDownload = state;
                    FindParent<MessageListPanel>(this)?.UpdateMessage(messageObject);
                }
            };
            details.Show();
            return true;
        }

        private static T FindParent<T>(Control control) where T : Control
        {
            for (Control parent = control.Parent; parent != null; parent = parent.Parent)
            {
                if (parent is T found)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
