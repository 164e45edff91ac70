namespace WinFrmTalk.Controls.CustomControls
{
    partial class USEGroupHead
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
            this.btnMore = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // btnMore
            // 
            this.btnMore.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMore.ForeColor = System.Drawing.SystemColors.GrayText;
            this.btnMore.Location = new System.Drawing.Point(0, 105);
            this.btnMore.Name = "btnMore";
            this.btnMore.Size = new System.Drawing.Size(250, 20);
            this.btnMore.TabIndex = 0;
            this.btnMore.Text = "查看更多群成员";
            this.btnMore.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnMore.Click += new System.EventHandler(this.btnMore_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.Location = new System.Drawing.Point(12, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(225, 100);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // USEGroupHead
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.btnMore);
            this.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.Name = "USEGroupHead";
            this.Size = new System.Drawing.Size(250, 127);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label btnMore;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    }
}
