namespace WinFrmTalk.Deskpan.Pages
{
    partial class PanLayoutTrans
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanLayoutTrans));
            limitPanel = new global::System.Windows.Forms.Panel();
            flowLayoutPanel1 = new global::System.Windows.Forms.FlowLayoutPanel();
            btnPause2 = new global::System.Windows.Forms.Label();
            tvLoadCount = new global::System.Windows.Forms.Label();
            btnUpload2 = new global::System.Windows.Forms.Label();
            xScrollBar1 = new global::TestListView.XScrollBar();
            limitPanel.SuspendLayout();
            SuspendLayout();
            // 
            // limitPanel
            // 
            limitPanel.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
            limitPanel.Controls.Add(flowLayoutPanel1);
            limitPanel.Location = new global::System.Drawing.Point(6, 47);
            limitPanel.Name = "limitPanel";
            limitPanel.Size = new global::System.Drawing.Size(607, 517);
            limitPanel.TabIndex = 39;
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
            flowLayoutPanel1.Location = new global::System.Drawing.Point(0, 0);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new global::System.Drawing.Size(607, 300);
            flowLayoutPanel1.TabIndex = 34;
            // 
            // btnPause2
            // 
            btnPause2.AutoSize = true;
            btnPause2.Font = new global::System.Drawing.Font("微软雅黑", 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel);
            btnPause2.ForeColor = global::System.Drawing.Color.FromArgb(50, 50, 51);
            btnPause2.Location = new global::System.Drawing.Point(555, 16);
            btnPause2.Name = "btnPause2";
            btnPause2.Size = new global::System.Drawing.Size(56, 17);
            btnPause2.TabIndex = 45;
            btnPause2.Text = "全部暂停";
            btnPause2.Click += new global::System.EventHandler(btnPause2_Click);
            // 
            // tvLoadCount
            // 
            tvLoadCount.AutoSize = true;
            tvLoadCount.Font = new global::System.Drawing.Font("微软雅黑", 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel);
            tvLoadCount.ForeColor = global::System.Drawing.Color.FromArgb(150, 151, 153);
            tvLoadCount.Location = new global::System.Drawing.Point(16, 16);
            tvLoadCount.Name = "tvLoadCount";
            tvLoadCount.Size = new global::System.Drawing.Size(44, 17);
            tvLoadCount.TabIndex = 43;
            tvLoadCount.Text = "进行中";
            // 
            // btnUpload2
            // 
            btnUpload2.AutoSize = true;
            btnUpload2.Font = new global::System.Drawing.Font("微软雅黑", 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel);
            btnUpload2.ForeColor = global::System.Drawing.Color.FromArgb(50, 50, 51);
            btnUpload2.Location = new global::System.Drawing.Point(484, 16);
            btnUpload2.Name = "btnUpload2";
            btnUpload2.Size = new global::System.Drawing.Size(56, 17);
            btnUpload2.TabIndex = 46;
            btnUpload2.Text = "全部上传";
            btnUpload2.Click += new global::System.EventHandler(btnUpload2_Click);
            // 
            // xScrollBar1
            // 
            xScrollBar1.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right;
            xScrollBar1.BackgroundImage = (global::System.Drawing.Image)resources.GetObject("xScrollBar1.BackgroundImage");
            xScrollBar1.Cursor = global::System.Windows.Forms.Cursors.Hand;
            xScrollBar1.Location = new global::System.Drawing.Point(618, 47);
            xScrollBar1.Name = "xScrollBar1";
            xScrollBar1.Size = new global::System.Drawing.Size(10, 517);
            xScrollBar1.TabIndex = 40;
            xScrollBar1.ScrollChangeListener += new global::TestListView.XScrollBar.EventProgressHandler(VScrollBar_ScrollChangeListener);
            // 
            // PanLayoutTrans
            // 
            AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            BackColor = global::System.Drawing.Color.White;
            Controls.Add(btnUpload2);
            Controls.Add(btnPause2);
            Controls.Add(tvLoadCount);
            Controls.Add(xScrollBar1);
            Controls.Add(limitPanel);
            Name = "PanLayoutTrans";
            Size = new global::System.Drawing.Size(630, 574);
            limitPanel.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
        private TestListView.XScrollBar xScrollBar1;
        private System.Windows.Forms.Panel limitPanel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label btnPause2;
        private System.Windows.Forms.Label tvLoadCount;
        private System.Windows.Forms.Label btnUpload2;
    }
}
