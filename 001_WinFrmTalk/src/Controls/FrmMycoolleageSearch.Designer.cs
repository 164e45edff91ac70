namespace WinFrmTalk.Controls
{
    partial class FrmMycoolleageSearch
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblnear = new System.Windows.Forms.Label();
            this.xListView1 = new TestListView.XListView();
            this.btnQuery = new BaseControls.ButtonEx();
            this.txtKeyWord = new WinFrmTalk.Controls.CustomControls.UserSearch();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.lblTitle.Location = new System.Drawing.Point(6, 6);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(56, 17);
            this.lblTitle.TabIndex = 29;
            this.lblTitle.Text = "查找同事";
            // 
            // lblnear
            // 
            this.lblnear.AutoSize = true;
            this.lblnear.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblnear.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblnear.Location = new System.Drawing.Point(31, 82);
            this.lblnear.Name = "lblnear";
            this.lblnear.Size = new System.Drawing.Size(65, 20);
            this.lblnear.TabIndex = 25;
            this.lblnear.Text = "附近的群";
            // 
            // xListView1
            // 
            this.xListView1.BackColor = System.Drawing.Color.White;
            this.xListView1.Location = new System.Drawing.Point(0, 110);
            this.xListView1.Name = "xListView1";
            this.xListView1.ScrollBarWidth = 10;
            this.xListView1.Size = new System.Drawing.Size(319, 361);
            this.xListView1.TabIndex = 24;
            // 
            // btnQuery
            // 
            this.btnQuery.BackColor = System.Drawing.Color.White;
            this.btnQuery.EnterColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(173)))), ((int)(((byte)(25)))));
            this.btnQuery.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(201)))), ((int)(((byte)(49)))));
            this.btnQuery.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnQuery.ForeColor = System.Drawing.Color.White;
            this.btnQuery.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(201)))), ((int)(((byte)(49)))));
            this.btnQuery.Location = new System.Drawing.Point(231, 45);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Raduis = 3;
            this.btnQuery.Size = new System.Drawing.Size(64, 24);
            this.btnQuery.TabIndex = 23;
            this.btnQuery.Text = "查找";
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // txtKeyWord
            // 
            this.txtKeyWord.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
            this.txtKeyWord.Content = "";
            this.txtKeyWord.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
            this.txtKeyWord.Location = new System.Drawing.Point(21, 44);
            this.txtKeyWord.LoseFocusResume = false;
            this.txtKeyWord.Name = "txtKeyWord";
            this.txtKeyWord.Size = new System.Drawing.Size(200, 28);
            this.txtKeyWord.TabIndex = 166;
            // 
            // FrmMycoolleageSearch
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(320, 485);
            this.Controls.Add(this.txtKeyWord);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblnear);
            this.Controls.Add(this.xListView1);
            this.Controls.Add(this.btnQuery);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMycoolleageSearch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "查找同事";
            this.TitleNeed = false;
            this.Load += new System.EventHandler(this.FrmMycoolleageSearch_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblnear;
        private TestListView.XListView xListView1;
        private BaseControls.ButtonEx btnQuery;
        private WinFrmTalk.Controls.CustomControls.UserSearch txtKeyWord;
    }
}
