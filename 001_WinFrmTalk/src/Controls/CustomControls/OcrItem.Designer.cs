namespace WinFrmTalk.Controls.CustomControls
{
    partial class OcrItem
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblText = new RichTextBoxLinks.RichTextBoxEx();
            this.SuspendLayout();
            // 
            // lblText
            // 
            this.lblText.BackColor = System.Drawing.Color.White;
            this.lblText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblText.DetectUrls = false;
            this.lblText.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblText.Location = new System.Drawing.Point(10, 6);
            this.lblText.MaximumSize = new System.Drawing.Size(230, 0);
            this.lblText.MinimumSize = new System.Drawing.Size(0, 26);
            this.lblText.Name = "lblText";
            this.lblText.ReadOnly = true;
            this.lblText.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.lblText.Size = new System.Drawing.Size(230, 26);
            this.lblText.TabIndex = 0;
            this.lblText.Text = "";
            // 
            // OcrItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblText);
            this.Name = "OcrItem";
            this.Size = new System.Drawing.Size(250, 38);
            this.MouseEnter += new System.EventHandler(this.OcrItem_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.OcrItem_MouseLeave);
            this.ResumeLayout(false);

        }

        #endregion
        private RichTextBoxLinks.RichTextBoxEx lblText;
    }
}
