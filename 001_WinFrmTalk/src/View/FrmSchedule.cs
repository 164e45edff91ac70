using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;

namespace WinFrmTalk.View
{
    /// <summary>
    /// The progress window of a long local job. ClearAllMsgRecord shows it and deletes every
    /// chat's stored messages and roaming tasks and the recent list's previews in the
    /// background; the open chat and the recent list are then told ("close_all_chat_message_panel",
    /// "down_chats_compte"), Compte runs on the UI thread and the window closes.
    /// </summary>
    public class FrmSchedule : FrmBase
    {
        private readonly Label lblText;
        private readonly ProgressBar progress;

        /// <summary>Runs once the job is done (set it after starting the job).</summary>
        public Action Compte { get; set; }

        public FrmSchedule()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            Font = Applicate.myFont;
            ClientSize = new Size(320, 130);
            ControlBox = false;
            Text = LanguageXmlUtils.GetValue("tips", "提示");
            lblText = new Label { Bounds = new Rectangle(20, 48, 280, 24), ForeColor = Color.FromArgb(50, 50, 51) };
            progress = new ProgressBar { Bounds = new Rectangle(20, 80, 280, 16), Style = ProgressBarStyle.Marquee };
            Controls.AddRange(new Control[] { lblText, progress });
        }

        public void ClearAllMsgRecord()
        {
            lblText.Text = LanguageXmlUtils.GetValue("clearing_chat_record", "正在清除聊天记录...");
            Show();
            Task.Factory.StartNew(() =>
            {
                try
                {
                    MessageObjectDao.Instance.ClearMessageTables();
                    foreach (Friend friend in FriendDao.Instance.GetAllFriends() ?? new System.Collections.Generic.List<Friend>())
                    {
                        MsgRoamTaskDao.Instance.DeleteTaskAll(friend.UserId);
                    }
                    FriendDao.Instance.ClearLastContext();
                }
                catch (Exception e)
                {
                    LogUtils.Error("clear all chats: " + e.Message);
                }
                BeginInvoke(new Action(Done));
            });
        }

        private void Done()
        {
            Messenger.Default.Send("", "close_all_chat_message_panel");
            Messenger.Default.Send("1", "down_chats_compte");
            Compte?.Invoke();
            if (!IsDisposed)
            {
                Close();
            }
        }
    }
}
