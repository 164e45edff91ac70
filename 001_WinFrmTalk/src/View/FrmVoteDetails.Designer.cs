using System.Windows.Forms;
using TestListView;
using WinFrmTalk.Controls;

namespace WinFrmTalk.View
{
    /// <summary>
    /// 投票详情
    /// </summary>
    partial class FrmVoteDetails
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private XScrollBar scroll_bar;
        private AvatarViewx pic_head;
        private Label lab_name;
        private Label tvTitle;
        private FlowLayoutPanel options;
        private Label tvOptionMode;
        private Label tvTotal;
        private Label tvTime;
        private Panel pl_group;
        private Panel pl_view;
        private PictureBox btnMore;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem btnResendVote;
        private ToolStripMenuItem btnDeleteVote;
        private ToolStripMenuItem btnStopVote;
        private ToolStripMenuItem btnVotePublic;
        public BaseControls.ButtonEx buttonEx1;
        private BaseControls.ButtonEx btnConfirm;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmVoteDetails));
            this.btnConfirm = new BaseControls.ButtonEx();
            this.scroll_bar = new TestListView.XScrollBar();
            this.pic_head = new System.Windows.Forms.AvatarViewx();
            this.lab_name = new System.Windows.Forms.Label();
            this.tvTitle = new System.Windows.Forms.Label();
            this.options = new System.Windows.Forms.FlowLayoutPanel();
            this.tvOptionMode = new System.Windows.Forms.Label();
            this.tvTotal = new System.Windows.Forms.Label();
            this.tvTime = new System.Windows.Forms.Label();
            this.pl_group = new System.Windows.Forms.Panel();
            this.pl_view = new System.Windows.Forms.Panel();
            this.buttonEx1 = new BaseControls.ButtonEx();
            this.btnMore = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnResendVote = new System.Windows.Forms.ToolStripMenuItem();
            this.btnDeleteVote = new System.Windows.Forms.ToolStripMenuItem();
            this.btnStopVote = new System.Windows.Forms.ToolStripMenuItem();
            this.btnVotePublic = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.pic_head)).BeginInit();
            this.pl_group.SuspendLayout();
            this.pl_view.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnMore)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnConfirm
            // 
            this.btnConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConfirm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnConfirm.EnterColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(173)))), ((int)(((byte)(25)))));
            this.btnConfirm.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(201)))), ((int)(((byte)(49)))));
            this.btnConfirm.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnConfirm.ForeColor = System.Drawing.Color.White;
            this.btnConfirm.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(201)))), ((int)(((byte)(49)))));
            this.btnConfirm.Location = new System.Drawing.Point(375, 430);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Raduis = 3;
            this.btnConfirm.Size = new System.Drawing.Size(92, 30);
            this.btnConfirm.TabIndex = 93;
            this.btnConfirm.Text = "立即投票";
            this.btnConfirm.Visible = false;
            this.btnConfirm.Click += new System.EventHandler(this.btnInviteFrds_Click);
            // 
            // scroll_bar
            // 
            this.scroll_bar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.scroll_bar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("scroll_bar.BackgroundImage")));
            this.scroll_bar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.scroll_bar.Location = new System.Drawing.Point(477, 42);
            this.scroll_bar.Name = "scroll_bar";
            this.scroll_bar.Size = new System.Drawing.Size(10, 378);
            this.scroll_bar.TabIndex = 118;
            this.scroll_bar.Visible = false;
            // 
            // pic_head
            // 
            this.pic_head.ErrorImage = null;
            this.pic_head.InitialImage = null;
            this.pic_head.Location = new System.Drawing.Point(20, 0);
            this.pic_head.Name = "pic_head";
            this.pic_head.Size = new System.Drawing.Size(46, 46);
            this.pic_head.TabIndex = 131;
            this.pic_head.TabStop = false;
            // 
            // lab_name
            // 
            this.lab_name.AutoEllipsis = true;
            this.lab_name.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lab_name.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(51)))));
            this.lab_name.Location = new System.Drawing.Point(72, 0);
            this.lab_name.Name = "lab_name";
            this.lab_name.Size = new System.Drawing.Size(314, 20);
            this.lab_name.TabIndex = 129;
            this.lab_name.Text = "张三";
            this.lab_name.UseMnemonic = false;
            // 
            // tvTitle
            // 
            this.tvTitle.AutoEllipsis = true;
            this.tvTitle.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tvTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(51)))));
            this.tvTitle.Location = new System.Drawing.Point(17, 58);
            this.tvTitle.Name = "tvTitle";
            this.tvTitle.Size = new System.Drawing.Size(443, 40);
            this.tvTitle.TabIndex = 132;
            this.tvTitle.Text = "周末去哪里搞活动";
            // 
            // options
            // 
            this.options.Location = new System.Drawing.Point(20, 143);
            this.options.Name = "options";
            this.options.Size = new System.Drawing.Size(447, 100);
            this.options.TabIndex = 134;
            // 
            // tvOptionMode
            // 
            this.tvOptionMode.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tvOptionMode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(151)))), ((int)(((byte)(153)))));
            this.tvOptionMode.Location = new System.Drawing.Point(20, 107);
            this.tvOptionMode.Name = "tvOptionMode";
            this.tvOptionMode.Size = new System.Drawing.Size(257, 20);
            this.tvOptionMode.TabIndex = 136;
            this.tvOptionMode.Text = "单选";
            this.tvOptionMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tvTotal
            // 
            this.tvTotal.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tvTotal.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.tvTotal.Location = new System.Drawing.Point(327, 107);
            this.tvTotal.Name = "tvTotal";
            this.tvTotal.Size = new System.Drawing.Size(140, 20);
            this.tvTotal.TabIndex = 137;
            this.tvTotal.Text = "已投{0}票";
            this.tvTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tvTime
            // 
            this.tvTime.Font = new System.Drawing.Font("微软雅黑", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tvTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(151)))), ((int)(((byte)(153)))));
            this.tvTime.Location = new System.Drawing.Point(72, 24);
            this.tvTime.Name = "tvTime";
            this.tvTime.Size = new System.Drawing.Size(296, 20);
            this.tvTime.TabIndex = 138;
            this.tvTime.Text = "2021-06-21";
            this.tvTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pl_group
            // 
            this.pl_group.Controls.Add(this.pl_view);
            this.pl_group.Location = new System.Drawing.Point(0, 62);
            this.pl_group.Name = "pl_group";
            this.pl_group.Size = new System.Drawing.Size(467, 355);
            this.pl_group.TabIndex = 141;
            // 
            // pl_view
            // 
            this.pl_view.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pl_view.Controls.Add(this.buttonEx1);
            this.pl_view.Controls.Add(this.pic_head);
            this.pl_view.Controls.Add(this.lab_name);
            this.pl_view.Controls.Add(this.tvTitle);
            this.pl_view.Controls.Add(this.tvTime);
            this.pl_view.Controls.Add(this.options);
            this.pl_view.Controls.Add(this.tvTotal);
            this.pl_view.Controls.Add(this.tvOptionMode);
            this.pl_view.Location = new System.Drawing.Point(0, 0);
            this.pl_view.Name = "pl_view";
            this.pl_view.Size = new System.Drawing.Size(467, 250);
            this.pl_view.TabIndex = 0;
            // 
            // buttonEx1
            // 
            this.buttonEx1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonEx1.EnterColor = System.Drawing.Color.Empty;
            this.buttonEx1.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonEx1.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.buttonEx1.ForeColor = System.Drawing.Color.White;
            this.buttonEx1.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonEx1.Location = new System.Drawing.Point(421, 13);
            this.buttonEx1.Name = "buttonEx1";
            this.buttonEx1.Raduis = 3;
            this.buttonEx1.Size = new System.Drawing.Size(46, 20);
            this.buttonEx1.TabIndex = 139;
            this.buttonEx1.Text = "已结束";
            this.buttonEx1.Visible = false;
            // 
            // btnMore
            // 
            this.btnMore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMore.Image = ((System.Drawing.Image)(resources.GetObject("btnMore.Image")));
            this.btnMore.Location = new System.Drawing.Point(423, 17);
            this.btnMore.Name = "btnMore";
            this.btnMore.Size = new System.Drawing.Size(22, 22);
            this.btnMore.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnMore.TabIndex = 144;
            this.btnMore.TabStop = false;
            this.btnMore.Visible = false;
            this.btnMore.Click += new System.EventHandler(this.btnMore_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnResendVote,
            this.btnDeleteVote,
            this.btnStopVote,
            this.btnVotePublic});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(149, 92);
            // 
            // btnResendVote
            // 
            this.btnResendVote.Name = "btnResendVote";
            this.btnResendVote.Size = new System.Drawing.Size(148, 22);
            this.btnResendVote.Text = "重发到群";
            this.btnResendVote.Click += new System.EventHandler(this.btnResendVote_Click);
            // 
            // btnDeleteVote
            // 
            this.btnDeleteVote.Name = "btnDeleteVote";
            this.btnDeleteVote.Size = new System.Drawing.Size(148, 22);
            this.btnDeleteVote.Text = "删除投票";
            this.btnDeleteVote.Click += new System.EventHandler(this.btnDeleteVote_Click);
            // 
            // btnStopVote
            // 
            this.btnStopVote.Name = "btnStopVote";
            this.btnStopVote.Size = new System.Drawing.Size(148, 22);
            this.btnStopVote.Text = "结束投票";
            this.btnStopVote.Click += new System.EventHandler(this.btnStopVote_Click);
            // 
            // btnVotePublic
            // 
            this.btnVotePublic.Name = "btnVotePublic";
            this.btnVotePublic.Size = new System.Drawing.Size(148, 22);
            this.btnVotePublic.Text = "公开投票结果";
            this.btnVotePublic.Click += new System.EventHandler(this.btnVotePublic_Click);
            // 
            // FrmVoteDetails
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(487, 481);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.btnMore);
            this.Controls.Add(this.pl_group);
            this.Controls.Add(this.scroll_bar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmVoteDetails";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.SubStyleMode = true;
            this.Text = "投票详情";
            this.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(51)))));
            ((System.ComponentModel.ISupportInitialize)(this.pic_head)).EndInit();
            this.pl_group.ResumeLayout(false);
            this.pl_view.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnMore)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
