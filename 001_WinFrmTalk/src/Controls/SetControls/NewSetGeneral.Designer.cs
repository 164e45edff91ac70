namespace WinFrmTalk.Controls.SetControls
{
    partial class NewSetGeneral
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

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.lblnickname = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cmsLanguage = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.chinese = new System.Windows.Forms.ToolStripMenuItem();
            this.Fan = new System.Windows.Forms.ToolStripMenuItem();
            this.English = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsInputFile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btninputAllfriendxls = new System.Windows.Forms.ToolStripMenuItem();
            this.btninputAllroomxls = new System.Windows.Forms.ToolStripMenuItem();
            this.btninputAllfriendtxt = new System.Windows.Forms.ToolStripMenuItem();
            this.btninputAllroomtxt = new System.Windows.Forms.ToolStripMenuItem();
            this.lblSpeace = new System.Windows.Forms.Label();
            this.btnmuchSend = new BaseControls.ButtonEx();
            this.btnDeleteChat = new BaseControls.ButtonEx();
            this.buttonEx7 = new System.Windows.Forms.Label();
            this.btnDeleteCache = new BaseControls.ButtonEx();
            this.buttonEx4 = new System.Windows.Forms.Label();
            this.btninputfile = new BaseControls.ButtonEx();
            this.txtinputfile = new WinFrmTalk.Controls.CustomControls.ImageSetComboBox();
            this.buttonEx2 = new System.Windows.Forms.Label();
            this.txtLanguage = new WinFrmTalk.Controls.CustomControls.ImageSetComboBox();
            this.buttonEx1 = new System.Windows.Forms.Label();
            this.btnEdit = new BaseControls.ButtonEx();
            this.picHead = new System.Windows.Forms.AvatarViewx();
            this.btnAddressList = new BaseControls.ButtonEx();
            this.BtnHideFunc = new System.Windows.Forms.Label();
            this.cmsLanguage.SuspendLayout();
            this.cmsInputFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHead)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.label1.Location = new System.Drawing.Point(127, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 17);
            this.label1.TabIndex = 6;
            this.label1.Text = "帐号信息:";
            // 
            // lblnickname
            // 
            this.lblnickname.AutoEllipsis = true;
            this.lblnickname.AutoSize = true;
            this.lblnickname.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblnickname.ForeColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.lblnickname.Location = new System.Drawing.Point(183, 65);
            this.lblnickname.MaximumSize = new System.Drawing.Size(180, 17);
            this.lblnickname.Name = "lblnickname";
            this.lblnickname.Size = new System.Drawing.Size(59, 17);
            this.lblnickname.TabIndex = 13;
            this.lblnickname.Text = "帐号信息:";
            this.lblnickname.UseMnemonic = false;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb(225, 227, 230);
            this.label3.Location = new System.Drawing.Point(132, 106);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(336, 1);
            this.label3.TabIndex = 15;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.FromArgb(225, 227, 230);
            this.label4.Location = new System.Drawing.Point(132, 163);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(336, 1);
            this.label4.TabIndex = 21;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.FromArgb(225, 227, 230);
            this.label5.Location = new System.Drawing.Point(132, 254);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(336, 1);
            this.label5.TabIndex = 151;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.FromArgb(225, 227, 230);
            this.label6.Location = new System.Drawing.Point(132, 307);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(336, 1);
            this.label6.TabIndex = 155;
            // 
            // cmsLanguage
            // 
            this.cmsLanguage.AutoSize = false;
            this.cmsLanguage.BackColor = System.Drawing.Color.White;
            this.cmsLanguage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.chinese,
            this.Fan,
            this.English});
            this.cmsLanguage.Name = "contextMenuStrip1";
            this.cmsLanguage.Size = new System.Drawing.Size(153, 69);
            // 
            // chinese
            // 
            this.chinese.AutoSize = false;
            this.chinese.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chinese.Name = "chinese";
            this.chinese.Size = new System.Drawing.Size(150, 22);
            this.chinese.Text = "中文（简体）";
            this.chinese.Click += new System.EventHandler(this.chinese_Click);
            // 
            // Fan
            // 
            this.Fan.AutoSize = false;
            this.Fan.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Fan.Name = "Fan";
            this.Fan.Size = new System.Drawing.Size(153, 22);
            this.Fan.Text = "中文（繁體）";
            this.Fan.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Fan.Click += new System.EventHandler(this.Fan_Click);
            // 
            // English
            // 
            this.English.AutoSize = false;
            this.English.ForeColor = System.Drawing.SystemColors.ControlText;
            this.English.Name = "English";
            this.English.Size = new System.Drawing.Size(153, 22);
            this.English.Text = "English  ";
            this.English.Click += new System.EventHandler(this.English_Click);
            // 
            // cmsInputFile
            // 
            this.cmsInputFile.BackColor = System.Drawing.Color.White;
            this.cmsInputFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btninputAllfriendxls,
            this.btninputAllroomxls,
            this.btninputAllfriendtxt,
            this.btninputAllroomtxt});
            this.cmsInputFile.Name = "contextMenuStrip1";
            this.cmsInputFile.Size = new System.Drawing.Size(191, 114);
            // 
            // btninputAllfriendxls
            // 
            this.btninputAllfriendxls.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.btninputAllfriendxls.Name = "btninputAllfriendxls";
            this.btninputAllfriendxls.Size = new System.Drawing.Size(190, 22);
            this.btninputAllfriendxls.Text = "全部好友聊天记录.xls";
            this.btninputAllfriendxls.Click += new System.EventHandler(this.btninputAllfriendxls_Click);
            // 
            // btninputAllroomxls
            // 
            this.btninputAllroomxls.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.btninputAllroomxls.Name = "btninputAllroomxls";
            this.btninputAllroomxls.Size = new System.Drawing.Size(190, 22);
            this.btninputAllroomxls.Text = "所有群组聊天记录.xls";
            this.btninputAllroomxls.Click += new System.EventHandler(this.btninputAllroomxls_Click);
            // 
            // btninputAllfriendtxt
            // 
            this.btninputAllfriendtxt.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.btninputAllfriendtxt.Name = "btninputAllfriendtxt";
            this.btninputAllfriendtxt.Size = new System.Drawing.Size(190, 22);
            this.btninputAllfriendtxt.Text = "全部好友聊天记录.txt";
            this.btninputAllfriendtxt.Click += new System.EventHandler(this.btninputAllfriendtxt_Click);
            // 
            // btninputAllroomtxt
            // 
            this.btninputAllroomtxt.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.btninputAllroomtxt.Name = "btninputAllroomtxt";
            this.btninputAllroomtxt.Size = new System.Drawing.Size(190, 22);
            this.btninputAllroomtxt.Text = "所有群组聊天记录.txt";
            this.btninputAllroomtxt.Click += new System.EventHandler(this.btninputAllroomtxt_Click);
            // 
            // lblSpeace
            // 
            this.lblSpeace.AutoSize = true;
            this.lblSpeace.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.lblSpeace.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblSpeace.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.lblSpeace.Location = new System.Drawing.Point(222, 273);
            this.lblSpeace.Name = "lblSpeace";
            this.lblSpeace.Size = new System.Drawing.Size(34, 17);
            this.lblSpeace.TabIndex = 153;
            this.lblSpeace.Text = "1.2G";
            // 
            // btnmuchSend
            // 
            this.btnmuchSend.BackColor = System.Drawing.Color.White;
            this.btnmuchSend.EnterColor = System.Drawing.Color.FromArgb(228, 228, 228);
            this.btnmuchSend.FillColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.btnmuchSend.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnmuchSend.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.btnmuchSend.FrameColor = System.Drawing.Color.FromArgb(210, 210, 210);
            this.btnmuchSend.Location = new System.Drawing.Point(227, 371);
            this.btnmuchSend.Name = "btnmuchSend";
            this.btnmuchSend.Raduis = 3;
            this.btnmuchSend.Size = new System.Drawing.Size(109, 20);
            this.btnmuchSend.TabIndex = 159;
            this.btnmuchSend.Text = "群发消息";
            this.btnmuchSend.Click += new System.EventHandler(this.btnmuchSend_Click);
            // 
            // btnDeleteChat
            // 
            this.btnDeleteChat.BackColor = System.Drawing.Color.White;
            this.btnDeleteChat.EnterColor = System.Drawing.Color.FromArgb(228, 228, 228);
            this.btnDeleteChat.FillColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.btnDeleteChat.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnDeleteChat.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.btnDeleteChat.FrameColor = System.Drawing.Color.FromArgb(210, 210, 210);
            this.btnDeleteChat.Location = new System.Drawing.Point(227, 326);
            this.btnDeleteChat.Name = "btnDeleteChat";
            this.btnDeleteChat.Raduis = 3;
            this.btnDeleteChat.Size = new System.Drawing.Size(109, 20);
            this.btnDeleteChat.TabIndex = 158;
            this.btnDeleteChat.Text = "清除聊天记录";
            this.btnDeleteChat.Click += new System.EventHandler(this.btnDeleteChat_Click);
            // 
            // buttonEx7
            // 
            this.buttonEx7.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.buttonEx7.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.buttonEx7.Location = new System.Drawing.Point(70, 328);
            this.buttonEx7.Name = "buttonEx7";
            this.buttonEx7.Size = new System.Drawing.Size(117, 17);
            this.buttonEx7.TabIndex = 156;
            this.buttonEx7.Text = "聊天记录:";
            this.buttonEx7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnDeleteCache
            // 
            this.btnDeleteCache.BackColor = System.Drawing.Color.White;
            this.btnDeleteCache.EnterColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.btnDeleteCache.FillColor = System.Drawing.Color.White;
            this.btnDeleteCache.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnDeleteCache.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.btnDeleteCache.FrameColor = System.Drawing.Color.FromArgb(210, 210, 210);
            this.btnDeleteCache.Location = new System.Drawing.Point(367, 271);
            this.btnDeleteCache.Name = "btnDeleteCache";
            this.btnDeleteCache.Raduis = 3;
            this.btnDeleteCache.Size = new System.Drawing.Size(101, 20);
            this.btnDeleteCache.TabIndex = 154;
            this.btnDeleteCache.Text = "立即清理";
            this.btnDeleteCache.Click += new System.EventHandler(this.btnDeleteCache_Click);
            // 
            // buttonEx4
            // 
            this.buttonEx4.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.buttonEx4.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.buttonEx4.Location = new System.Drawing.Point(70, 273);
            this.buttonEx4.Name = "buttonEx4";
            this.buttonEx4.Size = new System.Drawing.Size(117, 17);
            this.buttonEx4.TabIndex = 152;
            this.buttonEx4.Text = "存储空间:";
            this.buttonEx4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btninputfile
            // 
            this.btninputfile.BackColor = System.Drawing.Color.White;
            this.btninputfile.EnterColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.btninputfile.FillColor = System.Drawing.Color.White;
            this.btninputfile.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btninputfile.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.btninputfile.FrameColor = System.Drawing.Color.FromArgb(210, 210, 210);
            this.btninputfile.Location = new System.Drawing.Point(227, 216);
            this.btninputfile.Name = "btninputfile";
            this.btninputfile.Raduis = 3;
            this.btninputfile.Size = new System.Drawing.Size(109, 20);
            this.btninputfile.TabIndex = 150;
            this.btninputfile.Text = "导出";
            this.btninputfile.Click += new System.EventHandler(this.btninputfile_Click);
            // 
            // txtinputfile
            // 
            this.txtinputfile.BackColor = System.Drawing.Color.White;
            this.txtinputfile.DownImage = global::WinFrmTalk.Properties.Resources.ic_ListDown;
            this.txtinputfile.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtinputfile.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.txtinputfile.HeadImg = null;
            this.txtinputfile.HeadVisible = false;
            this.txtinputfile.Location = new System.Drawing.Point(227, 182);
            this.txtinputfile.Name = "txtinputfile";
            this.txtinputfile.ShowHeadImg = false;
            this.txtinputfile.Size = new System.Drawing.Size(170, 20);
            this.txtinputfile.TabIndex = 149;
            this.txtinputfile.TipText = "请选择性别";
            this.txtinputfile.Click += new System.EventHandler(this.txtinputfile_Click);
            // 
            // buttonEx2
            // 
            this.buttonEx2.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.buttonEx2.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.buttonEx2.Location = new System.Drawing.Point(70, 182);
            this.buttonEx2.Name = "buttonEx2";
            this.buttonEx2.Size = new System.Drawing.Size(118, 17);
            this.buttonEx2.TabIndex = 148;
            this.buttonEx2.Text = "导出记录:";
            this.buttonEx2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtLanguage
            // 
            this.txtLanguage.BackColor = System.Drawing.Color.White;
            this.txtLanguage.DownImage = global::WinFrmTalk.Properties.Resources.ic_comboxDown;
            this.txtLanguage.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtLanguage.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.txtLanguage.HeadImg = null;
            this.txtLanguage.HeadVisible = false;
            this.txtLanguage.Location = new System.Drawing.Point(227, 126);
            this.txtLanguage.Name = "txtLanguage";
            this.txtLanguage.ShowHeadImg = false;
            this.txtLanguage.Size = new System.Drawing.Size(170, 20);
            this.txtLanguage.TabIndex = 147;
            this.txtLanguage.TipText = "";
            this.txtLanguage.Click += new System.EventHandler(this.txtSex_Click);
            this.txtLanguage.MouseEnter += new System.EventHandler(this.txtSex_MouseEnter);
            // 
            // buttonEx1
            // 
            this.buttonEx1.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.buttonEx1.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.buttonEx1.Location = new System.Drawing.Point(67, 126);
            this.buttonEx1.Name = "buttonEx1";
            this.buttonEx1.Size = new System.Drawing.Size(120, 17);
            this.buttonEx1.TabIndex = 17;
            this.buttonEx1.Text = "切换语言:";
            this.buttonEx1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnEdit
            // 
            this.btnEdit.BackColor = System.Drawing.Color.White;
            this.btnEdit.EnterColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.btnEdit.FillColor = System.Drawing.Color.White;
            this.btnEdit.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnEdit.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.btnEdit.FrameColor = System.Drawing.Color.FromArgb(210, 210, 210);
            this.btnEdit.Location = new System.Drawing.Point(367, 63);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Raduis = 3;
            this.btnEdit.Size = new System.Drawing.Size(101, 20);
            this.btnEdit.TabIndex = 14;
            this.btnEdit.Text = "编辑资料";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // picHead
            // 
            this.picHead.BackColor = System.Drawing.Color.Transparent;
            this.picHead.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picHead.ErrorImage = null;
            this.picHead.InitialImage = null;
            this.picHead.Location = new System.Drawing.Point(134, 53);
            this.picHead.Name = "picHead";
            this.picHead.Size = new System.Drawing.Size(40, 40);
            this.picHead.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picHead.TabIndex = 12;
            this.picHead.TabStop = false;
            // 
            // btnAddressList
            // 
            this.btnAddressList.BackColor = System.Drawing.Color.White;
            this.btnAddressList.EnterColor = System.Drawing.Color.FromArgb(228, 228, 228);
            this.btnAddressList.FillColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.btnAddressList.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnAddressList.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.btnAddressList.FrameColor = System.Drawing.Color.FromArgb(210, 210, 210);
            this.btnAddressList.Location = new System.Drawing.Point(227, 416);
            this.btnAddressList.Name = "btnAddressList";
            this.btnAddressList.Raduis = 3;
            this.btnAddressList.Size = new System.Drawing.Size(109, 20);
            this.btnAddressList.TabIndex = 159;
            this.btnAddressList.Text = "通讯录管理";
            this.btnAddressList.Click += new System.EventHandler(this.btnAddressList_Click);
            // 
            // BtnHideFunc
            // 
            this.BtnHideFunc.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.BtnHideFunc.Location = new System.Drawing.Point(0, 0);
            this.BtnHideFunc.Name = "BtnHideFunc";
            this.BtnHideFunc.Size = new System.Drawing.Size(50, 50);
            this.BtnHideFunc.TabIndex = 160;
            this.BtnHideFunc.DoubleClick += new System.EventHandler(this.BtnHideFunc_DoubleClick);
            // 
            // NewSetGeneral
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.Controls.Add(this.BtnHideFunc);
            this.Controls.Add(this.btnAddressList);
            this.Controls.Add(this.btnmuchSend);
            this.Controls.Add(this.btnDeleteChat);
            this.Controls.Add(this.buttonEx7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.btnDeleteCache);
            this.Controls.Add(this.lblSpeace);
            this.Controls.Add(this.buttonEx4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.btninputfile);
            this.Controls.Add(this.txtinputfile);
            this.Controls.Add(this.buttonEx2);
            this.Controls.Add(this.txtLanguage);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.buttonEx1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.lblnickname);
            this.Controls.Add(this.picHead);
            this.Controls.Add(this.label1);
            this.Name = "NewSetGeneral";
            this.Size = new System.Drawing.Size(600, 507);
            this.cmsLanguage.ResumeLayout(false);
            this.cmsInputFile.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picHead)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.AvatarViewx picHead;
        private System.Windows.Forms.Label lblnickname;
        private BaseControls.ButtonEx btnEdit;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label buttonEx1;
        private System.Windows.Forms.Label label4;
        private CustomControls.ImageSetComboBox txtLanguage;
        private System.Windows.Forms.Label buttonEx2;
        private CustomControls.ImageSetComboBox txtinputfile;
        private BaseControls.ButtonEx btninputfile;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label buttonEx4;
        private System.Windows.Forms.Label lblSpeace;
        private BaseControls.ButtonEx btnDeleteCache;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label buttonEx7;
        private BaseControls.ButtonEx btnDeleteChat;
        private BaseControls.ButtonEx btnmuchSend;
        private System.Windows.Forms.ContextMenuStrip cmsLanguage;
        private System.Windows.Forms.ToolStripMenuItem chinese;
        private System.Windows.Forms.ToolStripMenuItem Fan;
        private System.Windows.Forms.ToolStripMenuItem English;
        private System.Windows.Forms.ContextMenuStrip cmsInputFile;
        private System.Windows.Forms.ToolStripMenuItem btninputAllfriendxls;
        private System.Windows.Forms.ToolStripMenuItem btninputAllroomxls;
        private System.Windows.Forms.ToolStripMenuItem btninputAllfriendtxt;
        private System.Windows.Forms.ToolStripMenuItem btninputAllroomtxt;
        private BaseControls.ButtonEx btnAddressList;
        private System.Windows.Forms.Label BtnHideFunc;
    }
}
