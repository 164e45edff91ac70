using System.Windows.Forms;

namespace WinFrmTalk.Controls.CustomControls
{
    public partial class NodeFriend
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

        private void InitializeComponent()
        {
            this.lbltext = new System.Windows.Forms.Label();
            this.pic_ex = new System.Windows.Forms.PictureBox();
            this.ivHead = new System.Windows.Forms.AvatarViewx();
            this.ivCheck = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pic_ex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ivHead)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ivCheck)).BeginInit();
            this.SuspendLayout();
            // 
            // lbltext
            // 
            this.lbltext.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbltext.AutoEllipsis = true;
            this.lbltext.AutoSize = true;
            this.lbltext.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lbltext.Location = new System.Drawing.Point(33, 7);
            this.lbltext.MaximumSize = new System.Drawing.Size(180, 17);
            this.lbltext.Name = "lbltext";
            this.lbltext.Size = new System.Drawing.Size(43, 17);
            this.lbltext.TabIndex = 1;
            this.lbltext.Text = "label1";
            this.lbltext.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbltext.UseMnemonic = false;
            this.lbltext.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Parent_MouseClick);
            this.lbltext.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Parent_MouseDown);
            this.lbltext.MouseEnter += new System.EventHandler(this.Parent_MouseEnter);
            this.lbltext.MouseLeave += new System.EventHandler(this.Parent_MouseLeave);
            // 
            // pic_ex
            // 
            this.pic_ex.Image = global::WinFrmTalk.Properties.Resources.ec;
            this.pic_ex.Location = new System.Drawing.Point(13, 7);
            this.pic_ex.Name = "pic_ex";
            this.pic_ex.Size = new System.Drawing.Size(15, 15);
            this.pic_ex.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_ex.TabIndex = 0;
            this.pic_ex.TabStop = false;
            this.pic_ex.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Parent_MouseClick);
            this.pic_ex.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Parent_MouseDown);
            this.pic_ex.MouseEnter += new System.EventHandler(this.Parent_MouseEnter);
            this.pic_ex.MouseLeave += new System.EventHandler(this.Parent_MouseLeave);
            // 
            // ivHead
            // 
            this.ivHead.ErrorImage = null;
            this.ivHead.InitialImage = null;
            this.ivHead.Location = new System.Drawing.Point(10, 3);
            this.ivHead.Name = "ivHead";
            this.ivHead.Size = new System.Drawing.Size(24, 24);
            this.ivHead.TabIndex = 2;
            this.ivHead.TabStop = false;
            // 
            // ivCheck
            // 
            this.ivCheck.Image = global::WinFrmTalk.Properties.Resources.ic_radio_normal;
            this.ivCheck.Location = new System.Drawing.Point(250, 6);
            this.ivCheck.Name = "ivCheck";
            this.ivCheck.Size = new System.Drawing.Size(18, 18);
            this.ivCheck.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ivCheck.TabIndex = 3;
            this.ivCheck.TabStop = false;
            this.ivCheck.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Parent_MouseClick);
            this.ivCheck.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Parent_MouseDown);
            this.ivCheck.MouseEnter += new System.EventHandler(this.Parent_MouseEnter);
            this.ivCheck.MouseLeave += new System.EventHandler(this.Parent_MouseLeave);
            // 
            // NodeFriend
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.ivCheck);
            this.Controls.Add(this.ivHead);
            this.Controls.Add(this.pic_ex);
            this.Controls.Add(this.lbltext);
            this.MaximumSize = new System.Drawing.Size(276, 30);
            this.Name = "NodeFriend";
            this.Size = new System.Drawing.Size(276, 30);
            this.MouseEnter += new System.EventHandler(this.FriendItem_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.FriendItem_MouseLeave);
            ((System.ComponentModel.ISupportInitialize)(this.pic_ex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ivHead)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ivCheck)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private PictureBox pic_ex;
        private Label lbltext;
        private AvatarViewx ivHead;
        private PictureBox ivCheck;
    }
}
