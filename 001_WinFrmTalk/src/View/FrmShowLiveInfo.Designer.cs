using System.Drawing;
using System.Windows.Forms;
namespace WinFrmTalk.View
{
    partial class FrmShowLiveInfo
    {
        private System.Windows.Forms.AvatarViewx picRoom;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblNotice;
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
        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmShowLiveInfo));
            this.picRoom = new System.Windows.Forms.AvatarViewx();
            this.lblName = new System.Windows.Forms.Label();
            this.lblNotice = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picRoom)).BeginInit();
            this.SuspendLayout();
            // 
            // picRoom
            // 
            this.picRoom.Anchor = AnchorStyles.None;
            this.picRoom.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picRoom.Location = new System.Drawing.Point(125, 40);
            this.picRoom.Name = "picRoom";
            this.picRoom.Size = new System.Drawing.Size(70, 70);
            this.picRoom.TabIndex = 6;
            this.picRoom.TabStop = false;
            // 
            // lblName
            // 
            this.lblName.BackColor = Color.WhiteSmoke;
            this.lblName.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblName.Location = new System.Drawing.Point(70, 130);
            this.lblName.Name = "lblName";
            this.lblName.Padding = new System.Windows.Forms.Padding(10,0,0,0);
            this.lblName.Size = new System.Drawing.Size(180, 23);
            this.lblName.TabIndex = 7;
            this.lblName.Text = "直播间名称";
            this.lblName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblNotice
            // 
            this.lblNotice.BackColor = Color.WhiteSmoke;
            this.lblNotice.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblNotice.Location = new System.Drawing.Point(70, 175);
            this.lblNotice.Name = "lblNotice";
            this.lblNotice.Padding = new System.Windows.Forms.Padding(10, 5, 0, 0);
            this.lblNotice.Size = new System.Drawing.Size(180, 94);
            this.lblNotice.TabIndex = 8;
            this.lblNotice.Text = "直播间公告";
            // 
            // FrmShowLiveInfo
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(320, 334);
            this.Controls.Add(this.lblNotice);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.picRoom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmShowLiveInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "直播间详情";
            this.TitleNeed = false;
            ((System.ComponentModel.ISupportInitialize)(this.picRoom)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
