/*
 * Displays one room member as a list row, with an avatar on the left and the nickname beside it.
 * Mouse-down, click, enter and leave on the avatar and the label are raised again as the row's own
 * events. A parent that subscribes to the row therefore gets them wherever the pointer is on the
 * row. The hover background follows those same events. The member data is read only when the
 * control loads, so it must be assigned before then.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Net.Sockets;
using System.Windows.Forms;
using Newtonsoft.Json;
using WinFrmTalk.Model;

namespace WinFrmTalk.Controls.CustomControls
{
    public class UseMagItem : UserControl
    {
        private RoomMember frienddata;
        private IContainer components;
        public System.Windows.Forms.AvatarViewx pic_head;
        public Label lab_name;

        public UseMagItem()
        {
            InitializeComponent();
            // Forwarded child events reach the row's own MouseEnter and MouseLeave, so the hover
            // colour stays on while the pointer crosses from the row onto the avatar or the label.
            pic_head.MouseDown += Item_MouseDown;
            lab_name.MouseDown += Item_MouseDown;
            pic_head.Click += Item_Click;
            lab_name.Click += Item_Click;
            pic_head.MouseEnter += Item_MouseEnter;
            lab_name.MouseEnter += Item_MouseEnter;
            pic_head.MouseLeave += Item_MouseLeave;
            lab_name.MouseLeave += Item_MouseLeave;
            Load += UseMagItem_Load;
        }

        private void UseMagItem_Load(object sender, EventArgs e)
        {
            // itemData must already be set at this point, because nickName, role and userId are
            // all read from it here.
            lab_name.Text = itemData.nickName;
            SetRole(itemData.role);

            AvatarLoader.Instance.DisplayAvatar(
              itemData.userId, itemData.nickName,
              pic_head,
               itemData.role);
        }

        public RoomMember itemData
        {
            get
            {
                return frienddata;
            }
            set { frienddata = value; }
        }

        public void SetRole(int role)
        {
        }

        private void Item_Click(object sender, EventArgs e)
        {
            OnClick(e);
        }

        private void Item_MouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDown(e);
        }

        private void Item_MouseEnter(object sender, EventArgs e)
        {
            OnMouseEnter(e);
        }

        private void Item_MouseLeave(object sender, EventArgs e)
        {
            OnMouseLeave(e);
        }

        private void USEMange_MouseEnter(object sender, EventArgs e)
        {
            BackColor = ColorTranslator.FromHtml("#D8D8D9");
        }

        private void USEMange_MouseLeave(object sender, EventArgs e)
        {
            // Transparent lets the parent's background show through again once the hover ends.
            BackColor = Color.Transparent;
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
            lab_name = new System.Windows.Forms.Label();
            pic_head = new System.Windows.Forms.AvatarViewx();
            ((System.ComponentModel.ISupportInitialize)(pic_head)).BeginInit();
            SuspendLayout();
            // 
            // lab_name
            // 
            lab_name.AutoEllipsis = true;
            lab_name.BackColor = System.Drawing.Color.Transparent;
            lab_name.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            lab_name.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            lab_name.Location = new System.Drawing.Point(63, 14);
            lab_name.Name = "lab_name";
            lab_name.Size = new System.Drawing.Size(131, 24);
            lab_name.TabIndex = 6;
            lab_name.Text = "NULL";
            lab_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lab_name.UseMnemonic = false;
            // 
            // pic_head
            // 
            pic_head.Location = new System.Drawing.Point(21, 10);
            pic_head.Name = "pic_head";
            pic_head.Size = new System.Drawing.Size(32, 32);
            pic_head.TabIndex = 7;
            pic_head.TabStop = false;
            // 
            // UseMagItem
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            Controls.Add(pic_head);
            Controls.Add(lab_name);
            Name = "UseMagItem";
            Size = new System.Drawing.Size(263, 52);
            MouseEnter += this.USEMange_MouseEnter;
            MouseLeave += this.USEMange_MouseLeave;
            ((System.ComponentModel.ISupportInitialize)(pic_head)).EndInit();
            ResumeLayout(false);
        }
    }
}
