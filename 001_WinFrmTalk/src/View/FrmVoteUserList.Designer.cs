using System.Windows.Forms;
using WinFrmTalk.Customer.Vote;
using TestListView;

namespace WinFrmTalk.View
{
    /// <summary>
    /// 投票人员列表
    /// </summary>
    partial class FrmVoteUserList
    {
        VoteUserListAdapter mAdapter;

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
            this.xListView1 = new TestListView.XListView();
            this.tvCount = new System.Windows.Forms.Label();
            this.tvTitle = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // xListView1
            // 
            this.xListView1.BackColor = System.Drawing.Color.White;
            this.xListView1.Location = new System.Drawing.Point(29, 95);
            this.xListView1.Name = "xListView1";
            this.xListView1.ScrollBarWidth = 10;
            this.xListView1.Size = new System.Drawing.Size(439, 309);
            this.xListView1.TabIndex = 6;
            // 
            // tvCount
            // 
            this.tvCount.AutoSize = true;
            this.tvCount.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tvCount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.tvCount.Location = new System.Drawing.Point(26, 72);
            this.tvCount.Name = "tvCount";
            this.tvCount.Size = new System.Drawing.Size(80, 17);
            this.tvCount.TabIndex = 11;
            this.tvCount.Text = "投此选项的人";
            // 
            // tvTitle
            // 
            this.tvTitle.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.tvTitle.Location = new System.Drawing.Point(25, 32);
            this.tvTitle.Name = "tvTitle";
            this.tvTitle.Size = new System.Drawing.Size(443, 20);
            this.tvTitle.TabIndex = 133;
            this.tvTitle.Text = "选项";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Gainsboro;
            this.label1.Location = new System.Drawing.Point(29, 66);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(439, 1);
            this.label1.TabIndex = 134;
            // 
            // FrmVoteUserList
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(490, 427);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tvTitle);
            this.Controls.Add(this.tvCount);
            this.Controls.Add(this.xListView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmVoteUserList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "投票选项详情";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private XListView xListView1;
        private Label tvCount;
        private System.Windows.Forms.Label tvTitle;
        private System.Windows.Forms.Label label1;
    }
}
