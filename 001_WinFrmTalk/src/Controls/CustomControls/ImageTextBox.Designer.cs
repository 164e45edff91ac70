namespace WinFrmTalk.Controls.CustomControls
{
    partial class ImageTextBox
    {
        /// <summary>
        /// 必需的设计器变量。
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
         
       #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textbox = new WinFrmTalk.View.Common.NoPraseTextBox();
            this.pnlBg = new BaseControls.ButtonEx();
            this.picImg = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picImg)).BeginInit();
            this.SuspendLayout();
            // 
            // textbox
            // 
            this.textbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.textbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textbox.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.textbox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.textbox.Location = new System.Drawing.Point(30, 6);
            this.textbox.MaxLength = 15;
            this.textbox.Name = "textbox";
            this.textbox.Size = new System.Drawing.Size(170, 16);
            this.textbox.TabIndex = 1;
            this.textbox.TextChanged += new System.EventHandler(this.Textbox_TextChanged);
            this.textbox.Enter += new System.EventHandler(this.Textbox_Enter);
            this.textbox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textbox_KeyPress);
            this.textbox.Leave += new System.EventHandler(this.Textbox_Leave);
            // 
            // pnlBg
            // 
            this.pnlBg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.pnlBg.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnlBg.EnterColor = System.Drawing.Color.White;
            this.pnlBg.FillColor = System.Drawing.Color.White;
            this.pnlBg.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
            this.pnlBg.Location = new System.Drawing.Point(0, 0);
            this.pnlBg.Name = "pnlBg";
            this.pnlBg.Raduis = 3;
            this.pnlBg.Size = new System.Drawing.Size(210, 28);
            this.pnlBg.TabIndex = 116;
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
            // ImageTextBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.picImg);
            this.Controls.Add(this.textbox);
            this.Controls.Add(this.pnlBg);
            this.Name = "ImageTextBox";
            this.Size = new System.Drawing.Size(210, 28);
            this.Load += new System.EventHandler(this.ImageTextBox_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picImg)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private BaseControls.ButtonEx pnlBg;
        public View.Common.NoPraseTextBox textbox;
        private System.Windows.Forms.PictureBox picImg;
    }
}
