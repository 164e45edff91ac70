namespace WinFrmTalk.Controls.CustomControls.ItemControl
{
    partial class AddressListItem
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

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.pic_head = new System.Windows.Forms.AvatarViewx();
            this.lblNickName = new System.Windows.Forms.Label();
            this.pnlNickName = new System.Windows.Forms.Panel();
            this.checkRecBoxEx1 = new CheckRecBoxEx();
            this.lblRemarkName = new System.Windows.Forms.Label();
            this.pnlRemarkName = new System.Windows.Forms.Panel();
            this.txtRemarkName = new System.Windows.Forms.TextBox();
            this.lblLimit = new System.Windows.Forms.Label();
            this.pnlLimit = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pic_head)).BeginInit();
            this.pnlNickName.SuspendLayout();
            this.pnlRemarkName.SuspendLayout();
            this.pnlLimit.SuspendLayout();
            this.SuspendLayout();
            // 
            // pic_head
            // 
            this.pic_head.Location = new System.Drawing.Point(34, 10);
            this.pic_head.Name = "pic_head";
            this.pic_head.Size = new System.Drawing.Size(30, 30);
            this.pic_head.TabIndex = 1;
            this.pic_head.TabStop = false;
            this.pic_head.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Parent_MouseClick);
            this.pic_head.MouseEnter += new System.EventHandler(this.Parent_MouseEnter);
            this.pic_head.MouseLeave += new System.EventHandler(this.Parent_MouseLeave);
            // 
            // lblNickName
            // 
            this.lblNickName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNickName.AutoEllipsis = true;
            this.lblNickName.BackColor = System.Drawing.Color.Transparent;
            this.lblNickName.Font = new System.Drawing.Font("微软雅黑", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblNickName.Location = new System.Drawing.Point(77, 15);
            this.lblNickName.Name = "lblNickName";
            this.lblNickName.Size = new System.Drawing.Size(90, 20);
            this.lblNickName.TabIndex = 2;
            this.lblNickName.Text = "label1";
            this.lblNickName.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Parent_MouseClick);
            this.lblNickName.MouseEnter += new System.EventHandler(this.Parent_MouseEnter);
            this.lblNickName.MouseLeave += new System.EventHandler(this.Parent_MouseLeave);
            // 
            // pnlNickName
            // 
            this.pnlNickName.BackColor = System.Drawing.Color.Transparent;
            this.pnlNickName.Controls.Add(this.checkRecBoxEx1);
            this.pnlNickName.Controls.Add(this.lblNickName);
            this.pnlNickName.Controls.Add(this.pic_head);
            this.pnlNickName.Location = new System.Drawing.Point(26, 0);
            this.pnlNickName.Name = "pnlNickName";
            this.pnlNickName.Size = new System.Drawing.Size(170, 50);
            this.pnlNickName.TabIndex = 3;
            this.pnlNickName.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Parent_MouseClick);
            this.pnlNickName.MouseEnter += new System.EventHandler(this.Parent_MouseEnter);
            this.pnlNickName.MouseLeave += new System.EventHandler(this.Parent_MouseLeave);
            // 
            // checkRecBoxEx1
            // 
            this.checkRecBoxEx1.BackColor = System.Drawing.Color.Transparent;
            this.checkRecBoxEx1.BaseColor = System.Drawing.Color.FromArgb(26, 173, 25);
            this.checkRecBoxEx1.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.checkRecBoxEx1.DefaultCheckButtonWidth = 16;
            this.checkRecBoxEx1.DownBack = null;
            this.checkRecBoxEx1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkRecBoxEx1.Location = new System.Drawing.Point(0, 16);
            this.checkRecBoxEx1.MouseBack = null;
            this.checkRecBoxEx1.Name = "checkRecBoxEx1";
            this.checkRecBoxEx1.NormlBack = null;
            this.checkRecBoxEx1.SelectedDownBack = null;
            this.checkRecBoxEx1.SelectedMouseBack = null;
            this.checkRecBoxEx1.SelectedNormlBack = null;
            this.checkRecBoxEx1.Size = new System.Drawing.Size(18, 18);
            this.checkRecBoxEx1.TabIndex = 5;
            this.checkRecBoxEx1.UseVisualStyleBackColor = false;
            this.checkRecBoxEx1.Click += new System.EventHandler(this.checkRecBoxEx1_Click);
            this.checkRecBoxEx1.MouseEnter += new System.EventHandler(this.Parent_MouseEnter);
            this.checkRecBoxEx1.MouseLeave += new System.EventHandler(this.Parent_MouseLeave);
            // 
            // lblRemarkName
            // 
            this.lblRemarkName.AutoEllipsis = true;
            this.lblRemarkName.BackColor = System.Drawing.Color.Transparent;
            this.lblRemarkName.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.lblRemarkName.Font = new System.Drawing.Font("微软雅黑", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblRemarkName.ForeColor = System.Drawing.Color.FromArgb(185, 185, 185);
            this.lblRemarkName.Location = new System.Drawing.Point(0, 0);
            this.lblRemarkName.Margin = new System.Windows.Forms.Padding(0);
            this.lblRemarkName.Name = "lblRemarkName";
            this.lblRemarkName.Padding = new System.Windows.Forms.Padding(0, 15, 0, 15);
            this.lblRemarkName.Size = new System.Drawing.Size(155, 50);
            this.lblRemarkName.TabIndex = 4;
            this.lblRemarkName.Text = "添加备注";
            this.lblRemarkName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblRemarkName.UseMnemonic = false;
            this.lblRemarkName.Visible = false;
            this.lblRemarkName.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lblRemarkName_MouseClick);
            this.lblRemarkName.MouseEnter += new System.EventHandler(this.btnRemarkName_MouseEnter);
            this.lblRemarkName.MouseLeave += new System.EventHandler(this.btnRemarkName_MouseLeave);
            // 
            // pnlRemarkName
            // 
            this.pnlRemarkName.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pnlRemarkName.Controls.Add(this.lblRemarkName);
            this.pnlRemarkName.Controls.Add(this.txtRemarkName);
            this.pnlRemarkName.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.pnlRemarkName.Location = new System.Drawing.Point(215, 0);
            this.pnlRemarkName.Margin = new System.Windows.Forms.Padding(0);
            this.pnlRemarkName.Name = "pnlRemarkName";
            this.pnlRemarkName.Size = new System.Drawing.Size(155, 50);
            this.pnlRemarkName.TabIndex = 8;
            this.pnlRemarkName.MouseEnter += new System.EventHandler(this.btnRemarkName_MouseEnter);
            this.pnlRemarkName.MouseLeave += new System.EventHandler(this.Parent_MouseLeave);
            // 
            // txtRemarkName
            // 
            this.txtRemarkName.BackColor = System.Drawing.Color.White;
            this.txtRemarkName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtRemarkName.Font = new System.Drawing.Font("微软雅黑", 11.25F);
            this.txtRemarkName.ForeColor = System.Drawing.Color.FromArgb(185, 185, 185);
            this.txtRemarkName.Location = new System.Drawing.Point(4, 15);
            this.txtRemarkName.Margin = new System.Windows.Forms.Padding(0, 15, 0, 15);
            this.txtRemarkName.MaxLength = 50;
            this.txtRemarkName.Multiline = false;
            this.txtRemarkName.Name = "txtRemarkName";
            this.txtRemarkName.Size = new System.Drawing.Size(155, 20);
            this.txtRemarkName.TabIndex = 6;
            this.txtRemarkName.Text = "";
            this.txtRemarkName.Visible = false;
            this.txtRemarkName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRemarkName_KeyPress);
            this.txtRemarkName.MouseEnter += new System.EventHandler(this.Parent_MouseEnter);
            this.txtRemarkName.MouseLeave += new System.EventHandler(this.Parent_MouseLeave);
            // 
            // lblLimit
            // 
            this.lblLimit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLimit.AutoEllipsis = true;
            this.lblLimit.BackColor = System.Drawing.Color.Transparent;
            this.lblLimit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblLimit.Font = new System.Drawing.Font("微软雅黑", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblLimit.ForeColor = System.Drawing.Color.FromArgb(185, 185, 185);
            this.lblLimit.Location = new System.Drawing.Point(0, 0);
            this.lblLimit.Name = "lblLimit";
            this.lblLimit.Size = new System.Drawing.Size(155, 50);
            this.lblLimit.TabIndex = 5;
            this.lblLimit.Text = "修改权限";
            this.lblLimit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblLimit.Visible = false;
            this.lblLimit.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lblLimit_MouseClick);
            this.lblLimit.MouseEnter += new System.EventHandler(this.btnLimit_MouseEnter);
            this.lblLimit.MouseLeave += new System.EventHandler(this.btnLimit_MouseLeave);
            // 
            // pnlLimit
            // 
            this.pnlLimit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlLimit.BackColor = System.Drawing.Color.Transparent;
            this.pnlLimit.Controls.Add(this.lblLimit);
            this.pnlLimit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlLimit.Location = new System.Drawing.Point(385, 0);
            this.pnlLimit.Name = "pnlLimit";
            this.pnlLimit.Size = new System.Drawing.Size(155, 50);
            this.pnlLimit.TabIndex = 7;
            this.pnlLimit.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lblLimit_MouseClick);
            this.pnlLimit.MouseEnter += new System.EventHandler(this.btnLimit_MouseEnter);
            this.pnlLimit.MouseLeave += new System.EventHandler(this.Parent_MouseLeave);
            // 
            // AddressListItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlRemarkName);
            this.Controls.Add(this.pnlLimit);
            this.Controls.Add(this.pnlNickName);
            this.Name = "AddressListItem";
            this.Size = new System.Drawing.Size(600, 50);
            this.SizeChanged += new System.EventHandler(this.AddressListItem_SizeChanged);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.AddressListItem_MouseClick);
            this.MouseEnter += new System.EventHandler(this.AddressListItem_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.AddressListItem_MouseLeave);
            ((System.ComponentModel.ISupportInitialize)(this.pic_head)).EndInit();
            this.pnlNickName.ResumeLayout(false);
            this.pnlRemarkName.ResumeLayout(false);
            this.pnlLimit.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.AvatarViewx pic_head;
        private System.Windows.Forms.Label lblNickName;
        private System.Windows.Forms.Panel pnlNickName;
        private System.Windows.Forms.Label lblRemarkName;
        private System.Windows.Forms.TextBox txtRemarkName;
        private System.Windows.Forms.Panel pnlRemarkName;
        private CheckRecBoxEx checkRecBoxEx1;
        private System.Windows.Forms.Label lblLimit;
        private System.Windows.Forms.Panel pnlLimit;
    }
}
