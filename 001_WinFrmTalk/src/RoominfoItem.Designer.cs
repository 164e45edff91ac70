namespace WinFrmTalk
{
    partial class RoominfoItem
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblcretetime;
        private BaseControls.ButtonEx lblrole;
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
            this.lblcretetime = new System.Windows.Forms.Label();
            this.lblrole = new BaseControls.ButtonEx();
            ((System.ComponentModel.ISupportInitialize)(this.pic_head)).BeginInit();
            this.SuspendLayout();
            // 
            // lab_name
            // 
            this.lab_name.AutoEllipsis = true;
            this.lab_name.AutoSize = false;
            this.lab_name.ForeColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.lab_name.Location = new System.Drawing.Point(21, 60);
            this.lab_name.Size = new System.Drawing.Size(72, 20);
            this.lab_name.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pic_head
            // 
            this.pic_head.Location = new System.Drawing.Point(35, 10);
            this.pic_head.Size = new System.Drawing.Size(44, 44);
            // 
            // lblcretetime
            // 
            this.lblcretetime.AutoEllipsis = true;
            this.lblcretetime.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblcretetime.ForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.lblcretetime.Location = new System.Drawing.Point(2, 111);
            this.lblcretetime.Name = "lblcretetime";
            this.lblcretetime.Size = new System.Drawing.Size(110, 18);
            this.lblcretetime.TabIndex = 2;
            this.lblcretetime.Text = "NULL";
            this.lblcretetime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblcretetime.UseMnemonic = false;
            // 
            // lblrole
            // 
            this.lblrole.EnterColor = System.Drawing.Color.Empty;
            this.lblrole.FillColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.lblrole.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblrole.ForeColor = System.Drawing.Color.FromArgb(239, 140, 53);
            this.lblrole.FrameColor = System.Drawing.Color.FromArgb(233, 248, 236);
            this.lblrole.Location = new System.Drawing.Point(5, 83);
            this.lblrole.Name = "lblrole";
            this.lblrole.Raduis = 18;
            this.lblrole.Size = new System.Drawing.Size(106, 21);
            this.lblrole.TabIndex = 3;
            this.lblrole.Text = "Invisible Man";
            // 
            // RoominfoItem
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblrole);
            this.Controls.Add(this.lblcretetime);
            this.Margin = new System.Windows.Forms.Padding(0, 0, 12, 12);
            this.Name = "RoominfoItem";
            this.Size = new System.Drawing.Size(114, 136);
            this.Controls.SetChildIndex(this.lblcretetime, 0);
            this.Controls.SetChildIndex(this.lab_name, 0);
            this.Controls.SetChildIndex(this.pic_head, 0);
            this.Controls.SetChildIndex(this.lblrole, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pic_head)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
