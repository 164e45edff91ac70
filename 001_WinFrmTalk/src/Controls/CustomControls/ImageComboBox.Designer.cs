namespace WinFrmTalk.Controls.CustomControls
{
    partial class ImageComboBox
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
            this.lblContent = new System.Windows.Forms.Label();
            this.picDown = new System.Windows.Forms.PictureBox();
            this.picImg = new System.Windows.Forms.PictureBox();
            this.pnlBg = new BaseControls.ButtonEx();
            ((System.ComponentModel.ISupportInitialize)(this.picDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picImg)).BeginInit();
            this.SuspendLayout();
            // 
            // lblContent
            // 
            this.lblContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblContent.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblContent.Location = new System.Drawing.Point(31, 1);
            this.lblContent.Name = "lblContent";
            this.lblContent.Size = new System.Drawing.Size(150, 26);
            this.lblContent.TabIndex = 121;
            this.lblContent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picDown
            // 
            this.picDown.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.picDown.Image = global::WinFrmTalk.Properties.Resources.ic_arrow_down;
            this.picDown.Location = new System.Drawing.Point(183, 1);
            this.picDown.Name = "picDown";
            this.picDown.Size = new System.Drawing.Size(26, 26);
            this.picDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picDown.TabIndex = 122;
            this.picDown.TabStop = false;
            // 
            // picImg
            // 
            this.picImg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.picImg.Location = new System.Drawing.Point(1, 1);
            this.picImg.Name = "picImg";
            this.picImg.Size = new System.Drawing.Size(26, 26);
            this.picImg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picImg.TabIndex = 120;
            this.picImg.TabStop = false;
            // 
            // pnlBg
            // 
            this.pnlBg.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBg.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnlBg.EnterColor = System.Drawing.Color.White;
            this.pnlBg.FillColor = System.Drawing.Color.White;
            this.pnlBg.FrameColor = System.Drawing.Color.FromArgb(178, 178, 178);
            this.pnlBg.Location = new System.Drawing.Point(0, 0);
            this.pnlBg.Name = "pnlBg";
            this.pnlBg.Raduis = 3;
            this.pnlBg.Size = new System.Drawing.Size(210, 28);
            this.pnlBg.TabIndex = 123;
            // 
            // ImageComboBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.picDown);
            this.Controls.Add(this.lblContent);
            this.Controls.Add(this.picImg);
            this.Controls.Add(this.pnlBg);
            this.Name = "ImageComboBox";
            this.Size = new System.Drawing.Size(210, 28);
            this.Load += new System.EventHandler(this.ImageComboBox_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picImg)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        public System.Windows.Forms.Label lblContent;
        public BaseControls.ButtonEx pnlBg;
        public System.Windows.Forms.PictureBox picImg;
        public System.Windows.Forms.PictureBox picDown;
    }
}
