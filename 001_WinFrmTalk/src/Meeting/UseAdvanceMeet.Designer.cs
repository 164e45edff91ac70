namespace WinFrmTalk.Meeting
{
    partial class UseAdvanceMeet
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

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tv_hint = new System.Windows.Forms.Label();
            this.tv_line = new System.Windows.Forms.Label();
            this.tb_title = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menu_item0 = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_item1 = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_item2 = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_item3 = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_item4 = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_item5 = new System.Windows.Forms.ToolStripMenuItem();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.roundPanel4 = new WinFrmTalk.Controls.RoundPanel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.roundPanel1 = new WinFrmTalk.Controls.RoundPanel();
            this.LblStart = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.label8 = new System.Windows.Forms.Label();
            this.roundPanel2 = new WinFrmTalk.Controls.RoundPanel();
            this.LblEnd = new System.Windows.Forms.Label();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.roundPanel3 = new WinFrmTalk.Controls.RoundPanel();
            this.tvRemind = new System.Windows.Forms.Label();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.roundPanel5 = new WinFrmTalk.Controls.RoundPanel();
            this.label11 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.rb_tell = new WinFrmTalk.Controls.SystemControls.RadioButtonx();
            this.rb_video = new WinFrmTalk.Controls.SystemControls.RadioButtonx();
            this.rb_class = new WinFrmTalk.Controls.SystemControls.RadioButtonx();
            this.rb_voice = new WinFrmTalk.Controls.SystemControls.RadioButtonx();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.roundPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.panel1.SuspendLayout();
            this.roundPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.roundPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.roundPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            this.roundPanel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // tv_hint
            // 
            this.tv_hint.Font = new System.Drawing.Font("微软雅黑", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tv_hint.ForeColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.tv_hint.Location = new System.Drawing.Point(20, 9);
            this.tv_hint.Name = "tv_hint";
            this.tv_hint.Size = new System.Drawing.Size(390, 23);
            this.tv_hint.TabIndex = 99;
            this.tv_hint.Text = "会议主题";
            this.tv_hint.Click += new System.EventHandler(this.tv_hint_Click);
            // 
            // tv_line
            // 
            this.tv_line.BackColor = System.Drawing.Color.LightGray;
            this.tv_line.Location = new System.Drawing.Point(20, 45);
            this.tv_line.Name = "tv_line";
            this.tv_line.Size = new System.Drawing.Size(447, 1);
            this.tv_line.TabIndex = 100;
            // 
            // tb_title
            // 
            this.tb_title.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tb_title.Font = new System.Drawing.Font("微软雅黑", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tb_title.Location = new System.Drawing.Point(20, 9);
            this.tb_title.MaxLength = 25;
            this.tb_title.Name = "tb_title";
            this.tb_title.Size = new System.Drawing.Size(447, 27);
            this.tb_title.TabIndex = 112;
            this.tb_title.Visible = false;
            this.tb_title.TextChanged += new System.EventHandler(this.tb_title_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label2.ForeColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.label2.Location = new System.Drawing.Point(18, 75);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 21);
            this.label2.TabIndex = 116;
            this.label2.Text = "参与人";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label3.ForeColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.label3.Location = new System.Drawing.Point(18, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 21);
            this.label3.TabIndex = 117;
            this.label3.Text = "会议类型";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label4.ForeColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.label4.Location = new System.Drawing.Point(18, 85);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(145, 21);
            this.label4.TabIndex = 118;
            this.label4.Text = "开始时间-结束时间";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label5.ForeColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.label5.Location = new System.Drawing.Point(18, 187);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(42, 21);
            this.label5.TabIndex = 119;
            this.label5.Text = "提醒";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label6.ForeColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.label6.Location = new System.Drawing.Point(18, 289);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(42, 21);
            this.label6.TabIndex = 120;
            this.label6.Text = "附件";
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label7.ForeColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.label7.Location = new System.Drawing.Point(18, 403);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(42, 21);
            this.label7.TabIndex = 124;
            this.label7.Text = "备注";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::WinFrmTalk.Properties.Resources.ic_advance_invite;
            this.pictureBox1.Location = new System.Drawing.Point(449, 76);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(18, 18);
            this.pictureBox1.TabIndex = 133;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_item0,
            this.menu_item1,
            this.menu_item2,
            this.menu_item3,
            this.menu_item4,
            this.menu_item5});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(127, 136);
            // 
            // menu_item0
            // 
            this.menu_item0.AccessibleName = "-1";
            this.menu_item0.Checked = true;
            this.menu_item0.CheckState = System.Windows.Forms.CheckState.Checked;
            this.menu_item0.Name = "menu_item0";
            this.menu_item0.Size = new System.Drawing.Size(126, 22);
            this.menu_item0.Text = "无提醒";
            this.menu_item0.Click += new System.EventHandler(this.menu_item5_Click);
            // 
            // menu_item1
            // 
            this.menu_item1.AccessibleName = "0";
            this.menu_item1.Name = "menu_item1";
            this.menu_item1.Size = new System.Drawing.Size(126, 22);
            this.menu_item1.Text = "开始时";
            this.menu_item1.Click += new System.EventHandler(this.menu_item5_Click);
            // 
            // menu_item2
            // 
            this.menu_item2.AccessibleName = "5";
            this.menu_item2.Name = "menu_item2";
            this.menu_item2.Size = new System.Drawing.Size(126, 22);
            this.menu_item2.Text = "5分钟前";
            this.menu_item2.Click += new System.EventHandler(this.menu_item5_Click);
            // 
            // menu_item3
            // 
            this.menu_item3.AccessibleName = "15";
            this.menu_item3.Name = "menu_item3";
            this.menu_item3.Size = new System.Drawing.Size(126, 22);
            this.menu_item3.Text = "15分钟前";
            this.menu_item3.Click += new System.EventHandler(this.menu_item5_Click);
            // 
            // menu_item4
            // 
            this.menu_item4.AccessibleName = "60";
            this.menu_item4.Name = "menu_item4";
            this.menu_item4.Size = new System.Drawing.Size(126, 22);
            this.menu_item4.Text = "1小时前";
            this.menu_item4.Click += new System.EventHandler(this.menu_item5_Click);
            // 
            // menu_item5
            // 
            this.menu_item5.AccessibleName = "1440";
            this.menu_item5.Name = "menu_item5";
            this.menu_item5.Size = new System.Drawing.Size(126, 22);
            this.menu_item5.Text = "1天前";
            this.menu_item5.Click += new System.EventHandler(this.menu_item5_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.roundPanel4);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(20, 321);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(455, 50);
            this.flowLayoutPanel1.TabIndex = 140;
            // 
            // roundPanel4
            // 
            this.roundPanel4.Controls.Add(this.pictureBox2);
            this.roundPanel4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.roundPanel4.FillColor = System.Drawing.Color.White;
            this.roundPanel4.FrameColor = System.Drawing.Color.FromArgb(229, 229, 229);
            this.roundPanel4.Location = new System.Drawing.Point(0, 0);
            this.roundPanel4.Margin = new System.Windows.Forms.Padding(0);
            this.roundPanel4.Name = "roundPanel4";
            this.roundPanel4.Raduis = 6;
            this.roundPanel4.Size = new System.Drawing.Size(50, 50);
            this.roundPanel4.TabIndex = 123;
            this.roundPanel4.Click += new System.EventHandler(this.label8_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox2.Image = global::WinFrmTalk.Properties.Resources.addLbl;
            this.pictureBox2.Location = new System.Drawing.Point(15, 15);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(19, 19);
            this.pictureBox2.TabIndex = 134;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new System.EventHandler(this.label8_Click);
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Location = new System.Drawing.Point(20, 117);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(486, 0);
            this.flowLayoutPanel2.TabIndex = 143;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.roundPanel1);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.roundPanel2);
            this.panel1.Controls.Add(this.flowLayoutPanel1);
            this.panel1.Controls.Add(this.roundPanel3);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.roundPanel5);
            this.panel1.Controls.Add(this.rb_tell);
            this.panel1.Controls.Add(this.rb_video);
            this.panel1.Controls.Add(this.rb_class);
            this.panel1.Controls.Add(this.rb_voice);
            this.panel1.Location = new System.Drawing.Point(0, 141);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(467, 481);
            this.panel1.TabIndex = 144;
            // 
            // roundPanel1
            // 
            this.roundPanel1.Controls.Add(this.LblStart);
            this.roundPanel1.Controls.Add(this.pictureBox3);
            this.roundPanel1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.roundPanel1.FillColor = System.Drawing.Color.White;
            this.roundPanel1.FrameColor = System.Drawing.Color.FromArgb(229, 229, 229);
            this.roundPanel1.Location = new System.Drawing.Point(20, 119);
            this.roundPanel1.Name = "roundPanel1";
            this.roundPanel1.Raduis = 6;
            this.roundPanel1.Size = new System.Drawing.Size(215, 36);
            this.roundPanel1.TabIndex = 121;
            this.roundPanel1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.StartTime_MouseClick);
            // 
            // LblStart
            // 
            this.LblStart.AutoSize = true;
            this.LblStart.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LblStart.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LblStart.ForeColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.LblStart.Location = new System.Drawing.Point(10, 7);
            this.LblStart.Name = "LblStart";
            this.LblStart.Size = new System.Drawing.Size(107, 20);
            this.LblStart.TabIndex = 138;
            this.LblStart.Text = "请选择开始时间";
            this.LblStart.MouseClick += new System.Windows.Forms.MouseEventHandler(this.StartTime_MouseClick);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::WinFrmTalk.Properties.Resources.ic_advance_time;
            this.pictureBox3.Location = new System.Drawing.Point(190, 10);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(14, 14);
            this.pictureBox3.TabIndex = 136;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.StartTime_MouseClick);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label8.ForeColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.label8.Location = new System.Drawing.Point(427, 289);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(42, 21);
            this.label8.TabIndex = 141;
            this.label8.Text = "添加";
            this.label8.Visible = false;
            this.label8.Click += new System.EventHandler(this.label8_Click);
            // 
            // roundPanel2
            // 
            this.roundPanel2.Controls.Add(this.LblEnd);
            this.roundPanel2.Controls.Add(this.pictureBox4);
            this.roundPanel2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.roundPanel2.FillColor = System.Drawing.Color.White;
            this.roundPanel2.FrameColor = System.Drawing.Color.FromArgb(229, 229, 229);
            this.roundPanel2.Location = new System.Drawing.Point(252, 119);
            this.roundPanel2.Name = "roundPanel2";
            this.roundPanel2.Raduis = 6;
            this.roundPanel2.Size = new System.Drawing.Size(215, 36);
            this.roundPanel2.TabIndex = 122;
            this.roundPanel2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.EndTime_MouseClick);
            // 
            // LblEnd
            // 
            this.LblEnd.AutoSize = true;
            this.LblEnd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LblEnd.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LblEnd.ForeColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.LblEnd.Location = new System.Drawing.Point(10, 7);
            this.LblEnd.Name = "LblEnd";
            this.LblEnd.Size = new System.Drawing.Size(107, 20);
            this.LblEnd.TabIndex = 139;
            this.LblEnd.Text = "请选择结束时间";
            this.LblEnd.MouseClick += new System.Windows.Forms.MouseEventHandler(this.EndTime_MouseClick);
            // 
            // pictureBox4
            // 
            this.pictureBox4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox4.Image = global::WinFrmTalk.Properties.Resources.ic_advance_time;
            this.pictureBox4.Location = new System.Drawing.Point(190, 10);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(14, 14);
            this.pictureBox4.TabIndex = 137;
            this.pictureBox4.TabStop = false;
            this.pictureBox4.MouseClick += new System.Windows.Forms.MouseEventHandler(this.EndTime_MouseClick);
            // 
            // roundPanel3
            // 
            this.roundPanel3.Controls.Add(this.tvRemind);
            this.roundPanel3.Controls.Add(this.pictureBox5);
            this.roundPanel3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.roundPanel3.FillColor = System.Drawing.Color.White;
            this.roundPanel3.FrameColor = System.Drawing.Color.FromArgb(229, 229, 229);
            this.roundPanel3.Location = new System.Drawing.Point(20, 221);
            this.roundPanel3.Name = "roundPanel3";
            this.roundPanel3.Raduis = 6;
            this.roundPanel3.Size = new System.Drawing.Size(215, 36);
            this.roundPanel3.TabIndex = 122;
            this.roundPanel3.Click += new System.EventHandler(this.label10_Click);
            // 
            // tvRemind
            // 
            this.tvRemind.AutoEllipsis = true;
            this.tvRemind.AutoSize = true;
            this.tvRemind.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tvRemind.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tvRemind.ForeColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.tvRemind.Location = new System.Drawing.Point(10, 7);
            this.tvRemind.MaximumSize = new System.Drawing.Size(180, 21);
            this.tvRemind.Name = "tvRemind";
            this.tvRemind.Size = new System.Drawing.Size(51, 20);
            this.tvRemind.TabIndex = 140;
            this.tvRemind.Text = "无提醒";
            this.tvRemind.Click += new System.EventHandler(this.label10_Click);
            // 
            // pictureBox5
            // 
            this.pictureBox5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox5.Image = global::WinFrmTalk.Properties.Resources.ic_arrow_down;
            this.pictureBox5.Location = new System.Drawing.Point(190, 8);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(20, 20);
            this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox5.TabIndex = 138;
            this.pictureBox5.TabStop = false;
            // 
            // roundPanel5
            // 
            this.roundPanel5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.roundPanel5.Controls.Add(this.label11);
            this.roundPanel5.Controls.Add(this.textBox2);
            this.roundPanel5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.roundPanel5.FillColor = System.Drawing.Color.White;
            this.roundPanel5.FrameColor = System.Drawing.Color.FromArgb(229, 229, 229);
            this.roundPanel5.Location = new System.Drawing.Point(20, 436);
            this.roundPanel5.Name = "roundPanel5";
            this.roundPanel5.Raduis = 6;
            this.roundPanel5.Size = new System.Drawing.Size(447, 36);
            this.roundPanel5.TabIndex = 125;
            this.roundPanel5.Click += new System.EventHandler(this.label11_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label11.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label11.ForeColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.label11.Location = new System.Drawing.Point(10, 7);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(79, 20);
            this.label11.TabIndex = 140;
            this.label11.Text = "请输入备注";
            this.label11.Click += new System.EventHandler(this.label11_Click);
            // 
            // textBox2
            // 
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox2.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.textBox2.Location = new System.Drawing.Point(10, 8);
            this.textBox2.MaxLength = 100;
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(426, 19);
            this.textBox2.TabIndex = 140;
            this.textBox2.Visible = false;
            // 
            // rb_tell
            // 
            this.rb_tell.AccessibleName = "3";
            this.rb_tell.Checked = false;
            this.rb_tell.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rb_tell.Location = new System.Drawing.Point(320, 33);
            this.rb_tell.Name = "rb_tell";
            this.rb_tell.Size = new System.Drawing.Size(90, 20);
            this.rb_tell.TabIndex = 131;
            this.rb_tell.Text1 = "对讲机";
            this.rb_tell.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Radio_MouseClick);
            // 
            // rb_video
            // 
            this.rb_video.AccessibleName = "1";
            this.rb_video.Checked = true;
            this.rb_video.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rb_video.Location = new System.Drawing.Point(20, 33);
            this.rb_video.Name = "rb_video";
            this.rb_video.Size = new System.Drawing.Size(90, 20);
            this.rb_video.TabIndex = 127;
            this.rb_video.Text1 = "视频会议";
            this.rb_video.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Radio_MouseClick);
            // 
            // rb_class
            // 
            this.rb_class.AccessibleName = "4";
            this.rb_class.Checked = false;
            this.rb_class.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rb_class.Location = new System.Drawing.Point(220, 33);
            this.rb_class.Name = "rb_class";
            this.rb_class.Size = new System.Drawing.Size(90, 20);
            this.rb_class.TabIndex = 130;
            this.rb_class.Text1 = "视频课堂";
            this.rb_class.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Radio_MouseClick);
            // 
            // rb_voice
            // 
            this.rb_voice.AccessibleName = "2";
            this.rb_voice.Checked = false;
            this.rb_voice.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rb_voice.Location = new System.Drawing.Point(120, 33);
            this.rb_voice.Name = "rb_voice";
            this.rb_voice.Size = new System.Drawing.Size(90, 20);
            this.rb_voice.TabIndex = 129;
            this.rb_voice.Text1 = "音频会议";
            this.rb_voice.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Radio_MouseClick);
            // 
            // UseAdvanceMeet
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tv_line);
            this.Controls.Add(this.tv_hint);
            this.Controls.Add(this.tb_title);
            this.Name = "UseAdvanceMeet";
            this.Size = new System.Drawing.Size(467, 624);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.roundPanel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.roundPanel1.ResumeLayout(false);
            this.roundPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.roundPanel2.ResumeLayout(false);
            this.roundPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.roundPanel3.ResumeLayout(false);
            this.roundPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            this.roundPanel5.ResumeLayout(false);
            this.roundPanel5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label tv_hint;
        private System.Windows.Forms.Label tv_line;
        private System.Windows.Forms.TextBox tb_title;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private WinFrmTalk.Controls.RoundPanel roundPanel1;
        private WinFrmTalk.Controls.RoundPanel roundPanel2;
        private WinFrmTalk.Controls.RoundPanel roundPanel3;
        private WinFrmTalk.Controls.RoundPanel roundPanel4;
        private WinFrmTalk.Controls.RoundPanel roundPanel5;
        private System.Windows.Forms.Label label7;
        private WinFrmTalk.Controls.SystemControls.RadioButtonx rb_video;
        private WinFrmTalk.Controls.SystemControls.RadioButtonx rb_voice;
        private WinFrmTalk.Controls.SystemControls.RadioButtonx rb_class;
        private WinFrmTalk.Controls.SystemControls.RadioButtonx rb_tell;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.Label LblStart;
        private System.Windows.Forms.Label LblEnd;
        private System.Windows.Forms.Label tvRemind;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menu_item0;
        private System.Windows.Forms.ToolStripMenuItem menu_item1;
        private System.Windows.Forms.ToolStripMenuItem menu_item2;
        private System.Windows.Forms.ToolStripMenuItem menu_item3;
        private System.Windows.Forms.ToolStripMenuItem menu_item4;
        private System.Windows.Forms.ToolStripMenuItem menu_item5;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label8;
    }
}
