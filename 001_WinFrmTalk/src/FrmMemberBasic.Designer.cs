namespace WinFrmTalk
{
    partial class FrmMemberBasic
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMemberBasic));
            this.skinLine1 = new CCWin.SkinControl.SkinLine();
            this.lblRemarkName_text = new System.Windows.Forms.Label();
            this.lblAddress_text = new System.Windows.Forms.Label();
            this.lblRemarks = new System.Windows.Forms.Label();
            this.ImgBtn4 = new WinFrmTalk.Controls.ImageViewx();
            this.ImgBtn3 = new WinFrmTalk.Controls.ImageViewx();
            this.ImgBtn2 = new WinFrmTalk.Controls.ImageViewx();
            this.ImgBtn1 = new WinFrmTalk.Controls.ImageViewx();
            this.picHead = new System.Windows.Forms.AvatarViewx();
            this.lblAccountIM_text = new System.Windows.Forms.Label();
            this.lblBirthday_text = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblAccount = new RichTextBoxLinks.RichTextBoxEx();
            this.lbLasttime = new System.Windows.Forms.Label();
            this.lblNickname = new System.Windows.Forms.Label();
            this.lblLocation = new System.Windows.Forms.Label();
            this.lblBirthday = new System.Windows.Forms.Label();
            this.lastOnLineTime = new RichTextBoxLinks.RichTextBoxEx();
            this.ImgBtn5 = new WinFrmTalk.Controls.ImageViewx();
            this.pic_sex = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.ImgBtn4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgBtn3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgBtn2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgBtn1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHead)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgBtn5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_sex)).BeginInit();
            this.SuspendLayout();
            // 
            // skinLine1
            // 
            this.skinLine1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.skinLine1.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.skinLine1.LineHeight = 1;
            this.skinLine1.Location = new System.Drawing.Point(26, 103);
            this.skinLine1.Name = "skinLine1";
            this.skinLine1.Size = new System.Drawing.Size(268, 1);
            this.skinLine1.TabIndex = 0;
            this.skinLine1.Text = "skinLine1";
            // 
            // lblRemarkName_text
            // 
            this.lblRemarkName_text.AutoSize = true;
            this.lblRemarkName_text.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblRemarkName_text.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.lblRemarkName_text.Location = new System.Drawing.Point(25, 122);
            this.lblRemarkName_text.Name = "lblRemarkName_text";
            this.lblRemarkName_text.Size = new System.Drawing.Size(57, 20);
            this.lblRemarkName_text.TabIndex = 2;
            this.lblRemarkName_text.Text = "备     注";
            // 
            // lblAddress_text
            // 
            this.lblAddress_text.AutoSize = true;
            this.lblAddress_text.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblAddress_text.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.lblAddress_text.Location = new System.Drawing.Point(24, 152);
            this.lblAddress_text.Name = "lblAddress_text";
            this.lblAddress_text.Size = new System.Drawing.Size(59, 20);
            this.lblAddress_text.TabIndex = 2;
            this.lblAddress_text.Text = "所 在 地";
            // 
            // lblRemarks
            // 
            this.lblRemarks.AutoEllipsis = true;
            this.lblRemarks.BackColor = System.Drawing.Color.Transparent;
            this.lblRemarks.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblRemarks.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblRemarks.Location = new System.Drawing.Point(130, 122);
            this.lblRemarks.Name = "lblRemarks";
            this.lblRemarks.Size = new System.Drawing.Size(145, 20);
            this.lblRemarks.TabIndex = 4;
            this.lblRemarks.Text = "点击设置备注";
            this.lblRemarks.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblRemarks.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lblRemarks_MouseClick);
            // 
            // ImgBtn4
            // 
            this.ImgBtn4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ImgBtn4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ImgBtn4.isRound = false;
            this.ImgBtn4.Location = new System.Drawing.Point(260, 278);
            this.ImgBtn4.MTextFont = new System.Drawing.Font("微软雅黑", 11.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.ImgBtn4.Name = "ImgBtn4";
            this.ImgBtn4.Size = new System.Drawing.Size(35, 35);
            this.ImgBtn4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ImgBtn4.TabIndex = 6;
            this.ImgBtn4.TabStop = false;
            this.ImgBtn4.UnreadCount = 0;
            this.ImgBtn4.UnreadMargin = 0;
            this.ImgBtn4.UnreadSize = 20;
            this.ImgBtn4.Visible = false;
            this.ImgBtn4.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ImgBtn_MouseClick);
            this.ImgBtn4.MouseEnter += new System.EventHandler(this.picQRCode_MouseEnter);
            this.ImgBtn4.MouseLeave += new System.EventHandler(this.picQRCode_MouseLeave);
            // 
            // ImgBtn3
            // 
            this.ImgBtn3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ImgBtn3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ImgBtn3.isRound = false;
            this.ImgBtn3.Location = new System.Drawing.Point(205, 278);
            this.ImgBtn3.MTextFont = new System.Drawing.Font("微软雅黑", 11.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.ImgBtn3.Name = "ImgBtn3";
            this.ImgBtn3.Size = new System.Drawing.Size(35, 35);
            this.ImgBtn3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ImgBtn3.TabIndex = 6;
            this.ImgBtn3.TabStop = false;
            this.ImgBtn3.UnreadCount = 0;
            this.ImgBtn3.UnreadMargin = 0;
            this.ImgBtn3.UnreadSize = 20;
            this.ImgBtn3.Visible = false;
            this.ImgBtn3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ImgBtn_MouseClick);
            this.ImgBtn3.MouseEnter += new System.EventHandler(this.picQRCode_MouseEnter);
            this.ImgBtn3.MouseLeave += new System.EventHandler(this.picQRCode_MouseLeave);
            // 
            // ImgBtn2
            // 
            this.ImgBtn2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ImgBtn2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ImgBtn2.isRound = false;
            this.ImgBtn2.Location = new System.Drawing.Point(150, 278);
            this.ImgBtn2.MTextFont = new System.Drawing.Font("微软雅黑", 11.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.ImgBtn2.Name = "ImgBtn2";
            this.ImgBtn2.Size = new System.Drawing.Size(35, 35);
            this.ImgBtn2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ImgBtn2.TabIndex = 6;
            this.ImgBtn2.TabStop = false;
            this.ImgBtn2.UnreadCount = 0;
            this.ImgBtn2.UnreadMargin = 0;
            this.ImgBtn2.UnreadSize = 20;
            this.ImgBtn2.Visible = false;
            this.ImgBtn2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ImgBtn_MouseClick);
            this.ImgBtn2.MouseEnter += new System.EventHandler(this.picQRCode_MouseEnter);
            this.ImgBtn2.MouseLeave += new System.EventHandler(this.picQRCode_MouseLeave);
            // 
            // ImgBtn1
            // 
            this.ImgBtn1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ImgBtn1.BackColor = System.Drawing.Color.White;
            this.ImgBtn1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ImgBtn1.isRound = false;
            this.ImgBtn1.Location = new System.Drawing.Point(95, 278);
            this.ImgBtn1.MTextFont = new System.Drawing.Font("微软雅黑", 11.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.ImgBtn1.Name = "ImgBtn1";
            this.ImgBtn1.Size = new System.Drawing.Size(35, 35);
            this.ImgBtn1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ImgBtn1.TabIndex = 6;
            this.ImgBtn1.TabStop = false;
            this.ImgBtn1.UnreadCount = 0;
            this.ImgBtn1.UnreadMargin = 0;
            this.ImgBtn1.UnreadSize = 20;
            this.ImgBtn1.Visible = false;
            this.ImgBtn1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ImgBtn_MouseClick);
            this.ImgBtn1.MouseEnter += new System.EventHandler(this.picQRCode_MouseEnter);
            this.ImgBtn1.MouseLeave += new System.EventHandler(this.picQRCode_MouseLeave);
            // 
            // picHead
            // 
            this.picHead.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picHead.ErrorImage = null;
            this.picHead.InitialImage = null;
            this.picHead.Location = new System.Drawing.Point(232, 18);
            this.picHead.Name = "picHead";
            this.picHead.Size = new System.Drawing.Size(62, 62);
            this.picHead.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picHead.TabIndex = 23;
            this.picHead.TabStop = false;
            this.picHead.Click += new System.EventHandler(this.picHead_Click);
            this.picHead.Paint += new System.Windows.Forms.PaintEventHandler(this.picHead_Paint);
            // 
            // lblAccountIM_text
            // 
            this.lblAccountIM_text.AutoSize = true;
            this.lblAccountIM_text.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblAccountIM_text.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.lblAccountIM_text.Location = new System.Drawing.Point(24, 56);
            this.lblAccountIM_text.Name = "lblAccountIM_text";
            this.lblAccountIM_text.Size = new System.Drawing.Size(51, 20);
            this.lblAccountIM_text.TabIndex = 2;
            this.lblAccountIM_text.Text = "通讯号";
            // 
            // lblBirthday_text
            // 
            this.lblBirthday_text.AutoSize = true;
            this.lblBirthday_text.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblBirthday_text.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.lblBirthday_text.Location = new System.Drawing.Point(24, 184);
            this.lblBirthday_text.Name = "lblBirthday_text";
            this.lblBirthday_text.Size = new System.Drawing.Size(65, 20);
            this.lblBirthday_text.TabIndex = 2;
            this.lblBirthday_text.Text = "出生日期";
            // 
            // lblAccount
            // 
            this.lblAccount.BackColor = System.Drawing.Color.White;
            this.lblAccount.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblAccount.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.lblAccount.DetectUrls = false;
            this.lblAccount.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblAccount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblAccount.Location = new System.Drawing.Point(80, 56);
            this.lblAccount.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblAccount.Multiline = false;
            this.lblAccount.Name = "lblAccount";
            this.lblAccount.ReadOnly = true;
            this.lblAccount.Size = new System.Drawing.Size(146, 18);
            this.lblAccount.TabIndex = 26;
            this.lblAccount.Text = "";
            // 
            // lbLasttime
            // 
            this.lbLasttime.AutoSize = true;
            this.lbLasttime.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lbLasttime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.lbLasttime.Location = new System.Drawing.Point(22, 219);
            this.lbLasttime.Name = "lbLasttime";
            this.lbLasttime.Size = new System.Drawing.Size(65, 20);
            this.lbLasttime.TabIndex = 29;
            this.lbLasttime.Text = "上次在线";
            // 
            // lblNickname
            // 
            this.lblNickname.AutoSize = true;
            this.lblNickname.BackColor = System.Drawing.Color.White;
            this.lblNickname.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblNickname.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblNickname.Location = new System.Drawing.Point(24, 23);
            this.lblNickname.Name = "lblNickname";
            this.lblNickname.Size = new System.Drawing.Size(20, 21);
            this.lblNickname.TabIndex = 33;
            this.lblNickname.Text = "  ";
            this.lblNickname.UseMnemonic = false;
            // 
            // lblLocation
            // 
            this.lblLocation.AutoEllipsis = true;
            this.lblLocation.BackColor = System.Drawing.Color.White;
            this.lblLocation.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblLocation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblLocation.Location = new System.Drawing.Point(131, 153);
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.Size = new System.Drawing.Size(163, 20);
            this.lblLocation.TabIndex = 34;
            // 
            // lblBirthday
            // 
            this.lblBirthday.BackColor = System.Drawing.Color.White;
            this.lblBirthday.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblBirthday.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblBirthday.Location = new System.Drawing.Point(131, 185);
            this.lblBirthday.Name = "lblBirthday";
            this.lblBirthday.Size = new System.Drawing.Size(163, 20);
            this.lblBirthday.TabIndex = 34;
            // 
            // lastOnLineTime
            // 
            this.lastOnLineTime.BackColor = System.Drawing.Color.White;
            this.lastOnLineTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lastOnLineTime.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.lastOnLineTime.DetectUrls = false;
            this.lastOnLineTime.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lastOnLineTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lastOnLineTime.Location = new System.Drawing.Point(131, 219);
            this.lastOnLineTime.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lastOnLineTime.Multiline = false;
            this.lastOnLineTime.Name = "lastOnLineTime";
            this.lastOnLineTime.ReadOnly = true;
            this.lastOnLineTime.Size = new System.Drawing.Size(150, 20);
            this.lastOnLineTime.TabIndex = 26;
            this.lastOnLineTime.Text = "";
            this.lastOnLineTime.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lblAccount_MouseClick);
            // 
            // ImgBtn5
            // 
            this.ImgBtn5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ImgBtn5.BackColor = System.Drawing.Color.White;
            this.ImgBtn5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ImgBtn5.isRound = false;
            this.ImgBtn5.Location = new System.Drawing.Point(40, 278);
            this.ImgBtn5.MTextFont = new System.Drawing.Font("微软雅黑", 11.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.ImgBtn5.Name = "ImgBtn5";
            this.ImgBtn5.Size = new System.Drawing.Size(35, 35);
            this.ImgBtn5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ImgBtn5.TabIndex = 37;
            this.ImgBtn5.TabStop = false;
            this.ImgBtn5.UnreadCount = 0;
            this.ImgBtn5.UnreadMargin = 0;
            this.ImgBtn5.UnreadSize = 20;
            this.ImgBtn5.Visible = false;
            this.ImgBtn5.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ImgBtn_MouseClick);
            // 
            // pic_sex
            // 
            this.pic_sex.Location = new System.Drawing.Point(68, 25);
            this.pic_sex.Name = "pic_sex";
            this.pic_sex.Size = new System.Drawing.Size(16, 16);
            this.pic_sex.TabIndex = 40;
            this.pic_sex.TabStop = false;
            // 
            // FrmMemberBasic
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(320, 333);
            this.ControlBox = false;
            this.Controls.Add(this.pic_sex);
            this.Controls.Add(this.ImgBtn5);
            this.Controls.Add(this.lblBirthday);
            this.Controls.Add(this.lblLocation);
            this.Controls.Add(this.lblNickname);
            this.Controls.Add(this.lbLasttime);
            this.Controls.Add(this.lastOnLineTime);
            this.Controls.Add(this.lblAccount);
            this.Controls.Add(this.picHead);
            this.Controls.Add(this.ImgBtn4);
            this.Controls.Add(this.ImgBtn3);
            this.Controls.Add(this.ImgBtn2);
            this.Controls.Add(this.ImgBtn1);
            this.Controls.Add(this.lblRemarks);
            this.Controls.Add(this.lblAccountIM_text);
            this.Controls.Add(this.skinLine1);
            this.Controls.Add(this.lblBirthday_text);
            this.Controls.Add(this.lblAddress_text);
            this.Controls.Add(this.lblRemarkName_text);
            this.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(320, 333);
            this.MdiBorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(320, 333);
            this.Name = "FrmMemberBasic";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TitleNeed = false;
            this.Deactivate += new System.EventHandler(this.FrmFriendsBasic_Deactivate);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmMemberBasic_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.ImgBtn4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgBtn3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgBtn2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgBtn1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHead)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgBtn5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_sex)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private CCWin.SkinControl.SkinLine skinLine1;
        private System.Windows.Forms.Label lblRemarkName_text;
        private System.Windows.Forms.Label lblAddress_text;
        private System.Windows.Forms.Label lblRemarks;
        private Controls.ImageViewx ImgBtn1;
        private Controls.ImageViewx ImgBtn2;
        private Controls.ImageViewx ImgBtn3;
        private Controls.ImageViewx ImgBtn4;
        private System.Windows.Forms.AvatarViewx picHead;
        private System.Windows.Forms.Label lblAccountIM_text;
        private System.Windows.Forms.Label lblBirthday_text;
        private System.Windows.Forms.ToolTip toolTip1;
        private RichTextBoxLinks.RichTextBoxEx lblAccount;
        private System.Windows.Forms.Label lbLasttime;
        private System.Windows.Forms.Label lblNickname;
        private System.Windows.Forms.Label lblLocation;
        private System.Windows.Forms.Label lblBirthday;
        private RichTextBoxLinks.RichTextBoxEx lastOnLineTime;
        private Controls.ImageViewx ImgBtn5;
        private System.Windows.Forms.PictureBox pic_sex;
    }
}
