namespace WinFrmTalk.View
{
    partial class FrmDevicesChoose
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label line2;
        private System.Windows.Forms.FlowLayoutPanel flpVideo;
        private System.Windows.Forms.FlowLayoutPanel flpAudio;
        private System.Windows.Forms.Label line1;
        private System.Windows.Forms.Label lblVideo;
        private System.Windows.Forms.Label lblAudio;
        private BaseControls.ButtonEx btnConfirm;
        private System.Windows.Forms.Label label1;
        private WinFrmTalk.Controls.CustomControls.USEToggle useToggle1;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmDevicesChoose));
            this.line2 = new System.Windows.Forms.Label();
            this.flpVideo = new System.Windows.Forms.FlowLayoutPanel();
            this.flpAudio = new System.Windows.Forms.FlowLayoutPanel();
            this.line1 = new System.Windows.Forms.Label();
            this.lblVideo = new System.Windows.Forms.Label();
            this.lblAudio = new System.Windows.Forms.Label();
            this.btnConfirm = new BaseControls.ButtonEx();
            this.label1 = new System.Windows.Forms.Label();
            this.useToggle1 = new WinFrmTalk.Controls.CustomControls.USEToggle();
            this.SuspendLayout();
            // 
            // line2
            // 
            this.line2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.line2.BackColor = System.Drawing.Color.Silver;
            this.line2.Location = new System.Drawing.Point(0, 481);
            this.line2.Name = "line2";
            this.line2.Size = new System.Drawing.Size(661, 1);
            this.line2.TabIndex = 6;
            // 
            // flpVideo
            // 
            this.flpVideo.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpVideo.Location = new System.Drawing.Point(0, 50);
            this.flpVideo.Name = "flpVideo";
            this.flpVideo.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.flpVideo.Size = new System.Drawing.Size(330, 430);
            this.flpVideo.TabIndex = 7;
            // 
            // flpAudio
            // 
            this.flpAudio.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpAudio.Location = new System.Drawing.Point(331, 50);
            this.flpAudio.Name = "flpAudio";
            this.flpAudio.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.flpAudio.Size = new System.Drawing.Size(330, 430);
            this.flpAudio.TabIndex = 8;
            // 
            // line1
            // 
            this.line1.BackColor = System.Drawing.Color.Silver;
            this.line1.Location = new System.Drawing.Point(330, 30);
            this.line1.Name = "line1";
            this.line1.Size = new System.Drawing.Size(1, 450);
            this.line1.TabIndex = 9;
            this.line1.Text = "label1";
            // 
            // lblVideo
            // 
            this.lblVideo.AutoSize = true;
            this.lblVideo.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblVideo.Location = new System.Drawing.Point(8, 27);
            this.lblVideo.Name = "lblVideo";
            this.lblVideo.Size = new System.Drawing.Size(56, 17);
            this.lblVideo.TabIndex = 10;
            this.lblVideo.Text = "摄像头：";
            // 
            // lblAudio
            // 
            this.lblAudio.AutoSize = true;
            this.lblAudio.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblAudio.Location = new System.Drawing.Point(346, 27);
            this.lblAudio.Name = "lblAudio";
            this.lblAudio.Size = new System.Drawing.Size(56, 17);
            this.lblAudio.TabIndex = 11;
            this.lblAudio.Text = "麦克风：";
            // 
            // btnConfirm
            // 
            this.btnConfirm.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(207)))), ((int)(((byte)(30)))));
            this.btnConfirm.EnterColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(173)))), ((int)(((byte)(25)))));
            this.btnConfirm.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(201)))), ((int)(((byte)(49)))));
            this.btnConfirm.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnConfirm.ForeColor = System.Drawing.Color.White;
            this.btnConfirm.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(201)))), ((int)(((byte)(49)))));
            this.btnConfirm.Location = new System.Drawing.Point(586, 496);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Raduis = 6;
            this.btnConfirm.Size = new System.Drawing.Size(68, 25);
            this.btnConfirm.TabIndex = 15;
            this.btnConfirm.Text = "确定";
            this.btnConfirm.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BtnConfirm_MouseClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label1.Location = new System.Drawing.Point(18, 496);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 17);
            this.label1.TabIndex = 18;
            this.label1.Text = "使用obs推流";
            // 
            // useToggle1
            // 
            this.useToggle1.BackColor = System.Drawing.Color.Transparent;
            this.useToggle1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.useToggle1.Checked = false;
            this.useToggle1.checkStyle = WinFrmTalk.Controls.CustomControls.CheckStyle.style1;
            this.useToggle1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.useToggle1.Location = new System.Drawing.Point(103, 497);
            this.useToggle1.Name = "useToggle1";
            this.useToggle1.Size = new System.Drawing.Size(34, 16);
            this.useToggle1.TabIndex = 19;
            // 
            // FrmDevicesChoose
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(661, 530);
            this.Controls.Add(this.useToggle1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.lblAudio);
            this.Controls.Add(this.lblVideo);
            this.Controls.Add(this.line1);
            this.Controls.Add(this.flpAudio);
            this.Controls.Add(this.line2);
            this.Controls.Add(this.flpVideo);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDevicesChoose";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "选择设备";
            this.Load += new System.EventHandler(this.FrmDevicesChoose_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
