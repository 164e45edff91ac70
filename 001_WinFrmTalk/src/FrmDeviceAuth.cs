/*
 * Shows a dialog asking the user to approve a login from a new device, filled with the current
 * account's nickname, avatar and the request time from message. Confirm sends the message's
 * content to the server as authKey and closes the dialog with OK. Cancel just closes it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Security.Cryptography;
using System.Windows.Forms;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;

namespace WinFrmTalk
{
    public class FrmDeviceAuth : FrmBase
    {
        private IContainer components;
        private BaseControls.ButtonEx btnConfirm;
        private BaseControls.ButtonEx skinButton1;
        public AvatarViewx pic_head;
        public Label lab_name;
        public Label label1;
        public Label lblTime;

        /// <summary>
        /// Must be set before the form loads: Load reads timeSend, and confirm sends content as
        /// authKey.
        /// </summary>
        public MessageObject message { get; set; }
        public FrmDeviceAuth()
        {
            this.PushStack = false;
            InitializeComponent();
            this.Load += FrmDeviceAuth_Load;
        }

        private void FrmDeviceAuth_Load(object sender, EventArgs e)
        {
            lab_name.Text = Applicate.MyAccount.nickname;
            AvatarLoader.Instance.DisplayAvatar(Applicate.MyAccount.userId, lab_name.Text, pic_head, 0);
            // Convert.ToInt64 throws if timeSend cannot be read as a number.
            lblTime.Text = TimeUtils.FromatTime(Convert.ToInt64(message.timeSend), "yyyy-MM-dd HH:mm:ss");
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            ConfirmAuthLogin();
            // Set as soon as the request is started; the empty callback means the server's reply
            // never changes this result.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // No request is sent, and DialogResult keeps its default, so callers can tell this
            // apart from confirm.
            Close();
        }

        private void ConfirmAuthLogin()
        {
            // The callback is empty, so neither success nor failure is acted on here.
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "user/affirmDeviceAuth").AddParams("authKey", message.content).NoErrorTip().Build(false).Execute((scce, Data) =>
            {
            });
         }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnConfirm = new BaseControls.ButtonEx();
            this.skinButton1 = new BaseControls.ButtonEx();
            this.pic_head = new AvatarViewx();
            this.lab_name = new Label();
            this.label1 = new Label();
            this.lblTime = new Label();
            ((ISupportInitialize)(this.pic_head)).BeginInit();
            this.SuspendLayout();
            // 
            // btnConfirm
            // 
            this.btnConfirm.Cursor = Cursors.Hand;
            this.btnConfirm.EnterColor = Color.FromArgb(49, 201, 49);
            this.btnConfirm.FillColor = Color.FromArgb(140, 213, 140);
            this.btnConfirm.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.btnConfirm.ForeColor = Color.White;
            this.btnConfirm.FrameColor = Color.FromArgb(140, 213, 140);
            this.btnConfirm.Location = new Point(174, 176);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Raduis = 6;
            this.btnConfirm.Size = new Size(68, 26);
            this.btnConfirm.TabIndex = 18;
            this.btnConfirm.Text = "确认登录";
            this.btnConfirm.Click += new EventHandler(this.btnConfirm_Click);
            // 
            // skinButton1
            // 
            this.skinButton1.Cursor = Cursors.Hand;
            this.skinButton1.EnterColor = Color.FromArgb(236, 236, 236);
            this.skinButton1.FillColor = Color.White;
            this.skinButton1.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.skinButton1.ForeColor = Color.FromArgb(153, 153, 153);
            this.skinButton1.FrameColor = Color.FromArgb(153, 153, 153);
            this.skinButton1.Location = new Point(268, 176);
            this.skinButton1.Name = "skinButton1";
            this.skinButton1.Raduis = 6;
            this.skinButton1.Size = new Size(68, 26);
            this.skinButton1.TabIndex = 19;
            this.skinButton1.Text = "取消登录";
            this.skinButton1.Click += new EventHandler(this.btnCancel_Click);
            // 
            // pic_head
            // 
            this.pic_head.Location = new Point(30, 98);
            this.pic_head.Name = "pic_head";
            this.pic_head.Size = new Size(40, 40);
            this.pic_head.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pic_head.TabIndex = 22;
            this.pic_head.TabStop = false;
            // 
            // lab_name
            // 
            this.lab_name.AutoEllipsis = true;
            this.lab_name.BackColor = Color.Transparent;
            this.lab_name.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lab_name.ForeColor = Color.FromArgb(51, 51, 51);
            this.lab_name.Location = new Point(76, 97);
            this.lab_name.Name = "lab_name";
            this.lab_name.Size = new Size(214, 20);
            this.lab_name.TabIndex = 23;
            this.lab_name.Text = "NULL";
            this.lab_name.UseMnemonic = false;
            // 
            // label1
            // 
            this.label1.BackColor = Color.Transparent;
            this.label1.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.label1.ForeColor = Color.FromArgb(51, 51, 51);
            this.label1.Location = new Point(25, 38);
            this.label1.Name = "label1";
            this.label1.Size = new Size(328, 46);
            this.label1.TabIndex = 24;
            this.label1.Text = "您的账号在新设备上请求登录，如果不是本人操作请点取消！";
            this.label1.UseMnemonic = false;
            // 
            // lblTime
            // 
            this.lblTime.BackColor = Color.Transparent;
            this.lblTime.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblTime.ForeColor = Color.FromArgb(51, 51, 51);
            this.lblTime.Location = new Point(78, 121);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new Size(162, 20);
            this.lblTime.TabIndex = 25;
            this.lblTime.Text = "2019-4-8";
            this.lblTime.UseMnemonic = false;
            // 
            // FrmDeviceAuth
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.ClientSize = new Size(360, 224);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pic_head);
            this.Controls.Add(this.lab_name);
            this.Controls.Add(this.skinButton1);
            this.Controls.Add(this.btnConfirm);
            this.EffectBack = Color.WhiteSmoke;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.InnerBorderColor = Color.White;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDeviceAuth";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "授权登录";
            ((ISupportInitialize)(this.pic_head)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
