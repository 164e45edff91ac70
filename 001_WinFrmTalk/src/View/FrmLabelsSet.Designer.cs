namespace WinFrmTalk.View
{
    partial class FrmLabelsSet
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmLabelsSet));
            this.vScrollBar = new TestListView.XScrollBar();
            this.skLine = new System.Windows.Forms.Label();
            this.tvName = new System.Windows.Forms.Label();
            this.searchLayout = new WinFrmTalk.Controls.CustomControls.UserSearch();
            this.BtnCancel = new BaseControls.ButtonEx();
            this.BtnDelete = new BaseControls.ButtonEx();
            this.panel1 = new System.Windows.Forms.Panel();
            this.memberLayout = new WinFrmTalk.Controls.CustomControls.USELabelMembers();
            this.btnClose = new System.Windows.Forms.PictureBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).BeginInit();
            this.SuspendLayout();
            // 
            // vScrollBar
            // 
            this.vScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.vScrollBar.BackColor = System.Drawing.Color.White;
            this.vScrollBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("vScrollBar.BackgroundImage")));
            this.vScrollBar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vScrollBar.Location = new System.Drawing.Point(250, 98);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(10, 412);
            this.vScrollBar.TabIndex = 3;
            this.vScrollBar.Visible = false;
            // 
            // skLine
            // 
            this.skLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.skLine.BackColor = System.Drawing.Color.LightGray;
            this.skLine.Location = new System.Drawing.Point(0, 0);
            this.skLine.Name = "skLine";
            this.skLine.Size = new System.Drawing.Size(1, 580);
            this.skLine.TabIndex = 4;
            // 
            // tvName
            // 
            this.tvName.AutoSize = true;
            this.tvName.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tvName.ForeColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.tvName.Location = new System.Drawing.Point(20, 19);
            this.tvName.Name = "tvName";
            this.tvName.Size = new System.Drawing.Size(89, 20);
            this.tvName.TabIndex = 110;
            this.tvName.Text = "Label Name";
            this.tvName.Click += new System.EventHandler(this.tvName_Click);
            // 
            // searchLayout
            // 
            this.searchLayout.AutoSearch = true;
            this.searchLayout.BackColor = System.Drawing.Color.WhiteSmoke;
            this.searchLayout.Content = "";
            this.searchLayout.Cursor = System.Windows.Forms.Cursors.Hand;
            this.searchLayout.FillColor = System.Drawing.Color.WhiteSmoke;
            this.searchLayout.Location = new System.Drawing.Point(20, 57);
            this.searchLayout.LoseFocusResume = false;
            this.searchLayout.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.searchLayout.Name = "searchLayout";
            this.searchLayout.OnSearchClick = null;
            this.searchLayout.PromptHistroy = true;
            this.searchLayout.SearchPadding = 0;
            this.searchLayout.Size = new System.Drawing.Size(220, 26);
            this.searchLayout.TabIndex = 109;
            // 
            // BtnCancel
            // 
            this.BtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnCancel.BackColor = System.Drawing.Color.White;
            this.BtnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnCancel.EnterColor = System.Drawing.Color.Empty;
            this.BtnCancel.FillColor = System.Drawing.Color.White;
            this.BtnCancel.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.BtnCancel.ForeColor = System.Drawing.Color.FromArgb(15, 23, 42);
            this.BtnCancel.FrameColor = System.Drawing.Color.FromArgb(225, 225, 227);
            this.BtnCancel.Location = new System.Drawing.Point(100, 531);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Raduis = 3;
            this.BtnCancel.Size = new System.Drawing.Size(64, 30);
            this.BtnCancel.TabIndex = 108;
            this.BtnCancel.Text = "取消";
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // BtnDelete
            // 
            this.BtnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnDelete.BackColor = System.Drawing.Color.White;
            this.BtnDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnDelete.EnterColor = System.Drawing.Color.Empty;
            this.BtnDelete.FillColor = System.Drawing.Color.FromArgb(255, 51, 51);
            this.BtnDelete.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.BtnDelete.ForeColor = System.Drawing.Color.White;
            this.BtnDelete.FrameColor = System.Drawing.Color.FromArgb(255, 51, 51);
            this.BtnDelete.Location = new System.Drawing.Point(176, 531);
            this.BtnDelete.Name = "BtnDelete";
            this.BtnDelete.Raduis = 4;
            this.BtnDelete.Size = new System.Drawing.Size(64, 30);
            this.BtnDelete.TabIndex = 107;
            this.BtnDelete.Text = "删除";
            this.BtnDelete.Click += new System.EventHandler(this.BtnDelete_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.panel1.Controls.Add(this.memberLayout);
            this.panel1.Location = new System.Drawing.Point(11, 98);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 412);
            this.panel1.TabIndex = 111;
            // 
            // memberLayout
            // 
            this.memberLayout.BackColor = System.Drawing.Color.White;
            this.memberLayout.Location = new System.Drawing.Point(0, 0);
            this.memberLayout.Name = "memberLayout";
            this.memberLayout.Size = new System.Drawing.Size(250, 378);
            this.memberLayout.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.Image = global::WinFrmTalk.Properties.Resources.ic_sub_close;
            this.btnClose.Location = new System.Drawing.Point(228, 18);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(22, 22);
            this.btnClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnClose.TabIndex = 112;
            this.btnClose.TabStop = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(20, 19);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(185, 20);
            this.textBox1.TabIndex = 113;
            this.textBox1.Visible = false;
            // 
            // FrmLabelsSet
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(260, 580);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tvName);
            this.Controls.Add(this.searchLayout);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnDelete);
            this.Controls.Add(this.skLine);
            this.Controls.Add(this.vScrollBar);
            this.Controls.Add(this.textBox1);
            this.Name = "FrmLabelsSet";
            this.ShowInTaskbar = false;
            this.Text = "FrmLabelsSet";
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private TestListView.XScrollBar vScrollBar;
        private System.Windows.Forms.Label skLine;
        private System.Windows.Forms.Label tvName;
        private WinFrmTalk.Controls.CustomControls.UserSearch searchLayout;
        private BaseControls.ButtonEx BtnCancel;
        private BaseControls.ButtonEx BtnDelete;
        private System.Windows.Forms.Panel panel1;
        private WinFrmTalk.Controls.CustomControls.USELabelMembers memberLayout;
        private System.Windows.Forms.PictureBox btnClose;
        private System.Windows.Forms.TextBox textBox1;
    }
}
