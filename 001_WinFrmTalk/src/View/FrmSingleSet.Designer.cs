using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Controls.CustomControls;
namespace WinFrmTalk.View
{
    partial class FrmSingleSet
    {
        private USESingleSet useSingleSet1;
        private TestListView.XScrollBar vScrollBar;
        private System.ComponentModel.IContainer components = null;
        private TextBox textBox1;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSingleSet));
            this.useSingleSet1 = new USESingleSet();
            this.vScrollBar = new TestListView.XScrollBar();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // useSingleSet1
            // 
            this.useSingleSet1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.useSingleSet1.BackColor = System.Drawing.Color.White;
            this.useSingleSet1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.useSingleSet1.Location = new System.Drawing.Point(1, 0);
            this.useSingleSet1.Margin = new System.Windows.Forms.Padding(0);
            this.useSingleSet1.Name = "useSingleSet1";
            this.useSingleSet1.Size = new System.Drawing.Size(250, 1080);
            this.useSingleSet1.TabIndex = 0;
            // 
            // vScrollBar
            // 
            this.vScrollBar.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.vScrollBar.BackColor = System.Drawing.Color.White;
            this.vScrollBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("vScrollBar.BackgroundImage")));
            this.vScrollBar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vScrollBar.Location = new System.Drawing.Point(240, 0);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(10, 650);
            this.vScrollBar.TabIndex = 2;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(-2, 0);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(2, 21);
            this.textBox1.TabIndex = 3;
            // 
            // FrmSingleSet
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(250, 650);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.vScrollBar);
            this.Controls.Add(this.useSingleSet1);
            this.Name = "FrmSingleSet";
            this.ShowInTaskbar = false;
            this.Text = "FrmSingleSet";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmSingleSet_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmSingleSet_FormClosed);
            this.Load += new System.EventHandler(this.FrmSingleSet_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
