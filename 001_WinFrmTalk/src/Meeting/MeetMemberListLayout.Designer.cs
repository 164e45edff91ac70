namespace WinFrmTalk.Meeting
{
    partial class MeetMemberListLayout
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblTab1 = new System.Windows.Forms.Label();
            this.lblTab2 = new System.Windows.Forms.Label();
            this.line = new CCWin.SkinControl.SkinLine();
            this.skinLine1 = new System.Windows.Forms.Label();
            this.pl_line = new System.Windows.Forms.Panel();
            this.skinLine2 = new System.Windows.Forms.Label();
            this.pl_bottom = new System.Windows.Forms.Panel();
            this.btn_all_mute = new BaseControls.ButtonEx();
            this.btn_all_unmute = new BaseControls.ButtonEx();
            this.pl_top = new System.Windows.Forms.Panel();
            this.rightMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menu_item_look = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_item_manager = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_item_exit = new System.Windows.Forms.ToolStripMenuItem();
            this.superListView1 = new TestListView.SuperListView();
            this.inviterLayout = new MeetInviterListLayout();
            this.pl_line.SuspendLayout();
            this.pl_bottom.SuspendLayout();
            this.pl_top.SuspendLayout();
            this.rightMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTab1
            // 
            this.lblTab1.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTab1.Location = new System.Drawing.Point(20, 14);
            this.lblTab1.Name = "lblTab1";
            this.lblTab1.Size = new System.Drawing.Size(85, 21);
            this.lblTab1.TabIndex = 3;
            this.lblTab1.Text = "参会人";
            this.lblTab1.Click += new System.EventHandler(this.BtnTabClick);
            // 
            // lblTab2
            // 
            this.lblTab2.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTab2.ForeColor = System.Drawing.Color.DimGray;
            this.lblTab2.Location = new System.Drawing.Point(108, 14);
            this.lblTab2.Name = "lblTab2";
            this.lblTab2.Size = new System.Drawing.Size(85, 21);
            this.lblTab2.TabIndex = 4;
            this.lblTab2.Text = "邀请";
            this.lblTab2.Click += new System.EventHandler(this.BtnTabClick);
            // 
            // line
            // 
            this.line.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.line.BackColor = System.Drawing.Color.FromArgb(212, 212, 212);
            this.line.LineColor = System.Drawing.Color.FromArgb(212, 212, 212);
            this.line.LineHeight = 1;
            this.line.Location = new System.Drawing.Point(0, 2);
            this.line.Name = "line";
            this.line.Size = new System.Drawing.Size(288, 1);
            this.line.TabIndex = 11;
            this.line.Text = "skinLine2";
            // 
            // skinLine1
            // 
            this.skinLine1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.skinLine1.BackColor = System.Drawing.Color.FromArgb(212, 212, 212);
            this.skinLine1.Location = new System.Drawing.Point(21, 0);
            this.skinLine1.Name = "skinLine1";
            this.skinLine1.Size = new System.Drawing.Size(60, 3);
            this.skinLine1.TabIndex = 164;
            // 
            // pl_line
            // 
            this.pl_line.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pl_line.Controls.Add(this.line);
            this.pl_line.Controls.Add(this.skinLine1);
            this.pl_line.Controls.Add(this.skinLine2);
            this.pl_line.Location = new System.Drawing.Point(0, 45);
            this.pl_line.Name = "pl_line";
            this.pl_line.Size = new System.Drawing.Size(286, 3);
            this.pl_line.TabIndex = 165;
            // 
            // skinLine2
            // 
            this.skinLine2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.skinLine2.BackColor = System.Drawing.Color.FromArgb(212, 212, 212);
            this.skinLine2.Location = new System.Drawing.Point(103, 0);
            this.skinLine2.Name = "skinLine2";
            this.skinLine2.Size = new System.Drawing.Size(66, 3);
            this.skinLine2.TabIndex = 165;
            // 
            // pl_bottom
            // 
            this.pl_bottom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pl_bottom.Controls.Add(this.btn_all_mute);
            this.pl_bottom.Controls.Add(this.btn_all_unmute);
            this.pl_bottom.Location = new System.Drawing.Point(0, 630);
            this.pl_bottom.Name = "pl_bottom";
            this.pl_bottom.Size = new System.Drawing.Size(286, 60);
            this.pl_bottom.TabIndex = 167;
            // 
            // btn_all_mute
            // 
            this.btn_all_mute.BackColor = System.Drawing.Color.White;
            this.btn_all_mute.EnterColor = System.Drawing.Color.FromArgb(228, 228, 228);
            this.btn_all_mute.FillColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.btn_all_mute.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btn_all_mute.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.btn_all_mute.FrameColor = System.Drawing.Color.FromArgb(210, 210, 210);
            this.btn_all_mute.Location = new System.Drawing.Point(24, 14);
            this.btn_all_mute.Name = "btn_all_mute";
            this.btn_all_mute.Raduis = 3;
            this.btn_all_mute.Size = new System.Drawing.Size(106, 32);
            this.btn_all_mute.TabIndex = 162;
            this.btn_all_mute.Text = "全员禁音";
            this.btn_all_mute.Click += new System.EventHandler(this.BtnMuteClick);
            // 
            // btn_all_unmute
            // 
            this.btn_all_unmute.BackColor = System.Drawing.Color.White;
            this.btn_all_unmute.EnterColor = System.Drawing.Color.FromArgb(228, 228, 228);
            this.btn_all_unmute.FillColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.btn_all_unmute.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btn_all_unmute.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.btn_all_unmute.FrameColor = System.Drawing.Color.FromArgb(210, 210, 210);
            this.btn_all_unmute.Location = new System.Drawing.Point(156, 14);
            this.btn_all_unmute.Name = "btn_all_unmute";
            this.btn_all_unmute.Raduis = 3;
            this.btn_all_unmute.Size = new System.Drawing.Size(106, 32);
            this.btn_all_unmute.TabIndex = 163;
            this.btn_all_unmute.Text = "取消全员禁音";
            this.btn_all_unmute.Click += new System.EventHandler(this.BtnMuteClick);
            // 
            // pl_top
            // 
            this.pl_top.Controls.Add(this.lblTab1);
            this.pl_top.Controls.Add(this.lblTab2);
            this.pl_top.Controls.Add(this.pl_line);
            this.pl_top.Location = new System.Drawing.Point(0, 0);
            this.pl_top.Name = "pl_top";
            this.pl_top.Size = new System.Drawing.Size(286, 48);
            this.pl_top.TabIndex = 168;
            // 
            // rightMenuStrip
            // 
            this.rightMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_item_look,
            this.menu_item_manager,
            this.menu_item_exit});
            this.rightMenuStrip.Name = "rightMenuStrip";
            this.rightMenuStrip.Size = new System.Drawing.Size(137, 70);
            // 
            // menu_item_look
            // 
            this.menu_item_look.Name = "menu_item_look";
            this.menu_item_look.Size = new System.Drawing.Size(136, 22);
            this.menu_item_look.Text = "查看详情";
            this.menu_item_look.Click += new System.EventHandler(this.menu_item_look_Click);
            // 
            // menu_item_manager
            // 
            this.menu_item_manager.Name = "menu_item_manager";
            this.menu_item_manager.Size = new System.Drawing.Size(136, 22);
            this.menu_item_manager.Text = "设为管理员";
            this.menu_item_manager.Click += new System.EventHandler(this.menu_item_manager_Click);
            // 
            // menu_item_exit
            // 
            this.menu_item_exit.Name = "menu_item_exit";
            this.menu_item_exit.Size = new System.Drawing.Size(136, 22);
            this.menu_item_exit.Text = "踢出会议";
            this.menu_item_exit.Click += new System.EventHandler(this.menu_item_exit_Click);
            // 
            // superListView1
            // 
            this.superListView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.superListView1.Location = new System.Drawing.Point(0, 48);
            this.superListView1.Name = "superListView1";
            this.superListView1.NoMouseMove = false;
            this.superListView1.ScrollBarWidth = 10;
            this.superListView1.Size = new System.Drawing.Size(286, 580);
            this.superListView1.TabIndex = 166;
            // 
            // inviterLayout
            // 
            this.inviterLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.inviterLayout.BackColor = System.Drawing.Color.White;
            this.inviterLayout.Location = new System.Drawing.Point(0, 48);
            this.inviterLayout.Margin = new System.Windows.Forms.Padding(0);
            this.inviterLayout.Name = "inviterLayout";
            this.inviterLayout.Size = new System.Drawing.Size(286, 640);
            this.inviterLayout.TabIndex = 164;
            // 
            // MeetMemberListLayout
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pl_top);
            this.Controls.Add(this.superListView1);
            this.Controls.Add(this.pl_bottom);
            this.Controls.Add(this.inviterLayout);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MeetMemberListLayout";
            this.Size = new System.Drawing.Size(286, 690);
            this.pl_line.ResumeLayout(false);
            this.pl_bottom.ResumeLayout(false);
            this.pl_top.ResumeLayout(false);
            this.rightMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label lblTab1;
        private System.Windows.Forms.Label lblTab2;
        private CCWin.SkinControl.SkinLine line;
        private BaseControls.ButtonEx btn_all_unmute;
        private BaseControls.ButtonEx btn_all_mute;
        private System.Windows.Forms.Label skinLine1;
        private System.Windows.Forms.Panel pl_line;
        private System.Windows.Forms.Label skinLine2;
        private TestListView.SuperListView superListView1;
        private System.Windows.Forms.Panel pl_bottom;
        private System.Windows.Forms.Panel pl_top;
        private System.Windows.Forms.ContextMenuStrip rightMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem menu_item_look;
        private System.Windows.Forms.ToolStripMenuItem menu_item_manager;
        private System.Windows.Forms.ToolStripMenuItem menu_item_exit;
        private MeetInviterListLayout inviterLayout;
    }
}
