namespace WinFrmTalk.Controls
{
	partial class USEEqCodeLogin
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
		/// 设计器支持所需的方法 - 不要修改
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.PicImage = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.BtnRegister = new System.Windows.Forms.Label();
			this.BtnAccount = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.PicImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// PicImage
			// 
			this.PicImage.BackColor = System.Drawing.Color.Transparent;
			this.PicImage.Location = new System.Drawing.Point(34, 39);
			this.PicImage.Name = "PicImage";
			this.PicImage.Size = new System.Drawing.Size(226, 226);
			this.PicImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.PicImage.TabIndex = 0;
			this.PicImage.TabStop = false;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label1.Location = new System.Drawing.Point(33, 299);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(226, 28);
			this.label1.TabIndex = 1;
			this.label1.Text = "请使用APP端扫码登录";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// BtnRegister
			// 
			this.BtnRegister.Cursor = System.Windows.Forms.Cursors.Hand;
			this.BtnRegister.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.BtnRegister.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(201)))), ((int)(((byte)(49)))));
			this.BtnRegister.Location = new System.Drawing.Point(216, 354);
			this.BtnRegister.Name = "BtnRegister";
			this.BtnRegister.Size = new System.Drawing.Size(80, 46);
			this.BtnRegister.TabIndex = 109;
			this.BtnRegister.Text = "账号注册";
			this.BtnRegister.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.BtnRegister.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BtnRegister_MouseClick);
			// 
			// BtnAccount
			// 
			this.BtnAccount.Cursor = System.Windows.Forms.Cursors.Hand;
			this.BtnAccount.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.BtnAccount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(201)))), ((int)(((byte)(49)))));
			this.BtnAccount.Location = new System.Drawing.Point(1, 354);
			this.BtnAccount.Name = "BtnAccount";
			this.BtnAccount.Size = new System.Drawing.Size(80, 46);
			this.BtnAccount.TabIndex = 110;
			this.BtnAccount.Text = "账号登陆";
			this.BtnAccount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.BtnAccount.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BtnAccount_MouseClick);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::WinFrmTalk.Properties.Resources.fail;
			this.pictureBox1.Location = new System.Drawing.Point(84, 121);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(127, 62);
			this.pictureBox1.TabIndex = 111;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Visible = false;
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			// 
			// USEEqCodeLogin
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.BtnAccount);
			this.Controls.Add(this.BtnRegister);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.PicImage);
			this.Name = "USEEqCodeLogin";
			this.Size = new System.Drawing.Size(296, 400);
			((System.ComponentModel.ISupportInitialize)(this.PicImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.PictureBox PicImage;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label BtnRegister;
		private System.Windows.Forms.Label BtnAccount;
		private System.Windows.Forms.PictureBox pictureBox1;
	}
}
