namespace WinFrmTalk.View
{
    partial class FrmRedpacketList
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmRedpacketList));
            this.xListView1 = new TestListView.SuperListView();
            this.lblNotread = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // xListView1
            // 
            this.xListView1.BackColor = System.Drawing.SystemColors.Control;
            this.xListView1.Location = new System.Drawing.Point(7, 61);
            this.xListView1.Name = "xListView1";
            this.xListView1.ScrollBarWidth = 10;
            this.xListView1.Size = new System.Drawing.Size(462, 352);
            this.xListView1.TabIndex = 6;
            // 
            // lblNotread
            // 
            this.lblNotread.AutoSize = true;
            this.lblNotread.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblNotread.ForeColor = System.Drawing.Color.FromArgb(153, 153, 153);
            this.lblNotread.Location = new System.Drawing.Point(413, 28);
            this.lblNotread.Name = "lblNotread";
            this.lblNotread.Size = new System.Drawing.Size(56, 17);
            this.lblNotread.TabIndex = 11;
            this.lblNotread.Text = "一键领取";
            this.lblNotread.Click += new System.EventHandler(this.lblNotread_Click);
            // 
            // FrmRedpacketList
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(476, 420);
            this.Controls.Add(this.lblNotread);
            this.Controls.Add(this.xListView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmRedpacketList";
            this.Radius = 4;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "红包列表";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private TestListView.SuperListView xListView1;
        private System.Windows.Forms.Label lblNotread;
    }
}
