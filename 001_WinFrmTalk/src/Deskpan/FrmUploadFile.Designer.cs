namespace WinFrmTalk.Deskpan
{
    partial class FrmUploadFile
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmUploadFile));
            this.flpMenu = new System.Windows.Forms.FlowLayoutPanel();
            this.btnUploadFile = new WinFrmTalk.Controls.CustomControls.RecentMenuItem();
            this.btnUploadFloder = new WinFrmTalk.Controls.CustomControls.RecentMenuItem();
            this.btnCreateFloder = new WinFrmTalk.Controls.CustomControls.RecentMenuItem();
            this.flpMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // flpMenu
            // 
            this.flpMenu.Controls.Add(this.btnUploadFile);
            this.flpMenu.Controls.Add(this.btnUploadFloder);
            this.flpMenu.Controls.Add(this.btnCreateFloder);
            this.flpMenu.Location = new System.Drawing.Point(0, 0);
            this.flpMenu.Name = "flpMenu";
            this.flpMenu.Size = new System.Drawing.Size(160, 105);
            this.flpMenu.TabIndex = 0;
            // 
            // btnUploadFile
            // 
            this.btnUploadFile.BackColor = System.Drawing.Color.Transparent;
            this.btnUploadFile.LblName = "上传文件";
            this.btnUploadFile.Location = new System.Drawing.Point(0, 0);
            this.btnUploadFile.Margin = new System.Windows.Forms.Padding(0);
            this.btnUploadFile.Name = "btnUploadFile";
            this.btnUploadFile.PicIcon = WinFrmTalk.Properties.Resources.ic_pan_upload1;
            this.btnUploadFile.Size = new System.Drawing.Size(160, 35);
            this.btnUploadFile.TabIndex = 0;
            this.btnUploadFile.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnUploadFile_MouseClick);
            // 
            // btnUploadFloder
            // 
            this.btnUploadFloder.BackColor = System.Drawing.Color.Transparent;
            this.btnUploadFloder.LblName = "上传文件夹";
            this.btnUploadFloder.Location = new System.Drawing.Point(0, 35);
            this.btnUploadFloder.Margin = new System.Windows.Forms.Padding(0);
            this.btnUploadFloder.Name = "btnUploadFloder";
            this.btnUploadFloder.PicIcon = WinFrmTalk.Properties.Resources.ic_pan_upload2;
            this.btnUploadFloder.Size = new System.Drawing.Size(160, 35);
            this.btnUploadFloder.TabIndex = 1;
            this.btnUploadFloder.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnUploadFloder_MouseClick);
            // 
            // btnCreateFloder
            // 
            this.btnCreateFloder.BackColor = System.Drawing.Color.Transparent;
            this.btnCreateFloder.LblName = "新建文件夹";
            this.btnCreateFloder.Location = new System.Drawing.Point(0, 70);
            this.btnCreateFloder.Margin = new System.Windows.Forms.Padding(0);
            this.btnCreateFloder.Name = "btnCreateFloder";
            this.btnCreateFloder.PicIcon = WinFrmTalk.Properties.Resources.ic_pan_upload3;
            this.btnCreateFloder.Size = new System.Drawing.Size(160, 35);
            this.btnCreateFloder.TabIndex = 2;
            this.btnCreateFloder.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnCreateFloder_MouseClick);
            // 
            // FrmUploadFile
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(160, 105);
            this.ControlBox = false;
            this.Controls.Add(this.flpMenu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FrmUploadFile";
            this.ShowBorder = false;
            this.ShowDrawIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "";
            this.TitleNeed = false;
            this.flpMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flpMenu;
        private WinFrmTalk.Controls.CustomControls.RecentMenuItem btnUploadFile;
        private WinFrmTalk.Controls.CustomControls.RecentMenuItem btnUploadFloder;
        private WinFrmTalk.Controls.CustomControls.RecentMenuItem btnCreateFloder;
    }
}
