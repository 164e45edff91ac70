namespace WinFrmTalk.Controls.SystemControls
{
    partial class RadioButtonx
    {
        private System.Windows.Forms.PictureBox btnClose;
        private System.Windows.Forms.Label textBox;

        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.PictureBox();
            this.textBox = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Image = global::WinFrmTalk.Properties.Resources.ic_radio_check;
            this.btnClose.Location = new System.Drawing.Point(0, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(14, 14);
            this.btnClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btnClose.TabIndex = 9;
            this.btnClose.TabStop = false;
            // 
            // textBox
            // 
            this.textBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.textBox.ForeColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.textBox.Location = new System.Drawing.Point(16, 0);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(75, 20);
            this.textBox.TabIndex = 10;
            this.textBox.Text = "label1";
            // 
            // RadioButtonx
            // 
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.textBox);
            this.Name = "RadioButtonx";
            this.Size = new System.Drawing.Size(95, 20);
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
