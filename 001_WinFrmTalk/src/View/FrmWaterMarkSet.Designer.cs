namespace WinFrmTalk.View
{
    partial class FrmWaterMarkSet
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmWaterMarkSet));
            this.txtContent = new WinFrmTalk.View.Common.NoPraseTextBox();
            this.err_tip = new WinFrmTalk.Controls.LabelEx();
            this.lblSubTitle = new System.Windows.Forms.Label();
            this.buttonEx1 = new BaseControls.ButtonEx();
            this.btnConfirm = new BaseControls.ButtonEx();
            this.buttonEx2 = new BaseControls.ButtonEx();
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
            this.err_tip.Text = "0/15";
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
            this.lblSubTitle.Text = "聊天水印内容将会显示在对方聊天窗口中";
            this.lblSubTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonEx1
            // 
            this.buttonEx1.BackColor = System.Drawing.Color.White;
            this.buttonEx1.Controls.Add(this.txtContent);
            this.buttonEx1.EnterColor = System.Drawing.Color.White;
            this.buttonEx1.FillColor = System.Drawing.Color.White;
            this.buttonEx1.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.buttonEx1.Location = new System.Drawing.Point(14, 68);
            this.buttonEx1.Name = "buttonEx1";
            this.buttonEx1.Raduis = 3;
            this.buttonEx1.Size = new System.Drawing.Size(332, 96);
            this.buttonEx1.TabIndex = 20;
            // 
            // btnConfirm
            // 
            this.btnConfirm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnConfirm.EnterColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(173)))), ((int)(((byte)(25)))));
            this.btnConfirm.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(201)))), ((int)(((byte)(49)))));
            this.btnConfirm.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnConfirm.ForeColor = System.Drawing.Color.White;
            this.btnConfirm.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(201)))), ((int)(((byte)(49)))));
            this.btnConfirm.Location = new System.Drawing.Point(103, 182);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Raduis = 6;
            this.btnConfirm.Size = new System.Drawing.Size(68, 26);
            this.btnConfirm.TabIndex = 23;
            this.btnConfirm.Text = "确认";
            this.btnConfirm.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BtnConfirm_MouseClick);
            // 
            // buttonEx2
            // 
            this.buttonEx2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonEx2.EnterColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(173)))), ((int)(((byte)(25)))));
            this.buttonEx2.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(201)))), ((int)(((byte)(49)))));
            this.buttonEx2.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.buttonEx2.ForeColor = System.Drawing.Color.White;
            this.buttonEx2.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(201)))), ((int)(((byte)(49)))));
            this.buttonEx2.Location = new System.Drawing.Point(197, 182);
            this.buttonEx2.Name = "buttonEx2";
            this.buttonEx2.Raduis = 6;
            this.buttonEx2.Size = new System.Drawing.Size(68, 26);
            this.buttonEx2.TabIndex = 27;
            this.buttonEx2.Text = "预览水印";
            this.buttonEx2.Click += new System.EventHandler(this.buttonEx2_Click);
            // 
            // FrmWaterMarkSet
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(362, 226);
            this.Controls.Add(this.buttonEx2);
            this.Controls.Add(this.err_tip);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.buttonEx1);
            this.Controls.Add(this.lblSubTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmWaterMarkSet";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "聊天水印";
            this.Load += new System.EventHandler(this.FrmInputNumber_Load);
            this.buttonEx1.ResumeLayout(false);
            this.buttonEx1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private BaseControls.ButtonEx btnConfirm;
        private Controls.LabelEx err_tip;
        private System.Windows.Forms.Label lblSubTitle;
        private View.Common.NoPraseTextBox txtContent;
        private BaseControls.ButtonEx buttonEx1;
        private BaseControls.ButtonEx buttonEx2;
    }
}
