namespace WinFrmTalk.Meeting
{
    partial class MeetInviterListLayout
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.xListView1 = new TestListView.SuperListView();
            this.SuspendLayout();
            // 
            // xListView1
            // 
            this.xListView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.xListView1.Location = new System.Drawing.Point(0, 0);
            this.xListView1.Name = "xListView1";
            this.xListView1.NoMouseMove = false;
            this.xListView1.ScrollBarWidth = 10;
            this.xListView1.Size = new System.Drawing.Size(286, 580);
            this.xListView1.TabIndex = 166;
            // 
            // MeetInviterListLayout
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.xListView1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MeetInviterListLayout";
            this.Size = new System.Drawing.Size(286, 580);
            this.ResumeLayout(false);

        }

        #endregion

        private TestListView.SuperListView xListView1;
    }
}
