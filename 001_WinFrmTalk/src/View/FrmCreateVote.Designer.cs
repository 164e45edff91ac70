namespace WinFrmTalk.View
{
    partial class FrmCreateVote
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public BaseControls.ButtonEx btnInviteFrds;
        private System.Windows.Forms.Label lblDescrip;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private VoteInputItem text_item1;
        private VoteInputItem tvTitle;
        private VoteInputItem text_item2; 
        private TestListView.XScrollBar scroll_bar;
        private System.Windows.Forms.FlowLayoutPanel options;
        private System.Windows.Forms.Panel pl_view;
        private System.Windows.Forms.Panel pl_group;
        private VoteRadioButton rb_mode2;
        private VoteRadioButton rb_mode1;
        private VoteRadioButton rb_result1;
        private VoteRadioButton rb_result2;
        public BaseControls.ButtonEx buttonEx1;
        private VoteInputItem text_item3;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCreateVote));
            this.btnInviteFrds = new BaseControls.ButtonEx();
            this.lblDescrip = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.text_item1 = new WinFrmTalk.VoteInputItem();
            this.tvTitle = new WinFrmTalk.VoteInputItem();
            this.text_item2 = new WinFrmTalk.VoteInputItem();
            this.scroll_bar = new TestListView.XScrollBar();
            this.options = new System.Windows.Forms.FlowLayoutPanel();
            this.text_item3 = new WinFrmTalk.VoteInputItem();
            this.rb_mode2 = new WinFrmTalk.VoteRadioButton();
            this.rb_result2 = new WinFrmTalk.VoteRadioButton();
            this.rb_result1 = new WinFrmTalk.VoteRadioButton();
            this.rb_mode1 = new WinFrmTalk.VoteRadioButton();
            this.pl_view = new System.Windows.Forms.Panel();
            this.pl_group = new System.Windows.Forms.Panel();
            this.buttonEx1 = new BaseControls.ButtonEx();
            this.options.SuspendLayout();
            this.pl_view.SuspendLayout();
            this.pl_group.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnInviteFrds
            // 
            this.btnInviteFrds.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInviteFrds.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnInviteFrds.EnterColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(173)))), ((int)(((byte)(25)))));
            this.btnInviteFrds.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(201)))), ((int)(((byte)(49)))));
            this.btnInviteFrds.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnInviteFrds.ForeColor = System.Drawing.Color.White;
            this.btnInviteFrds.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(201)))), ((int)(((byte)(49)))));
            this.btnInviteFrds.Location = new System.Drawing.Point(403, 361);
            this.btnInviteFrds.Name = "btnInviteFrds";
            this.btnInviteFrds.Raduis = 3;
            this.btnInviteFrds.Size = new System.Drawing.Size(64, 30);
            this.btnInviteFrds.TabIndex = 93;
            this.btnInviteFrds.Text = "确定";
            this.btnInviteFrds.Click += new System.EventHandler(this.btnInviteFrds_Click);
            // 
            // lblDescrip
            // 
            this.lblDescrip.AutoSize = true;
            this.lblDescrip.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblDescrip.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(51)))));
            this.lblDescrip.Location = new System.Drawing.Point(0, 80);
            this.lblDescrip.Name = "lblDescrip";
            this.lblDescrip.Size = new System.Drawing.Size(59, 17);
            this.lblDescrip.TabIndex = 88;
            this.lblDescrip.Text = "投票选项:";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(51)))));
            this.lblName.Location = new System.Drawing.Point(0, 6);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(59, 17);
            this.lblName.TabIndex = 87;
            this.lblName.Text = "投票主题:";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(201)))), ((int)(((byte)(49)))));
            this.label1.Location = new System.Drawing.Point(59, 188);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 17);
            this.label1.TabIndex = 102;
            this.label1.Text = "+ 添加选项";
            this.label1.Click += new System.EventHandler(this.AddItem_Click);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(51)))));
            this.label2.Location = new System.Drawing.Point(0, 219);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 17);
            this.label2.TabIndex = 103;
            this.label2.Text = "投票模式:";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(51)))));
            this.label3.Location = new System.Drawing.Point(0, 254);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 17);
            this.label3.TabIndex = 106;
            this.label3.Text = "投票结果:";
            // 
            // text_item1
            // 
            this.text_item1.AvailableClose = false;
            this.text_item1.BackColor = System.Drawing.Color.White;
            this.text_item1.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            this.text_item1.HintText = "选项1";
            this.text_item1.Location = new System.Drawing.Point(0, 0);
            this.text_item1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.text_item1.Name = "text_item1";
            this.text_item1.Size = new System.Drawing.Size(384, 28);
            this.text_item1.TabIndex = 111;
            // 
            // tvTitle
            // 
            this.tvTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tvTitle.AvailableClose = false;
            this.tvTitle.BackColor = System.Drawing.Color.White;
            this.tvTitle.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            this.tvTitle.HintText = "请输入主题";
            this.tvTitle.Location = new System.Drawing.Point(63, 0);
            this.tvTitle.Margin = new System.Windows.Forms.Padding(0);
            this.tvTitle.Name = "tvTitle";
            this.tvTitle.Size = new System.Drawing.Size(384, 56);
            this.tvTitle.TabIndex = 114;
            // 
            // text_item2
            // 
            this.text_item2.AvailableClose = false;
            this.text_item2.BackColor = System.Drawing.Color.White;
            this.text_item2.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            this.text_item2.HintText = "选项2";
            this.text_item2.Location = new System.Drawing.Point(0, 38);
            this.text_item2.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.text_item2.Name = "text_item2";
            this.text_item2.Size = new System.Drawing.Size(384, 28);
            this.text_item2.TabIndex = 117;
            // 
            // scroll_bar
            // 
            this.scroll_bar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.scroll_bar.BackColor = System.Drawing.Color.White;
            this.scroll_bar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("scroll_bar.BackgroundImage")));
            this.scroll_bar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.scroll_bar.Location = new System.Drawing.Point(474, 62);
            this.scroll_bar.Name = "scroll_bar";
            this.scroll_bar.Size = new System.Drawing.Size(10, 309);
            this.scroll_bar.TabIndex = 118;
            this.scroll_bar.Visible = false;
            // 
            // options
            // 
            this.options.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.options.Controls.Add(this.text_item1);
            this.options.Controls.Add(this.text_item2);
            this.options.Controls.Add(this.text_item3);
            this.options.Location = new System.Drawing.Point(63, 74);
            this.options.Name = "options";
            this.options.Size = new System.Drawing.Size(384, 114);
            this.options.TabIndex = 121;
            // 
            // text_item3
            // 
            this.text_item3.AvailableClose = true;
            this.text_item3.BackColor = System.Drawing.Color.White;
            this.text_item3.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            this.text_item3.HintText = "选项3";
            this.text_item3.Location = new System.Drawing.Point(0, 76);
            this.text_item3.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.text_item3.Name = "text_item3";
            this.text_item3.Size = new System.Drawing.Size(384, 28);
            this.text_item3.TabIndex = 118;
            // 
            // rb_mode2
            // 
            this.rb_mode2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_mode2.BackColor = System.Drawing.Color.White;
            this.rb_mode2.Checked = false;
            this.rb_mode2.Location = new System.Drawing.Point(131, 218);
            this.rb_mode2.Margin = new System.Windows.Forms.Padding(0);
            this.rb_mode2.Name = "rb_mode2";
            this.rb_mode2.Size = new System.Drawing.Size(75, 20);
            this.rb_mode2.TabIndex = 121;
            this.rb_mode2.Text1 = "多选";
            this.rb_mode2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.RB_Mode_MouseClick);
            // 
            // rb_result2
            // 
            this.rb_result2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_result2.BackColor = System.Drawing.Color.White;
            this.rb_result2.Checked = false;
            this.rb_result2.Location = new System.Drawing.Point(131, 253);
            this.rb_result2.Margin = new System.Windows.Forms.Padding(0);
            this.rb_result2.Name = "rb_result2";
            this.rb_result2.Size = new System.Drawing.Size(75, 20);
            this.rb_result2.TabIndex = 124;
            this.rb_result2.Text1 = "不公开";
            this.rb_result2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.RsultMode_MouseClick);
            // 
            // rb_result1
            // 
            this.rb_result1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_result1.BackColor = System.Drawing.Color.White;
            this.rb_result1.Checked = true;
            this.rb_result1.Location = new System.Drawing.Point(63, 253);
            this.rb_result1.Margin = new System.Windows.Forms.Padding(0);
            this.rb_result1.Name = "rb_result1";
            this.rb_result1.Size = new System.Drawing.Size(75, 20);
            this.rb_result1.TabIndex = 123;
            this.rb_result1.Text1 = "公开";
            this.rb_result1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.RsultMode_MouseClick);
            // 
            // rb_mode1
            // 
            this.rb_mode1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_mode1.BackColor = System.Drawing.Color.White;
            this.rb_mode1.Checked = true;
            this.rb_mode1.Location = new System.Drawing.Point(63, 218);
            this.rb_mode1.Margin = new System.Windows.Forms.Padding(0);
            this.rb_mode1.Name = "rb_mode1";
            this.rb_mode1.Size = new System.Drawing.Size(75, 20);
            this.rb_mode1.TabIndex = 122;
            this.rb_mode1.Text1 = "单选";
            this.rb_mode1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.RB_Mode_MouseClick);
            // 
            // pl_view
            // 
            this.pl_view.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pl_view.Controls.Add(this.options);
            this.pl_view.Controls.Add(this.label1);
            this.pl_view.Controls.Add(this.rb_mode2);
            this.pl_view.Controls.Add(this.lblName);
            this.pl_view.Controls.Add(this.rb_result2);
            this.pl_view.Controls.Add(this.rb_result1);
            this.pl_view.Controls.Add(this.lblDescrip);
            this.pl_view.Controls.Add(this.rb_mode1);
            this.pl_view.Controls.Add(this.tvTitle);
            this.pl_view.Controls.Add(this.label2);
            this.pl_view.Controls.Add(this.label3);
            this.pl_view.Location = new System.Drawing.Point(0, 0);
            this.pl_view.Name = "pl_view";
            this.pl_view.Size = new System.Drawing.Size(450, 290);
            this.pl_view.TabIndex = 123;
            // 
            // pl_group
            // 
            this.pl_group.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pl_group.Controls.Add(this.pl_view);
            this.pl_group.Location = new System.Drawing.Point(20, 62);
            this.pl_group.Name = "pl_group";
            this.pl_group.Size = new System.Drawing.Size(450, 293);
            this.pl_group.TabIndex = 126;
            // 
            // buttonEx1
            // 
            this.buttonEx1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEx1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonEx1.EnterColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.buttonEx1.FillColor = System.Drawing.Color.White;
            this.buttonEx1.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.buttonEx1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(51)))));
            this.buttonEx1.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            this.buttonEx1.Location = new System.Drawing.Point(327, 361);
            this.buttonEx1.Name = "buttonEx1";
            this.buttonEx1.Raduis = 3;
            this.buttonEx1.Size = new System.Drawing.Size(64, 30);
            this.buttonEx1.TabIndex = 129;
            this.buttonEx1.Text = "取消";
            // 
            // FrmCreateVote
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(487, 411);
            this.Controls.Add(this.buttonEx1);
            this.Controls.Add(this.btnInviteFrds);
            this.Controls.Add(this.scroll_bar);
            this.Controls.Add(this.pl_group);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmCreateVote";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.SubStyleMode = true;
            this.Text = "发起投票";
            this.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(51)))));
            this.options.ResumeLayout(false);
            this.pl_view.ResumeLayout(false);
            this.pl_view.PerformLayout();
            this.pl_group.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
