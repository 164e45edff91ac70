using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk
{
    /// <summary>
    /// A chat in a window of its own, apart from the main window: the chat panel of one chat.
    /// FrmMain.IsSeparateChatFriend tells whether a chat is open in one.
    /// </summary>
    public class FrmNewTable : FrmBase
    {
        public readonly ShowMsgPanel showMsgPanel = new ShowMsgPanel { Dock = DockStyle.Fill };

        public FrmNewTable(Friend friend)
        {
            FormBorderStyle = FormBorderStyle.Sizable;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(680, 600);
            Text = friend.GetRemarkName();
            Controls.Add(showMsgPanel);
            showMsgPanel.SwitchFriend(friend);
        }
    }
}
