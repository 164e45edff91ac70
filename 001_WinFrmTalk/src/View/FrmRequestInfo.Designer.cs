namespace WinFrmTalk.View
{
    partial class FrmRequestInfo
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.userRequestItem11 = new WinFrmTalk.Controls.CustomControls.UserRequestItem();
            this.userRequestItem10 = new WinFrmTalk.Controls.CustomControls.UserRequestItem();
            this.userRequestItem9 = new WinFrmTalk.Controls.CustomControls.UserRequestItem();
            this.userRequestItem8 = new WinFrmTalk.Controls.CustomControls.UserRequestItem();
            this.userRequestItem7 = new WinFrmTalk.Controls.CustomControls.UserRequestItem();
            this.userRequestItem6 = new WinFrmTalk.Controls.CustomControls.UserRequestItem();
            this.userRequestItem5 = new WinFrmTalk.Controls.CustomControls.UserRequestItem();
            this.userRequestItem4 = new WinFrmTalk.Controls.CustomControls.UserRequestItem();
            this.userRequestItem3 = new WinFrmTalk.Controls.CustomControls.UserRequestItem();
            this.userRequestItem2 = new WinFrmTalk.Controls.CustomControls.UserRequestItem();
            this.userRequestItem1 = new WinFrmTalk.Controls.CustomControls.UserRequestItem();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.userRequestItem11);
            this.panel1.Controls.Add(this.userRequestItem10);
            this.panel1.Controls.Add(this.userRequestItem9);
            this.panel1.Controls.Add(this.userRequestItem8);
            this.panel1.Controls.Add(this.userRequestItem7);
            this.panel1.Controls.Add(this.userRequestItem6);
            this.panel1.Controls.Add(this.userRequestItem5);
            this.panel1.Controls.Add(this.userRequestItem4);
            this.panel1.Controls.Add(this.userRequestItem3);
            this.panel1.Controls.Add(this.userRequestItem2);
            this.panel1.Controls.Add(this.userRequestItem1);
            this.panel1.Location = new System.Drawing.Point(0, 83);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(481, 420);
            this.panel1.TabIndex = 6;
            // 
            // userRequestItem11
            // 
            this.userRequestItem11.BackColor = System.Drawing.Color.White;
            this.userRequestItem11.Cursor = System.Windows.Forms.Cursors.Default;
            this.userRequestItem11.Location = new System.Drawing.Point(0, 380);
            this.userRequestItem11.Margin = new System.Windows.Forms.Padding(0);
            this.userRequestItem11.Name = "userRequestItem11";
            this.userRequestItem11.ReasonId = "150";
            this.userRequestItem11.Size = new System.Drawing.Size(480, 36);
            this.userRequestItem11.TabIndex = 11;
            this.userRequestItem11.Tag = "11";
            this.userRequestItem11.TipText = "发布仿冒品信息";
            this.userRequestItem11.MouseClick += new System.Windows.Forms.MouseEventHandler(this.userRequestItem_MouseClick);
            // 
            // userRequestItem10
            // 
            this.userRequestItem10.BackColor = System.Drawing.Color.White;
            this.userRequestItem10.Cursor = System.Windows.Forms.Cursors.Default;
            this.userRequestItem10.Location = new System.Drawing.Point(0, 342);
            this.userRequestItem10.Margin = new System.Windows.Forms.Padding(0);
            this.userRequestItem10.Name = "userRequestItem10";
            this.userRequestItem10.ReasonId = "140";
            this.userRequestItem10.Size = new System.Drawing.Size(480, 36);
            this.userRequestItem10.TabIndex = 10;
            this.userRequestItem10.Tag = "10";
            this.userRequestItem10.TipText = "存在侵权行为";
            this.userRequestItem10.MouseClick += new System.Windows.Forms.MouseEventHandler(this.userRequestItem_MouseClick);
            // 
            // userRequestItem9
            // 
            this.userRequestItem9.BackColor = System.Drawing.Color.White;
            this.userRequestItem9.Cursor = System.Windows.Forms.Cursors.Default;
            this.userRequestItem9.Location = new System.Drawing.Point(0, 304);
            this.userRequestItem9.Margin = new System.Windows.Forms.Padding(0);
            this.userRequestItem9.Name = "userRequestItem9";
            this.userRequestItem9.ReasonId = "130";
            this.userRequestItem9.Size = new System.Drawing.Size(480, 36);
            this.userRequestItem9.TabIndex = 9;
            this.userRequestItem9.Tag = "9";
            this.userRequestItem9.TipText = "此账号可能被盗用";
            this.userRequestItem9.MouseClick += new System.Windows.Forms.MouseEventHandler(this.userRequestItem_MouseClick);
            // 
            // userRequestItem8
            // 
            this.userRequestItem8.BackColor = System.Drawing.Color.White;
            this.userRequestItem8.Cursor = System.Windows.Forms.Cursors.Default;
            this.userRequestItem8.Location = new System.Drawing.Point(0, 266);
            this.userRequestItem8.Margin = new System.Windows.Forms.Padding(0);
            this.userRequestItem8.Name = "userRequestItem8";
            this.userRequestItem8.ReasonId = "120";
            this.userRequestItem8.Size = new System.Drawing.Size(480, 36);
            this.userRequestItem8.TabIndex = 8;
            this.userRequestItem8.Tag = "8";
            this.userRequestItem8.TipText = "存在欺诈骗钱行为";
            this.userRequestItem8.MouseClick += new System.Windows.Forms.MouseEventHandler(this.userRequestItem_MouseClick);
            // 
            // userRequestItem7
            // 
            this.userRequestItem7.BackColor = System.Drawing.Color.White;
            this.userRequestItem7.Cursor = System.Windows.Forms.Cursors.Default;
            this.userRequestItem7.Location = new System.Drawing.Point(0, 228);
            this.userRequestItem7.Margin = new System.Windows.Forms.Padding(0);
            this.userRequestItem7.Name = "userRequestItem7";
            this.userRequestItem7.ReasonId = "106";
            this.userRequestItem7.Size = new System.Drawing.Size(480, 36);
            this.userRequestItem7.TabIndex = 7;
            this.userRequestItem7.Tag = "7";
            this.userRequestItem7.TipText = "发布其他违规内容对我造成骚扰";
            this.userRequestItem7.MouseClick += new System.Windows.Forms.MouseEventHandler(this.userRequestItem_MouseClick);
            // 
            // userRequestItem6
            // 
            this.userRequestItem6.BackColor = System.Drawing.Color.White;
            this.userRequestItem6.Cursor = System.Windows.Forms.Cursors.Default;
            this.userRequestItem6.Location = new System.Drawing.Point(0, 190);
            this.userRequestItem6.Margin = new System.Windows.Forms.Padding(0);
            this.userRequestItem6.Name = "userRequestItem6";
            this.userRequestItem6.ReasonId = "105";
            this.userRequestItem6.Size = new System.Drawing.Size(480, 36);
            this.userRequestItem6.TabIndex = 6;
            this.userRequestItem6.Tag = "6";
            this.userRequestItem6.TipText = "发布暴恐血腥内容对我造成骚扰";
            this.userRequestItem6.MouseClick += new System.Windows.Forms.MouseEventHandler(this.userRequestItem_MouseClick);
            // 
            // userRequestItem5
            // 
            this.userRequestItem5.BackColor = System.Drawing.Color.White;
            this.userRequestItem5.Cursor = System.Windows.Forms.Cursors.Default;
            this.userRequestItem5.Location = new System.Drawing.Point(0, 152);
            this.userRequestItem5.Margin = new System.Windows.Forms.Padding(0);
            this.userRequestItem5.Name = "userRequestItem5";
            this.userRequestItem5.ReasonId = "104";
            this.userRequestItem5.Size = new System.Drawing.Size(480, 36);
            this.userRequestItem5.TabIndex = 5;
            this.userRequestItem5.Tag = "5";
            this.userRequestItem5.TipText = "发布政治造谣内容对我造成骚扰";
            this.userRequestItem5.MouseClick += new System.Windows.Forms.MouseEventHandler(this.userRequestItem_MouseClick);
            // 
            // userRequestItem4
            // 
            this.userRequestItem4.BackColor = System.Drawing.Color.White;
            this.userRequestItem4.Cursor = System.Windows.Forms.Cursors.Default;
            this.userRequestItem4.Location = new System.Drawing.Point(0, 114);
            this.userRequestItem4.Margin = new System.Windows.Forms.Padding(0);
            this.userRequestItem4.Name = "userRequestItem4";
            this.userRequestItem4.ReasonId = "103";
            this.userRequestItem4.Size = new System.Drawing.Size(480, 36);
            this.userRequestItem4.TabIndex = 4;
            this.userRequestItem4.Tag = "4";
            this.userRequestItem4.TipText = "发布赌博内容对我造成骚扰";
            this.userRequestItem4.MouseClick += new System.Windows.Forms.MouseEventHandler(this.userRequestItem_MouseClick);
            // 
            // userRequestItem3
            // 
            this.userRequestItem3.BackColor = System.Drawing.Color.White;
            this.userRequestItem3.Cursor = System.Windows.Forms.Cursors.Default;
            this.userRequestItem3.Location = new System.Drawing.Point(0, 76);
            this.userRequestItem3.Name = "userRequestItem3";
            this.userRequestItem3.ReasonId = "102";
            this.userRequestItem3.Size = new System.Drawing.Size(480, 36);
            this.userRequestItem3.TabIndex = 3;
            this.userRequestItem3.Tag = "3";
            this.userRequestItem3.TipText = "发布违法违禁内容对我造成骚扰";
            this.userRequestItem3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.userRequestItem_MouseClick);
            // 
            // userRequestItem2
            // 
            this.userRequestItem2.BackColor = System.Drawing.Color.White;
            this.userRequestItem2.Cursor = System.Windows.Forms.Cursors.Default;
            this.userRequestItem2.Location = new System.Drawing.Point(0, 38);
            this.userRequestItem2.Name = "userRequestItem2";
            this.userRequestItem2.ReasonId = "101";
            this.userRequestItem2.Size = new System.Drawing.Size(480, 36);
            this.userRequestItem2.TabIndex = 2;
            this.userRequestItem2.Tag = "2";
            this.userRequestItem2.TipText = "发布色情内容对我造成骚扰";
            this.userRequestItem2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.userRequestItem_MouseClick);
            // 
            // userRequestItem1
            // 
            this.userRequestItem1.BackColor = System.Drawing.Color.White;
            this.userRequestItem1.Cursor = System.Windows.Forms.Cursors.Default;
            this.userRequestItem1.Location = new System.Drawing.Point(0, 0);
            this.userRequestItem1.Name = "userRequestItem1";
            this.userRequestItem1.ReasonId = "100";
            this.userRequestItem1.Size = new System.Drawing.Size(480, 36);
            this.userRequestItem1.TabIndex = 1;
            this.userRequestItem1.Tag = "1";
            this.userRequestItem1.TipText = "发布不适当内容对我造成骚扰";
            this.userRequestItem1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.userRequestItem_MouseClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.label1.Location = new System.Drawing.Point(228, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 17);
            this.label1.TabIndex = 12;
            this.label1.Text = "投诉";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.label2.Location = new System.Drawing.Point(18, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 17);
            this.label2.TabIndex = 13;
            this.label2.Text = "投诉理由";
            // 
            // FrmRequestInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.ClientSize = new System.Drawing.Size(480, 558);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmRequestInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "投诉";
            this.TitleNeed = false;
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private Controls.CustomControls.UserRequestItem userRequestItem11;
        private Controls.CustomControls.UserRequestItem userRequestItem10;
        private Controls.CustomControls.UserRequestItem userRequestItem9;
        private Controls.CustomControls.UserRequestItem userRequestItem8;
        private Controls.CustomControls.UserRequestItem userRequestItem7;
        private Controls.CustomControls.UserRequestItem userRequestItem6;
        private Controls.CustomControls.UserRequestItem userRequestItem5;
        private Controls.CustomControls.UserRequestItem userRequestItem4;
        private Controls.CustomControls.UserRequestItem userRequestItem3;
        private Controls.CustomControls.UserRequestItem userRequestItem2;
        private Controls.CustomControls.UserRequestItem userRequestItem1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
    }
}
