namespace WinFrmTalk.Controls.CustomControls
{
    partial class UseCompaneyNode
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lbltext;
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbltext = new System.Windows.Forms.Label();
            this.pic_ex = new System.Windows.Forms.PictureBox();
            this.pic_head = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pic_ex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_head)).BeginInit();
            this.SuspendLayout();
            // 
            // lbltext
            // 
            this.lbltext.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbltext.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lbltext.ForeColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.lbltext.Location = new System.Drawing.Point(68, 16);
            this.lbltext.Name = "lbltext";
            this.lbltext.Size = new System.Drawing.Size(152, 25);
            this.lbltext.TabIndex = 1;
            this.lbltext.Text = "label1";
            this.lbltext.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbltext.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Parent_MouseClick);
            this.lbltext.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Parent_MouseDown);
            this.lbltext.MouseEnter += new System.EventHandler(this.Parent_MouseEnter);
            this.lbltext.MouseLeave += new System.EventHandler(this.Parent_MouseLeave);
            // 
            // pic_ex
            // 
            this.pic_ex.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pic_ex.Image = global::WinFrmTalk.Properties.Resources.ec;
            this.pic_ex.Location = new System.Drawing.Point(226, 21);
            this.pic_ex.Name = "pic_ex";
            this.pic_ex.Size = new System.Drawing.Size(15, 15);
            this.pic_ex.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_ex.TabIndex = 0;
            this.pic_ex.TabStop = false;
            this.pic_ex.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Parent_MouseClick);
            this.pic_ex.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Parent_MouseDown);
            this.pic_ex.MouseEnter += new System.EventHandler(this.Parent_MouseEnter);
            this.pic_ex.MouseLeave += new System.EventHandler(this.Parent_MouseLeave);
            // 
            // pic_head
            // 
            this.pic_head.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pic_head.Location = new System.Drawing.Point(16, 8);
            this.pic_head.Name = "pic_head";
            this.pic_head.Size = new System.Drawing.Size(40, 40);
            this.pic_head.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_head.TabIndex = 2;
            this.pic_head.TabStop = false;
            // 
            // UseCompaneyNode
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.pic_head);
            this.Controls.Add(this.lbltext);
            this.Controls.Add(this.pic_ex);
            this.MaximumSize = new System.Drawing.Size(261, 56);
            this.Name = "UseCompaneyNode";
            this.Size = new System.Drawing.Size(261, 56);
            this.MouseEnter += new System.EventHandler(this.FriendItem_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.FriendItem_MouseLeave);
            ((System.ComponentModel.ISupportInitialize)(this.pic_ex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_head)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.PictureBox pic_ex;
        private System.Windows.Forms.PictureBox pic_head;
    }
}
