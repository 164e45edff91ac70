namespace WinFrmTalk.View
{
    partial class FrmInputText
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmInputText));
            this.txtContent = new WinFrmTalk.View.Common.NoPraseTextBox();
            this.err_tip = new WinFrmTalk.Controls.LabelEx();
            this.lblSubTitle = new System.Windows.Forms.Label();
            this.buttonEx1 = new BaseControls.ButtonEx();
            this.btnCancel = new BaseControls.ButtonEx();
            this.btnConfirm = new BaseControls.ButtonEx();
            this.buttonEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtContent
            // 
            this.txtContent.BackColor = System.Drawing.Color.White;
            this.txtContent.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtContent.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtContent.Location = new System.Drawing.Point(6, 6);
            this.txtContent.Multiline = true;
            this.txtContent.Name = "txtContent";
            this.txtContent.Size = new System.Drawing.Size(320, 86);
            this.txtContent.TabIndex = 10;
            this.txtContent.Text = " ";
            this.txtContent.TextChanged += new System.EventHandler(this.txtContent_TextChanged);
            this.txtContent.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxtContent_KeyDown);
            // 
            // err_tip
            // 
            this.err_tip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.err_tip.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.err_tip.ForeColor = System.Drawing.Color.Gray;
            this.err_tip.IsStroke = false;
            this.err_tip.Location = new System.Drawing.Point(285, 43);
            this.err_tip.Name = "err_tip";
            this.err_tip.Size = new System.Drawing.Size(64, 17);
            this.err_tip.TabIndex = 11;
            this.err_tip.Text = "11/21";
            this.err_tip.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSubTitle
            // 
            this.lblSubTitle.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblSubTitle.ForeColor = System.Drawing.Color.Gray;
            this.lblSubTitle.Location = new System.Drawing.Point(11, 38);
            this.lblSubTitle.Name = "lblSubTitle";
            this.lblSubTitle.Size = new System.Drawing.Size(338, 26);
            this.lblSubTitle.TabIndex = 14;
            this.lblSubTitle.Text = "输入原因";
            this.lblSubTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonEx1
            // 
            this.buttonEx1.BackColor = System.Drawing.Color.White;
            this.buttonEx1.Controls.Add(this.txtContent);
            this.buttonEx1.EnterColor = System.Drawing.Color.White;
            this.buttonEx1.FillColor = System.Drawing.Color.White;
            this.buttonEx1.FrameColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.buttonEx1.Location = new System.Drawing.Point(14, 68);
            this.buttonEx1.Name = "buttonEx1";
            this.buttonEx1.Raduis = 3;
            this.buttonEx1.Size = new System.Drawing.Size(332, 96);
            this.buttonEx1.TabIndex = 20;
            // 
            // btnCancel
            // 
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.EnterColor = System.Drawing.Color.FromArgb(236, 236, 236);
            this.btnCancel.FillColor = System.Drawing.Color.White;
            this.btnCancel.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(153, 153, 153);
            this.btnCancel.FrameColor = System.Drawing.Color.FromArgb(153, 153, 153);
            this.btnCancel.Location = new System.Drawing.Point(278, 182);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Raduis = 6;
            this.btnCancel.Size = new System.Drawing.Size(68, 26);
            this.btnCancel.TabIndex = 24;
            this.btnCancel.Text = "取消";
            this.btnCancel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnCancel_MouseClick);
            // 
            // btnConfirm
            // 
            this.btnConfirm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnConfirm.EnterColor = System.Drawing.Color.FromArgb(26, 173, 25);
            this.btnConfirm.FillColor = System.Drawing.Color.FromArgb(49, 201, 49);
            this.btnConfirm.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnConfirm.ForeColor = System.Drawing.Color.White;
            this.btnConfirm.FrameColor = System.Drawing.Color.FromArgb(49, 201, 49);
            this.btnConfirm.Location = new System.Drawing.Point(184, 182);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Raduis = 6;
            this.btnConfirm.Size = new System.Drawing.Size(68, 26);
            this.btnConfirm.TabIndex = 23;
            this.btnConfirm.Text = "确认";
            this.btnConfirm.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BtnConfirm_MouseClick);
            // 
            // FrmInputText
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(362, 226);
            this.Controls.Add(this.err_tip);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.buttonEx1);
            this.Controls.Add(this.lblSubTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmInputText";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "标题";
            this.Load += new System.EventHandler(this.FrmInputNumber_Load);
            this.buttonEx1.ResumeLayout(false);
            this.buttonEx1.PerformLayout();
            this.ResumeLayout(false);
        }

        private WinFrmTalk.Controls.LabelEx err_tip;
        private System.Windows.Forms.Label lblSubTitle;
        private WinFrmTalk.View.Common.NoPraseTextBox txtContent;
        private BaseControls.ButtonEx buttonEx1;
        private BaseControls.ButtonEx btnCancel;
        private BaseControls.ButtonEx btnConfirm;
    }
}
