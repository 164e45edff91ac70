/*
 * Shows a file message as a card: the file name with a tooltip, the formatted size, a caption
 * marking a plain, encrypted or group file, a type icon, and a thin bar plus speed text for
 * transfer progress. SetContentData fills the card from a message and resets the bar. During a
 * transfer the owner then updates Progress, Speed or SpeedText, and ProgressColor. Mouse clicks
 * and presses on any child are raised again on the card itself.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using WinFrmTalk.Model;

namespace WinFrmTalk.BubbleControl
{
    public partial class FileInfoLayout : UserControl
    {
        public int Status { get; set; }
        public FileInfoLayout()
        {
            InitializeComponent();

            // The children cover most of the card, so their MouseClick and MouseDown are raised on
            // the card for handlers attached to it.
            iv_icon.MouseClick += Parent_MouseClick;
            tv_progress.MouseClick += Parent_MouseClick;
            tv_tip.MouseClick += Parent_MouseClick;
            tv_name.MouseClick += Parent_MouseClick;
            tv_size.MouseClick += Parent_MouseClick;
            lab_line.MouseClick += Parent_MouseClick;
            tv_speed.MouseClick += Parent_MouseClick;


            iv_icon.MouseDown += Parent_MouseDown;
            tv_progress.MouseDown += Parent_MouseDown;
            tv_tip.MouseDown += Parent_MouseDown;
            tv_name.MouseDown += Parent_MouseDown;
            tv_size.MouseDown += Parent_MouseDown;
            lab_line.MouseDown += Parent_MouseDown;
            tv_speed.MouseDown += Parent_MouseDown;
        }
        private void Parent_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }

        private void Parent_MouseClick(object sender, MouseEventArgs e)
        {
            this.OnMouseClick(e);
        }

        /// <summary>
        /// value is a percentage of the card width: 50 on a 228 px card gives 114 px. Both 0 and
        /// 100 collapse the bar and clear the speed text.
        /// </summary>
        public int Progress
        {
            set
            {
                if (value == 0 || value == 100)
                {
                    tv_progress.Width = 0;
                    tv_speed.Text = "";
                }
                else
                {
                    tv_progress.Width = Convert.ToInt32(this.Width * (value / 100F));
                }
            }
        }
        public string Speed
        {
            set
            {
                tv_speed.Text = string.Format("{0}/s", value);
            }
        }
        public Color ProgressColor
        {
            set { this.tv_progress.BackColor = value; }
        }
        /// <summary>
        /// Shows tv_speed once non-empty text arrives; this setter never hides it again.
        /// </summary>
        public string SpeedText
        {
            set
            {
                tv_speed.Text = value;
                if (UIUtils.IsNull(value) == false && tv_speed.Visible == false)
                {
                    tv_speed.Visible = true;
                }
            }
        }
        /// <summary>
        /// Resets the bar to zero width. The downloaded marker appears only when isDownload is 1
        /// and a file exists at the path in fileName.
        /// </summary>
        internal void SetContentData(MessageObject messageObject)
        {
            FileUtils.SetImageByFileType(FileUtils.GetFileTypeByNanme(messageObject.fileName), this.iv_icon, messageObject.content);
            string fileName = FileUtils.GetFileName(messageObject.fileName);
            string fileSize = UIUtils.FromatFileSize(messageObject.fileSize);
            string tip = GetMessageFileTip(messageObject);
            toolTip1.SetToolTip(tv_name, fileName);
            tv_name.Text = fileName;
            tv_tip.Text = tip;
            tv_size.Text = fileSize;
            tv_progress.Width = 0;
            tv_speed.Text = messageObject.isDownload == 1 && System.IO.File.Exists(messageObject.fileName) ? "已下载" : "";
        }

        /// <summary>
        /// File messages read as encrypted when objectId is non-empty; every other message type
        /// reads as a group file.
        /// </summary>
        private string GetMessageFileTip(MessageObject msg)
        {
            if (msg.type == kWCMessageType.File)
            {
                return UIUtils.IsNull(msg.objectId) ? "文件" : "加密文件";
            }
            return "群文件";
        }
    }
}
