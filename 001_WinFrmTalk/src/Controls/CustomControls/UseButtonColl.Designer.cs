namespace WinFrmTalk.Controls.CustomControls
{
    partial class UseButtonColl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pic;
        private System.Windows.Forms.Label lbl_text;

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
            this.pic = new System.Windows.Forms.PictureBox();
            this.lbl_text = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pic)).BeginInit();
            this.SuspendLayout();
            // 
            // pic
            // 
            this.pic.Location = new System.Drawing.Point(15, 10);
            this.pic.Name = "pic";
            this.pic.Size = new System.Drawing.Size(30, 30);
            this.pic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pic.TabIndex = 0;
            this.pic.TabStop = false;
            // 
            // lbl_text
            // 
            this.lbl_text.AutoSize = true;
            this.lbl_text.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lbl_text.ForeColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.lbl_text.Location = new System.Drawing.Point(47, 15);
            this.lbl_text.Name = "lbl_text";
            this.lbl_text.Size = new System.Drawing.Size(50, 20);
            this.lbl_text.TabIndex = 1;
            this.lbl_text.Text = "label1";
            // 
            // UseButtonColl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(230, 229, 229);
            this.Controls.Add(this.pic);
            this.Controls.Add(this.lbl_text);
            this.Name = "UseButtonColl";
            this.Size = new System.Drawing.Size(261, 50);
            this.MouseEnter += new System.EventHandler(this.UseButtonColl_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.UseButtonColl_MouseLeave);
            ((System.ComponentModel.ISupportInitialize)(this.pic)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected override System.Windows.Forms.CreateParams CreateParams
        {
            get
            {
                System.Windows.Forms.CreateParams parms = base.CreateParams;
                parms.ExStyle |= 0x02000000;
                return parms;
            }
        }
    }
}
