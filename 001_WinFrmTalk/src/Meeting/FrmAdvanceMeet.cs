/*
 * Lets the user schedule a new meeting or edit an existing one through an embedded UseAdvanceMeet
 * control. The control sits in a fixed-height panel, and this form handles scrolling and
 * submission. Mouse-wheel events from the control and every nested child, and changes on the
 * custom scrollbar, move the control vertically and keep both positions in step. On confirm, the
 * title and remark are length-checked and the other fields are read from the control. One GET
 * request then goes to the create or the update endpoint, depending on the control's Modified
 * flag, and success closes the form.
 */
using BaseControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk.Meeting
{
    public class FrmAdvanceMeet : FrmBase
    {
        /// <summary>
        /// Last scrollbar value applied to the content, so repeated notifications with the same
        /// value are skipped.
        /// </summary>
        private int last_progress;
        private IContainer components;
        private ButtonEx btnClose;
        public ButtonEx btnInviteFrds;
        private Panel panel1;
        private TestListView.XScrollBar vScrollBar;
        private UseAdvanceMeet useAdvanceMeet1;

        /// <summary>
        /// Each lookup passes the designer text as the fallback, so the text stays as designed when
        /// multi-language support is off or a key is missing.
        /// </summary>
        private void LoadLanguageText()
        {
            if (!Applicate.ENABLE_MULTI_LANGUAGE)
                return;
            this.btnInviteFrds.Text = LanguageXmlUtils.GetValue(Language.btn_ok, this.btnInviteFrds.Text);
            this.btnClose.Text = LanguageXmlUtils.GetValue(Language.btn_cancel, this.btnClose.Text);
        }
        public FrmAdvanceMeet()
        {
            this.PushStack = false;
            this.InitializeComponent();
            // Runs after InitializeComponent because it reads the buttons' designer text as its
            // fallback.
            LoadLanguageText();
        }
        private void FrmAdvanceMeet_Load(object sender, EventArgs e)
        {
            // Hooks the control and every descendant present at load time; children added later
            // get no wheel handler.
            this.AddCrlMouseWheel(this.useAdvanceMeet1);
            ChangeText(LanguageXmlUtils.GetValue(Language.schedule_meeting, this.Text));
        }

        private void btnCreateAdvance_Click(object sender, EventArgs e)
        {
            string title = this.useAdvanceMeet1.GetTitleText();
            string desc = this.useAdvanceMeet1.GetRemarkText();
            // Title must be non-empty and under 50 characters, remark under 100; the first failing
            // check shows its tip and nothing is sent.
            if (UIUtils.IsNull(title))
            {
                ShowTip(LanguageXmlUtils.GetValue(Language.the_meeting_cannot_empty, "会议主题不能为空"), true);
            }
            else if (title.Length >= 50)
            {
                ShowTip(LanguageXmlUtils.GetValue(Language.the_number_of_words_of_the_conference_theme_exceeds_the_limit, "会议主题字数超过限制"), true);
            }
            else if (desc.Length >= 100)
            {
                ShowTip(LanguageXmlUtils.GetValue(Language.the_number_of_words_in_meeting_notes_exceeds_the_limit, "会议备注字数超过限制"), true);
            }
            else
            {
                this.HttpCreateMeet(title, desc);
            }
        }

        private void HttpCreateMeet(string title,string desc )
        {
            var inviteIds = this.useAdvanceMeet1.GetInviteIds();
            var type = this.useAdvanceMeet1.GetMeetType();
            var start = this.useAdvanceMeet1.GetMeetStart();
            var end = this.useAdvanceMeet1.GetMeetEnd();
            var fileids = this.useAdvanceMeet1.GetFileJson();
            var ahftime = this.useAdvanceMeet1.GeTipTime();
            // A "-1" value from GetFileJson stops the request and shows a wait tip, so the user
            // must confirm again.
            if(fileids=="-1")
            {
                ShowTip(LanguageXmlUtils.GetValue(Language.please_wait, "请稍候"), true);
                return;
            }
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("title", title);
            dic.Add("userIds", inviteIds);
            dic.Add("type", type);
            dic.Add("startTime", start);
            dic.Add("endTime2", end);
            dic.Add("files", fileids);
            dic.Add("minutesFront", ahftime);
            dic.Add("detail", desc);
            string url = string.Empty;
            // Editing adds the existing meeting id and flag "1" and targets the update endpoint; a
            // new meeting goes to conference/reserve without an id.
            if(this.useAdvanceMeet1.Modified)
            {
                dic.Add("id", this.useAdvanceMeet1.ModifyId);
                dic.Add("flag", "1");
                url = "conference/reserve/update" ;
            }
            else
            {
                url = "conference/reserve";
            }
            // NoErrorTip leaves message choice to this listener: code 1020101 gets its own
            // localized tip, and any other code shows the server text as-is.
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + url).AddParams(dic).NoErrorTip().Build().AddErrorListener((int code, string err) =>
            {
                if (1020101== code)
                {
                    ShowTip(LanguageXmlUtils.GetValue(Language.please_end_the_current_meeting, "请先结束当前正在进行的会议"), true);
                }
                else
                {
                    ShowTip(err, true);
                }
            }).Execute((b, obj) =>
            {
                // On success the view is popped and a tip shown; only a newly created meeting
                // broadcasts notify_refresh_meet_record before the form closes.
                if (b)
                {
                    HttpUtils.Instance.PopView(this);
                    if (this.useAdvanceMeet1.Modified)
                    {
                        HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue(Language.modification_succeeded, "修改成功"));
                    }
                    else
                    {
                        HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue(Language.created_successfully, "创建成功"));
                        Messenger.Default.Send<string>("1", Token.notify_refresh_meet_record);
                    }
                    this.Close();
                }
            });
        }

        /// <summary>
        /// Recurses through AddCrlMouseWheelList so a wheel event raised on any nested child still
        /// scrolls the content.
        /// </summary>
        private void AddCrlMouseWheel(Control crl)
        {
            crl.MouseWheel += View_MouseWheel;
            AddCrlMouseWheelList(crl.Controls);
        }
        private void AddCrlMouseWheelList(Control.ControlCollection controls)
        {
            if (controls == null)
                return;
            foreach (Control control in controls)
            {
                this.AddCrlMouseWheel(control);
            }
        }
        /// <summary>
        /// Each event moves 40 pixels in the direction of Delta, whatever its size, clamped to Y
        /// between -h and 0. Example: content 900 high, panel 620, so h = 280. At Y = -260 a
        /// downward step would reach -300, so the step becomes 260 - 280 = -20 and lands on -280,
        /// giving progress 100.
        /// </summary>
        private void View_MouseWheel(object sender, MouseEventArgs e)
        {
            if (this.panel1.Height > this.useAdvanceMeet1.Height)
                return;
            int h = this.useAdvanceMeet1.Height - this.panel1.Height;
            int loc_y = e.Delta > 0 ? 40 : -40;
            if (this.useAdvanceMeet1.Location.Y + loc_y > 0)
            {
                loc_y = -this.useAdvanceMeet1.Location.Y;
            }
            else if (this.useAdvanceMeet1.Location.Y + loc_y < -h)
            {
                loc_y = Math.Abs(this.useAdvanceMeet1.Location.Y) - h;
            }
            this.ModifyLocation(this.useAdvanceMeet1, loc_y, false);
            // Percentage 0-100 of the overflow scrolled, the same scale
            // VScrollBar_ScrollChangeListener divides back by 100.
            var progress = (float)Math.Abs(this.useAdvanceMeet1.Location.Y) / (float)h * 100;
            this.vScrollBar.SetProgress((int)(progress));
        }

        /// <summary>
        /// Point is a value type, so the copy is edited and assigned back; abs sets Y outright,
        /// otherwise loc_y is added to it.
        /// </summary>
        private void ModifyLocation(Control control, int loc_y, bool abs = true)
        {
            var l = control.Location;
            if (abs)
            {
                l.Y = loc_y;
            }
            else
            {
                l.Y = l.Y + loc_y;
            }
            control.Location = l;
        }

        /// <summary>
        /// Turns a scrollbar percentage into an absolute position: 50 with content 900 and panel
        /// 620 gives -(50 / 100 * 280) = -140.
        /// </summary>
        private void VScrollBar_ScrollChangeListener()
        {
            if (this.vScrollBar.Value == this.last_progress)
                return;
            if (this.panel1.Height > this.useAdvanceMeet1.Height)
                return;
            this.last_progress = this.vScrollBar.Value;
            var h = (float)(this.useAdvanceMeet1.Height - this.panel1.Height);
            var loc_y = Convert.ToInt32(((float)this.last_progress) / 100 * h * -1);
            this.ModifyLocation(this.useAdvanceMeet1, loc_y, true);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Scrollbar shows only while the content is taller than the panel; once it fits, the
        /// content snaps back to Y = 0.
        /// </summary>
        private void useAdvanceMeet1_SizeChanged(object sender, EventArgs e)
        {
            this.vScrollBar.Visible = this.panel1.Height < this.useAdvanceMeet1.Height;
            if(!this.vScrollBar.Visible)
            {
                ModifyLocation(this.useAdvanceMeet1, 0, true);
            }
            
        }

        /// <summary>
        /// HttpCreateMeet later reads Modified and ModifyId back from the embedded control.
        /// </summary>
        internal void SetModifyData(MeetInfoAdvance data)
        {
            this.useAdvanceMeet1.SetModifyData(data);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗体设计器生成的代码
        /// <summary>
        /// Panel1 (620 high) clips useAdvanceMeet1 (624 high at Y = 4), which the scroll handlers
        /// move; the scrollbar starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAdvanceMeet));
            this.btnClose = new BaseControls.ButtonEx();
            this.btnInviteFrds = new BaseControls.ButtonEx();
            this.panel1 = new System.Windows.Forms.Panel();
            this.useAdvanceMeet1 = new UseAdvanceMeet();
            this.vScrollBar = new TestListView.XScrollBar();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.White;
            this.btnClose.EnterColor = System.Drawing.Color.FromArgb(231, 233, 235);
            this.btnClose.FillColor = System.Drawing.Color.White;
            this.btnClose.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnClose.ForeColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.btnClose.FrameColor = System.Drawing.Color.FromArgb(100, 0, 0, 0);
            this.btnClose.Location = new System.Drawing.Point(332, 692);
            this.btnClose.Name = "btnClose";
            this.btnClose.Raduis = 3;
            this.btnClose.Size = new System.Drawing.Size(64, 30);
            this.btnClose.TabIndex = 140;
            this.btnClose.Text = "取消";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnInviteFrds
            // 
            this.btnInviteFrds.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInviteFrds.EnterColor = System.Drawing.Color.FromArgb(26, 173, 25);
            this.btnInviteFrds.FillColor = System.Drawing.Color.FromArgb(49, 201, 49);
            this.btnInviteFrds.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnInviteFrds.ForeColor = System.Drawing.Color.White;
            this.btnInviteFrds.FrameColor = System.Drawing.Color.FromArgb(49, 201, 49);
            this.btnInviteFrds.Location = new System.Drawing.Point(406, 692);
            this.btnInviteFrds.Name = "btnInviteFrds";
            this.btnInviteFrds.Raduis = 3;
            this.btnInviteFrds.Size = new System.Drawing.Size(64, 30);
            this.btnInviteFrds.TabIndex = 139;
            this.btnInviteFrds.Text = "确定";
            this.btnInviteFrds.Click += new System.EventHandler(this.btnCreateAdvance_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.useAdvanceMeet1);
            this.panel1.Location = new System.Drawing.Point(0, 45);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(480, 620);
            this.panel1.TabIndex = 141;
            // 
            // useAdvanceMeet1
            // 
            this.useAdvanceMeet1.BackColor = System.Drawing.Color.White;
            this.useAdvanceMeet1.Location = new System.Drawing.Point(4, 4);
            this.useAdvanceMeet1.Name = "useAdvanceMeet1";
            this.useAdvanceMeet1.Size = new System.Drawing.Size(470, 624);
            this.useAdvanceMeet1.TabIndex = 0;
            this.useAdvanceMeet1.SizeChanged += new System.EventHandler(this.useAdvanceMeet1_SizeChanged);
            // 
            // vScrollBar
            // 
            this.vScrollBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("vScrollBar.BackgroundImage")));
            this.vScrollBar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vScrollBar.Location = new System.Drawing.Point(492, 47);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(10, 620);
            this.vScrollBar.TabIndex = 142;
            this.vScrollBar.ScrollChangeListener += this.VScrollBar_ScrollChangeListener;
            this.vScrollBar.Visible = false;
            // 
            // FrmAdvanceMeet
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(487, 745);
            this.Controls.Add(this.vScrollBar);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnInviteFrds);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FrmAdvanceMeet";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.SubStyleMode = true;
            this.Text = "预约会议";
            this.TitleColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.Load += new System.EventHandler(this.FrmAdvanceMeet_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
