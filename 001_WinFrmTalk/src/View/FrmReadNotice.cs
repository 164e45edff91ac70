/*
 * Shows a group notice in a read-only rich text box and records that it has been read. The rich
 * text box sits inside panel1 without native scrollbars. Scrolling works by changing its Y
 * position inside the panel, and xScrollBar1 mirrors that position as a progress value from 0 to
 * 100. SetDataToPanel must run before the form loads, because the Load handler and the close
 * button both dereference Myfriend. Closing sends a read receipt, and loading posts a notices/read
 * request for group chats.
 */
namespace WinFrmTalk.View
{
    using BaseControls;
    using Helper;
    using Model;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using TestListView;
    using WinFrmTalk.Controls;
    using WinFrmTalk.Properties;

    public class FrmReadNotice : FrmBase
    {
        /// <summary>
        /// Chat partner or group; assigned by SetDataToPanel and needed by Load, close and the tips
        /// window.
        /// </summary>
        public WinFrmTalk.Model.Friend Myfriend;
        /// <summary>
        /// Role handed on to FrmGrouptips; the read receipt uses Myfriend.Role instead.
        /// </summary>
        public int CurrentRole;
        /// <summary>
        /// Notice message whose read receipt is sent when the close button is clicked.
        /// </summary>
        public MessageObject message;
        private IContainer components = null;
        private RichTextBoxLinks.RichTextBoxEx richtext;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pic_next;
        private ButtonEx btnclose;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private XScrollBar xScrollBar1;
        private System.Windows.Forms.Panel panel1;

        public FrmReadNotice()
        {
            this.InitializeComponent();
            base.Icon = System.Drawing.Icon.FromHandle(Resources.Icon.Handle);
            base.ControlBox = false;
            this.richtext.DetectUrls = true;
            this.richtext.Enabled = true;
            this.richtext.BorderStyle = BorderStyle.None;
            this.richtext.SetReadMode();
            this.richtext.Enabled = true;
            this.richtext.BackColor = System.Drawing.Color.White;
            this.richtext.MouseWheel += new MouseEventHandler(this.View_MouseWheel);
            // The rich text box's wheel handler is attached just above; this call adds it to its
            // child controls recursively.
            this.AddCrlMouseWheel(this.richtext);
        }

        /// <summary>
        /// Attaches the wheel handler to every descendant of crl, but not to crl itself.
        /// </summary>
        private void AddCrlMouseWheel(System.Windows.Forms.Control crl)
        {
            foreach (System.Windows.Forms.Control control in crl.Controls)
            {
                if (control.Controls.Count > 0)
                {
                    this.AddCrlMouseWheel(control);
                }
                control.MouseWheel += new MouseEventHandler(this.View_MouseWheel);
            }
        }

        private void btnclose_Click(object sender, System.EventArgs e)
        {
            // Sends the read receipt before closing, using the role stored on the friend.
            ChatMessageManager.SendReadMessage(this.Myfriend, this.message, this.Myfriend.Role);
            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void FrmReadNotice_Load(object sender, System.EventArgs e)
        {
            // The read notice is posted only for rooms; the callback ignores the result.
            if (!UIUtils.IsNull(this.Myfriend.RoomId))
            {
                HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "room/notices/read").AddParams("access_token", Applicate.Access_Token).AddParams("roomId", this.Myfriend.RoomId).Build().Execute(delegate (bool success, Dictionary<string, object> result) {
                });
            }
        }

        private int GetListHeight()
        {
            return this.richtext.Height;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmReadNotice));
            this.richtext = new RichTextBoxLinks.RichTextBoxEx();
            this.label1 = new System.Windows.Forms.Label();
            this.pic_next = new System.Windows.Forms.PictureBox();
            this.btnclose = new ButtonEx();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.xScrollBar1 = new XScrollBar();
            ((ISupportInitialize) this.pic_next).BeginInit();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.richtext.BorderStyle = BorderStyle.None;
            this.richtext.DetectUrls = false;
            this.richtext.Font = new System.Drawing.Font("微软雅黑", 10.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0x86);
            this.richtext.ForeColor = System.Drawing.Color.FromArgb(0x66, 0x66, 0x66);
            this.richtext.Location = new System.Drawing.Point(0, 0);
            this.richtext.Name = "richtext";
            this.richtext.ScrollBars = RichTextBoxScrollBars.None;
            this.richtext.Size = new System.Drawing.Size(0x130, 120);
            this.richtext.TabIndex = 13;
            this.richtext.Text = "uu发给";
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 16f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(50, 50, 0x33);
            this.label1.Location = new System.Drawing.Point(0x18, 0x11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0x3a, 0x15);
            this.label1.TabIndex = 0x10;
            this.label1.Text = "群公告";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            this.pic_next.Image = Resources.ic_RightRows;
            this.pic_next.Location = new System.Drawing.Point(0x138, 0x13);
            this.pic_next.Name = "pic_next";
            this.pic_next.Size = new System.Drawing.Size(0x10, 0x10);
            this.pic_next.TabIndex = 0x12;
            this.pic_next.TabStop = false;
            this.pic_next.Click += new System.EventHandler(this.pic_next_Click);
            this.btnclose.EnterColor = Color.Empty;
            this.btnclose.FillColor = System.Drawing.Color.White;
            this.btnclose.Font = new System.Drawing.Font("微软雅黑", 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnclose.ForeColor = System.Drawing.Color.FromArgb(50, 50, 0x33);
            this.btnclose.FrameColor = System.Drawing.Color.White;
            this.btnclose.Location = new System.Drawing.Point(0x8f, 0xd7);
            this.btnclose.Name = "btnclose";
            this.btnclose.Raduis = 6;
            this.btnclose.Size = new System.Drawing.Size(0x42, 0x16);
            this.btnclose.TabIndex = 20;
            this.btnclose.Text = "我知道了";
            this.btnclose.Click += new System.EventHandler(this.btnclose_Click);
            this.label2.BackColor = System.Drawing.Color.FromArgb(0xe1, 0xe3, 230);
            this.label2.Location = new System.Drawing.Point(0, 0x38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0x162, 1);
            this.label2.TabIndex = 0x15;
            this.label3.BackColor = System.Drawing.Color.FromArgb(0xe1, 0xe3, 230);
            this.label3.Location = new System.Drawing.Point(0, 200);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0x162, 1);
            this.label3.TabIndex = 0x16;
            this.panel1.Controls.Add(this.richtext);
            this.panel1.Controls.Add(this.pic_next);
            this.panel1.Location = new System.Drawing.Point(0x18, 0x4c);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(0x130, 120);
            this.panel1.TabIndex = 0x1a;
            this.xScrollBar1.BackgroundImage = resources.GetObject("xScrollBar1.BackgroundImage") as System.Drawing.Image;
            this.xScrollBar1.Cursor = Cursors.Hand;
            this.xScrollBar1.Location = new System.Drawing.Point(0x152, 0x39);
            this.xScrollBar1.Name = "xScrollBar1";
            this.xScrollBar1.Size = new System.Drawing.Size(10, 0x8d);
            this.xScrollBar1.TabIndex = 14;
            this.xScrollBar1.ScrollChangeListener += new XScrollBar.EventProgressHandler(this.vScrollBar_Scroll);
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            base.ClientSize = new System.Drawing.Size(0x160, 0xfc);
            base.CloseBoxSize = new System.Drawing.Size(0, 0);
            base.Controls.Add(this.xScrollBar1);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.btnclose);
            base.Controls.Add(this.panel1);
            base.Controls.Add(this.label1);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.KeyPreview = true;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FrmReadNotice";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "群公告";
            base.TitleNeed = false;
            this.Load += new System.EventHandler(this.FrmReadNotice_Load);
            ((ISupportInitialize) this.pic_next).EndInit();
            this.panel1.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void label1_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Moves the rich text box, not the panel, to the given Y and keeps its X.
        /// </summary>
        private void MovePanelLocation(int locateY)
        {
            Point location = this.richtext.Location;
            location.Y = locateY;
            this.richtext.Location = location;
        }

        private void MoveScrollbar(int location_y)
        {
            // Overflow is how far the text is taller than the panel; with no overflow the
            // scrollbar is left untouched.
            int num = this.richtext.Height - this.panel1.Height;
            if (num > 0)
            {
                // For example, text height 300 and panel height 120 give an overflow of 180. At Y
                // of -90 the progress is 50, and it is capped at 100.
                int progress = Convert.ToInt32((double) ((((float) Math.Abs(location_y)) / ((float) num)) * 100f));
                progress = Math.Min(progress, 0x64);
                this.xScrollBar1.SetProgress(progress);
            }
        }

        /// <summary>
        /// The tips window is shown before LoadData is called.
        /// </summary>
        private void pic_next_Click(object sender, System.EventArgs e)
        {
            FrmGrouptips tips = new FrmGrouptips();
            tips.SetData(this.Myfriend);
            tips.CurrentRole = this.CurrentRole;
            tips.Show();
            tips.LoadData();
        }

        public void SetDataToPanel(WinFrmTalk.Model.MessageObject text, WinFrmTalk.Model.Friend friend, int role)
        {
            this.richtext.Text = text.content;
            this.Myfriend = friend;
            this.message = text;
            // The height is measured at the current width so the box grows to fit the whole
            // notice. A notice shorter than the panel hides the scrollbar.
            Size size = Helper.MeasureUtils.MeasureString(text.content, this.richtext.Font, this.richtext.Width);
            this.richtext.Size = size;
            if (this.richtext.Height < this.panel1.Height)
            {
                this.xScrollBar1.Visible = false;
            }
        }

        private void View_MouseWheel(object sender, MouseEventArgs e)
        {
            // A quarter of the wheel delta is used, so a standard 120-unit notch moves the text 30
            // pixels.
            int num = e.Delta >> 2;
            if (num >= 0)
            {
                // Scrolling up clamps at the top. At Y -10 with step 30, the step becomes 10 and Y
                // ends at 0.
                if ((this.richtext.Location.Y + num) >= 0)
                {
                    num = Math.Abs(this.richtext.Location.Y);
                }
                else if (this.richtext.Location.Y == 0)
                {
                    num = 0;
                }
            }
            else if (this.panel1.Height > this.GetListHeight())
            {
                num = 0;
            }
            else if (((this.panel1.Height - this.GetListHeight()) - num) > this.richtext.Location.Y)
            {
                int num2 = this.GetListHeight() - this.panel1.Height;
                num = Math.Abs(this.richtext.Location.Y) - num2;
            }
            if (num != 0)
            {
                this.MovePanelLocation(this.richtext.Location.Y + num);
                // The scrollbar is resynced from the new position after every move.
                this.MoveScrollbar(this.richtext.Location.Y);
            }
        }

        private void vScrollBar_Scroll()
        {
            int progress = this.xScrollBar1.Value;
            // When the text is shorter than the panel, the negative difference is made positive,
            // so dragging still moves the text upward.
            float listHeight = this.GetListHeight() - this.panel1.Height;
            if (listHeight < 0f)
            {
                listHeight = Math.Abs(listHeight);
            }
            // Progress maps linearly to a negative offset: progress 50 with an overflow of 180
            // puts Y at -90.
            int locateY = Convert.ToInt32((float) ((((float) progress) / 100f) * listHeight * -1f));
            this.MovePanelLocation(locateY);
        }
    }
}
