/*
 * Shows one file in a transfer list as a 300×60 row with an icon, name, speed text, a progress
 * fill and two clickable links. Callers set FileId and the write-only display properties. A
 * left-click on a link hands FileId to SendTypeClickAction or CancelClickAction. Progress is drawn
 * by widening a lime label laid over progressBar1 rather than by setting the bar's value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.Controls.CustomControls
{
    /// <summary>
    /// 文件拖拽上传 文件显示用户控件
    /// 多发消息>发送文件上传显示
    /// </summary>
    public class SendFileItem : UserControl
    {
        /// <summary>
        /// 文件ID
        /// </summary>
        public string FileId { get; set; }
        /// <summary>
        /// 文件名称
        /// </summary>
        public string FileName
        {
            // Write-only: the name goes straight into the label and cannot be read back.
            set => lblName.Text = value;
        }
        //发送方式
        // 0:离线发送,1:在线发送,2:接收文件
        private int _sendType;

        public int SendType
        {
            get { return _sendType; }
            set
            {
                // Values other than 0, 1 and 2 are still stored but leave the label text
                // unchanged. Setting it shows the link again (a receive row hides it when clicked).
                lblSendType.Visible = true;
                if (value == 0)
                {
                    lblSendType.Text = "离线发送";
                }
                else if (value == 1)
                {
                    lblSendType.Text = "在线发送";
                }
                else if (value == 2)
                {
                    lblSendType.Text = "接收文件";
                }
                _sendType = value;
            }
        }
        /// <summary>
        /// 发送速度
        /// </summary>
        public string SendSpeed
        {
            set => lblSpeed.Text = value;
        }
        /// <summary>
        /// 文件发送进度条百分比
        /// </summary>
        public double Percent//progressbar
        {
            // Value is a fraction of the bar's width: with the 236-pixel bar, 0.5 gives a
            // 118-pixel fill. Values above 1 draw wider than the bar.
            set => lblProgressBar.Width = (int)Math.Round(progressBar1.Width * value);
        }
        public SendFileItem()
        {
            InitializeComponent();           

        }
        /// <summary>
        /// 文件发送状态点击
        /// </summary>
        public Action<string> SendTypeClickAction;
        private void lblSendType_Click(object sender, EventArgs e)
        {
            // Only a left click goes on to the callback.
            if (((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }
            if (SendType == 2)
            {
                lblSendType.Visible = false;
            }
            // Invoke runs the callback on the control's UI thread and waits until it returns.
            this.Invoke(new Action(() =>
            {
                SendTypeClickAction?.Invoke(FileId);
            }));

        }
        /// <summary>
        /// 文件发送取消的动作
        /// </summary>
        public Action<string> CancelClickAction;
        /// <summary>
        /// 文件发送取消按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblCancel_Click(object sender, EventArgs e)
        {
            if (((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }
            // Hands FileId to the caller. The row itself does not change on cancel.
            this.Invoke(new Action(() =>
               {
                   CancelClickAction?.Invoke(FileId);

               }));
        }

        /// <summary>
        /// Stays null unless set, so Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private PictureBox picImg;
        private ProgressBar progressBar1;
        private Label lblName;
        private Label lblCancel;
        private Label lblSendType;
        private Label lblSpeed;
        /// <summary>
        /// Sits at the same point as progressBar1 with zero width at start. It is added to Controls
        /// first, which puts it in front of the bar.
        /// </summary>
        private Label lblProgressBar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.picImg = new PictureBox();
            this.progressBar1 = new ProgressBar();
            this.lblName = new Label();
            this.lblCancel = new Label();
            this.lblSendType = new Label();
            this.lblSpeed = new Label();
            this.lblProgressBar = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.picImg)).BeginInit();
            this.SuspendLayout();
            // 
            // picImg
            // 
            this.picImg.Image = WinFrmTalk.Properties.Resources.ic_flie_type_class;
            this.picImg.Location = new Point(8, 10);
            this.picImg.Name = "picImg";
            this.picImg.Size = new Size(40, 40);
            this.picImg.SizeMode = PictureBoxSizeMode.Zoom;
            this.picImg.TabIndex = 0;
            this.picImg.TabStop = false;
            // 
            // progressBar1
            // 
            this.progressBar1.BackColor = Color.White;
            this.progressBar1.ForeColor = Color.Lime;
            this.progressBar1.Location = new Point(56, 28);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(236, 4);
            this.progressBar1.TabIndex = 1;
            // 
            // lblName
            // 
            this.lblName.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblName.Location = new Point(56, 10);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(236, 16);
            this.lblName.TabIndex = 2;
            this.lblName.Text = "文件名";
            // 
            // lblCancel
            // 
            this.lblCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.lblCancel.AutoSize = true;
            this.lblCancel.Cursor = Cursors.Hand;
            this.lblCancel.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblCancel.ForeColor = Color.FromArgb(39, 134, 228);
            this.lblCancel.Location = new Point(260, 35);
            this.lblCancel.Name = "lblCancel";
            this.lblCancel.Size = new Size(32, 17);
            this.lblCancel.TabIndex = 3;
            this.lblCancel.Text = "取消";
            this.lblCancel.Click += new EventHandler(this.lblCancel_Click);
            // 
            // lblSendType
            // 
            this.lblSendType.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.lblSendType.AutoSize = true;
            this.lblSendType.Cursor = Cursors.Hand;
            this.lblSendType.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblSendType.ForeColor = Color.FromArgb(39, 134, 228);
            this.lblSendType.Location = new Point(198, 35);
            this.lblSendType.Name = "lblSendType";
            this.lblSendType.Size = new Size(56, 17);
            this.lblSendType.TabIndex = 4;
            this.lblSendType.Text = "在线发送";
            this.lblSendType.Click += new EventHandler(this.lblSendType_Click);
            // 
            // lblSpeed
            // 
            this.lblSpeed.AutoSize = true;
            this.lblSpeed.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblSpeed.ForeColor = Color.FromArgb(162, 162, 162);
            this.lblSpeed.Location = new Point(56, 35);
            this.lblSpeed.Name = "lblSpeed";
            this.lblSpeed.Size = new Size(65, 17);
            this.lblSpeed.TabIndex = 5;
            this.lblSpeed.Text = "正在连接...";
            // 
            // lblProgressBar
            // 
            this.lblProgressBar.BackColor = Color.Lime;
            this.lblProgressBar.Location = new Point(56, 28);
            this.lblProgressBar.Name = "lblProgressBar";
            this.lblProgressBar.Size = new Size(0, 4);
            this.lblProgressBar.TabIndex = 6;
            // 
            // SendFileItem
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.WhiteSmoke;
            this.Controls.Add(this.lblProgressBar);
            this.Controls.Add(this.lblSpeed);
            this.Controls.Add(this.lblSendType);
            this.Controls.Add(this.lblCancel);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.picImg);
            this.Name = "SendFileItem";
            this.Size = new Size(300, 60);
            ((System.ComponentModel.ISupportInitialize)(this.picImg)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
