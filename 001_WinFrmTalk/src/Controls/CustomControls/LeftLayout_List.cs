/*
 * A dark pop-up menu of six stacked labels for sign-in, video meeting, audio meeting, personal
 * storage, settings and log out, each with a hover highlight and its own click handler. It hides
 * itself when it loses focus, and the settings and meeting items also hide it when clicked. Each
 * time it becomes visible inside an FrmMain, it asks the server for today's sign-in state and
 * stores it in FrmMain.IsSignIn. It then repaints so that OnPaint adds or removes a red dot on the
 * sign-in label. The sign-in item reuses the same query to fill the FrmSignIn window it opens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WinFrmTalk.Deskpan;
using WinFrmTalk.Meeting;
using WinFrmTalk.View;

namespace WinFrmTalk.Controls.CustomControls
{
    public class LeftLayout_List : UserControl
    {
        private IContainer components;
        private Label lblVideoMeeting;
        private Label lblAudioMeeting;
        private Label lblSetting;
        private Label lblexite;
        private Label lblSignIn;
        private Label lblDeskpan;

        /// <summary>
        /// 语言配置
        /// </summary>
        private void LoadLanguageText()
        {
            // With multi-language off, the designer's Chinese text stays; each lookup passes the
            // current text as its fallback.
            if (!Applicate.ENABLE_MULTI_LANGUAGE) return;
            lblAudioMeeting.Text = LanguageXmlUtils.GetValue("audio_meet", lblAudioMeeting.Text);
            lblVideoMeeting.Text = LanguageXmlUtils.GetValue("video_meet", lblVideoMeeting.Text);
            lblSetting.Text = LanguageXmlUtils.GetValue("btn_set", lblSetting.Text);
            lblexite.Text = LanguageXmlUtils.GetValue("logout", lblexite.Text);
            lblSignIn.Text = LanguageXmlUtils.GetValue("sign", lblSignIn.Text);
            lblDeskpan.Text = LanguageXmlUtils.GetValue("personal_storage", lblDeskpan.Text);
        }

        public LeftLayout_List()
        {
            InitializeComponent();
            LoadLanguageText();
            // With the pay module off, the sign-in row is hidden, and a hidden top-docked label
            // takes no space, so the other rows move up.
            if (Applicate.URLDATA.data.enablePayModule == 0)
            {
                lblSignIn.Visible = false;
            }
            // Clicking anywhere outside the menu dismisses it.
            LostFocus += LeftLayout_List_LostFocus;
            // Only showing triggers the refresh; hiding does nothing, so the dot reflects the
            // server state at the last opening.
            VisibleChanged += (sender, e) =>
            {
                if (Visible)
                {
                    DrawSignInRed();
                }
            };
        }

        private void LeftLayout_List_LostFocus(object sender, EventArgs e)
        {
            Visible = false;
        }

        private void Label_MouseEnter(object sender, EventArgs e)
        {
            if (sender is Control control)
            {
                control.BackColor = Color.FromArgb(50, 50, 55);
            }
        }

        private void Label_MouseLeave(object sender, EventArgs e)
        {
            if (sender is Control control)
            {
                control.BackColor = Color.Transparent;
            }
        }
        private void LblSetting_MouseClick(object sender, MouseEventArgs e)
        {
            // The menu closes before the button is checked, so a right click also closes it
            // without acting.
            Visible = false;

            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // Only one settings window is kept: an existing one is brought forward and restored;
            // otherwise a new one is centred over the main window, e.g. main at (100,100) sized
            // 800x600 and settings 400x300 gives (300,250).
            FrmSet frm = Applicate.GetWindow<FrmSet>();
            FrmMain frmMain = Applicate.GetWindow<FrmMain>();
            if (frm == null)
            {
                FrmSet set = new FrmSet();
                set.Location = new Point(frmMain.Location.X + (frmMain.Width - set.Width) / 2
                                            , frmMain.Location.Y + (frmMain.Height - set.Height) / 2);
                set.Show();
            }
            else
            {
                frm.Activate();
                frm.WindowState = FormWindowState.Normal;
            }
        }

        private void LblVideoMeeting_MouseClick(object sender, MouseEventArgs e)
        {
            Visible = false;

            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // When this check returns true, no meeting is created.
            if (Applicate.IsOpenRecordView(null))
            {
                return;
            }

            FrmCreateMeet frm = new FrmCreateMeet();
            frm.SetMeetType(MeetType.video);
            // ShowDialog blocks this handler until the meeting dialog closes.
            frm.ShowDialog();
        }

        private void LblAudioMeeting_MouseClick(object sender, MouseEventArgs e)
        {
            Visible = false;
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            if (Applicate.IsOpenRecordView(null))
            {
                return;
            }
            FrmCreateMeet frm = new FrmCreateMeet();
            frm.SetMeetType(MeetType.voice);
            frm.ShowDialog();
        }

        private void lblexite_MouseClick(object sender, MouseEventArgs e)
        {
            FrmMain frmMain = Applicate.GetWindow<FrmMain>();
            // Cancelling the prompt returns with nothing changed.
            string wd = LanguageXmlUtils.GetValue("comfirm_login_out", "您确定要退出登录吗?");
            if (!frmMain.ShowPromptBox(wd))
            {
                return;
            }

            // The steps run in order: show the tip, shut down the chat message manager, record the
            // quit time, and ask for the notify icon to close. Only then does the application exit
            // and restart.
            HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("logging_out", "正在退出登录"), false);
            ChatMessageManager.ApplicationExit();
            LocalDataUtils.SetStringData(Applicate.QUIT_TIME, TimeUtils.CurrentIntTime().ToString()); //退出时间
            Messenger.Default.Send<string>("1030102", "close_notifyinco");
            Application.ExitThread();
            Application.Exit();
            // Restart starts a new instance, and Kill ends this process in case the exit calls
            // left it running.
            Application.Restart();
            Process.GetCurrentProcess().Kill();
        }

        private void lblDeskpan_MouseClick(object sender, MouseEventArgs e)
        {
            // An open storage window is reused only if it belongs to the current user; otherwise a
            // new one for the current user is opened beside it.
            FrmDeskpan frmDeskpan = Applicate.GetWindow<FrmDeskpan>();
            if (frmDeskpan == null)
            {
                frmDeskpan = new FrmDeskpan();
                frmDeskpan.SetData();//我的桌面
                frmDeskpan.Show();
                return;
            }
            if (frmDeskpan.UserId == Applicate.MyAccount.userId)
            {
                Applicate.FormShow(frmDeskpan);
            }
            else
            {
                frmDeskpan = new FrmDeskpan();
                frmDeskpan.SetData();//我的桌面
                frmDeskpan.Show();
            }
          
        }

        private void lblSignIn_MouseClick(object sender, MouseEventArgs e)
        {
            // Only one sign-in window is kept; an existing one is restored from minimized and
            // activated instead of re-querying.
            FrmSignIn frm = Applicate.GetWindow<FrmSignIn>();
            if (frm == null)
            {
                frm = new FrmSignIn();
                HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "sign/sign/query/map")
                            .AddParams("userId", Applicate.MyAccount.userId)
                            .Build(false).Execute((succese, result) =>
                            {
                                if (succese)
                                {
                                    // Result keys are dates formatted "yyyy-MM-dd", and a value of
                                    // "1" marks a signed-in day.
                                    string timeString = TimeUtils.FromatTime(TimeUtils.CurrentTime(), "yyyy-MM-dd");
                                    if (result.ContainsKey(timeString))
                                    {
                                        List<int> datas = new List<int>();
                                        int index = 0;
                                        // SignInList keeps every value, converted to int, in the
                                        // result's enumeration order, and TodayIndex is today's
                                        // position in that order. For example, three entries with
                                        // today's key third give TodayIndex 2 and a three-item
                                        // list.
                                        foreach (var kv in result)
                                        {
                                            if (string.Equals(kv.Key, timeString))
                                            {
                                                frm.TodayIndex = index;
                                                // This also updates the main window's flag, which
                                                // OnPaint uses to decide the red dot.
                                                Applicate.GetWindow<FrmMain>().IsSignIn = string.Equals(kv.Value.ToString(), "1");
                                            }
                                            index++;
                                            datas.Add(Convert.ToInt32(kv.Value));
                                        }
                                        frm.SignInList = datas;
                                    }
                                    else
                                    {
                                        // When there is no entry for today, the form gets seven
                                        // zero days and today at index 0.
                                        if (!result.ContainsKey(timeString))
                                        {
                                            frm.TodayIndex = 0;
                                            frm.SignInList = new List<int> { 0, 0, 0, 0, 0, 0, 0 };
                                        }
                                    }
                                }
                            });
                frm.Show();
            }
            else
            {
                if (frm.WindowState == FormWindowState.Minimized)
                {
                    frm.WindowState = FormWindowState.Normal;
                }
                frm.Activate();
            }
        }

        /// <summary>
        /// It only acts when hosted directly in FrmMain and not yet signed in, so once signed in,
        /// no request is sent.
        /// </summary>
        private void DrawSignInRed()
        {
            if (this.Parent is FrmMain frmMain)
            {
                if (frmMain.IsSignIn)
                {
                    return;
                }
                // Today's state comes from the server; the repaint then adds or removes the dot.
                HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "sign/sign/query/map")
                            .AddParams("userId", Applicate.MyAccount.userId)
                            .NoErrorTip()
                            .Build(false).Execute((succese, result) =>
                            {
                                // On failure or when today's key is absent, the flag is left as it
                                // was, but Invalidate still runs so the dot matches it.
                                if (succese && result.TryGetValue(TimeUtils.FromatTime(TimeUtils.CurrentTime(), "yyyy-MM-dd"), out object today))
                                {
                                    frmMain.IsSignIn = string.Equals(today.ToString(), "1");
                                }
                                Invalidate();
                            });
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The dot is found by its "redPoint" name, so repeated paints add it at most once and
            // remove it once signed in.
            if (this.Parent is FrmMain frmMain && !frmMain.IsSignIn && !this.lblSignIn.Controls.ContainsKey("redPoint"))
            {
                // The dot sits at x 76 in multi-language mode and at 50 otherwise, 15 pixels from
                // the label's top.
                int locationx = Applicate.ENABLE_MULTI_LANGUAGE ? 76 : 50;
                PictureBox redPoint = new PictureBox()
                {
                    Name = "redPoint",
                    Location = new Point(locationx, 15),
                    Size = new Size(8, 8),
                    BackColor = Color.Transparent,
                };
                redPoint.Paint += (object send, PaintEventArgs eve) =>
                {
                    Brush b = Brushes.Red;
                    // The 7x7 rectangle inside the 8x8 box keeps the ellipse's right and bottom
                    // edges from being clipped.
                    RectangleF r = new RectangleF(new Point(0, 0), new Size(redPoint.Width - 1, redPoint.Height - 1));
                    eve.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    eve.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    eve.Graphics.CompositingQuality = CompositingQuality.HighQuality;
                    eve.Graphics.FillEllipse(b, r);
                };
                // Clicking the dot opens sign-in just like clicking the label.
                redPoint.MouseClick += lblSignIn_MouseClick;
                this.lblSignIn.Controls.Add(redPoint);
            }
            else if (this.Parent is FrmMain frmMain1 && frmMain1.IsSignIn && this.lblSignIn.Controls.ContainsKey("redPoint"))
            {
                lblSignIn.Controls.RemoveByKey("redPoint");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Labels are added last-to-first because the last-added top-docked control is docked at
        /// the top. This gives six 35-pixel rows: sign-in, video, audio, storage, settings, log
        /// out.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblVideoMeeting = new Label();
            this.lblAudioMeeting = new Label();
            this.lblSetting = new Label();
            this.lblexite = new Label();
            this.lblSignIn = new Label();
            this.lblDeskpan = new Label();
            this.SuspendLayout();
            // 
            // lblVideoMeeting
            // 
            this.lblVideoMeeting.BackColor = Color.Transparent;
            this.lblVideoMeeting.Dock = DockStyle.Top;
            this.lblVideoMeeting.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblVideoMeeting.ForeColor = Color.FromArgb(153, 153, 153);
            this.lblVideoMeeting.Location = new Point(0, 35);
            this.lblVideoMeeting.Margin = new Padding(0);
            this.lblVideoMeeting.Name = "lblVideoMeeting";
            this.lblVideoMeeting.Padding = new Padding(7, 0, 0, 0);
            this.lblVideoMeeting.Size = new Size(128, 35);
            this.lblVideoMeeting.TabIndex = 0;
            this.lblVideoMeeting.Text = "视频会议";
            this.lblVideoMeeting.TextAlign = ContentAlignment.MiddleLeft;
            this.lblVideoMeeting.MouseClick += new MouseEventHandler(this.LblVideoMeeting_MouseClick);
            this.lblVideoMeeting.MouseEnter += new EventHandler(this.Label_MouseEnter);
            this.lblVideoMeeting.MouseLeave += new EventHandler(this.Label_MouseLeave);
            // 
            // lblAudioMeeting
            // 
            this.lblAudioMeeting.BackColor = Color.Transparent;
            this.lblAudioMeeting.Dock = DockStyle.Top;
            this.lblAudioMeeting.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblAudioMeeting.ForeColor = Color.FromArgb(153, 153, 153);
            this.lblAudioMeeting.Location = new Point(0, 70);
            this.lblAudioMeeting.Margin = new Padding(0);
            this.lblAudioMeeting.Name = "lblAudioMeeting";
            this.lblAudioMeeting.Padding = new Padding(7, 0, 0, 0);
            this.lblAudioMeeting.Size = new Size(128, 35);
            this.lblAudioMeeting.TabIndex = 1;
            this.lblAudioMeeting.Text = "语音会议";
            this.lblAudioMeeting.TextAlign = ContentAlignment.MiddleLeft;
            this.lblAudioMeeting.MouseClick += new MouseEventHandler(this.LblAudioMeeting_MouseClick);
            this.lblAudioMeeting.MouseEnter += new EventHandler(this.Label_MouseEnter);
            this.lblAudioMeeting.MouseLeave += new EventHandler(this.Label_MouseLeave);
            // 
            // lblSetting
            // 
            this.lblSetting.BackColor = Color.Transparent;
            this.lblSetting.Dock = DockStyle.Top;
            this.lblSetting.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblSetting.ForeColor = Color.FromArgb(153, 153, 153);
            this.lblSetting.Location = new Point(0, 140);
            this.lblSetting.Margin = new Padding(0);
            this.lblSetting.Name = "lblSetting";
            this.lblSetting.Padding = new Padding(7, 0, 0, 0);
            this.lblSetting.Size = new Size(128, 35);
            this.lblSetting.TabIndex = 2;
            this.lblSetting.Text = "设置";
            this.lblSetting.TextAlign = ContentAlignment.MiddleLeft;
            this.lblSetting.MouseClick += new MouseEventHandler(this.LblSetting_MouseClick);
            this.lblSetting.MouseEnter += new EventHandler(this.Label_MouseEnter);
            this.lblSetting.MouseLeave += new EventHandler(this.Label_MouseLeave);
            // 
            // lblexite
            // 
            this.lblexite.BackColor = Color.Transparent;
            this.lblexite.Dock = DockStyle.Top;
            this.lblexite.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblexite.ForeColor = Color.FromArgb(153, 153, 153);
            this.lblexite.Location = new Point(0, 175);
            this.lblexite.Margin = new Padding(0);
            this.lblexite.Name = "lblexite";
            this.lblexite.Padding = new Padding(7, 0, 0, 0);
            this.lblexite.Size = new Size(128, 35);
            this.lblexite.TabIndex = 3;
            this.lblexite.Text = "退出登录";
            this.lblexite.TextAlign = ContentAlignment.MiddleLeft;
            this.lblexite.MouseClick += new MouseEventHandler(this.lblexite_MouseClick);
            this.lblexite.MouseEnter += new EventHandler(this.Label_MouseEnter);
            this.lblexite.MouseLeave += new EventHandler(this.Label_MouseLeave);
            // 
            // lblSignIn
            // 
            this.lblSignIn.BackColor = Color.Transparent;
            this.lblSignIn.Dock = DockStyle.Top;
            this.lblSignIn.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblSignIn.ForeColor = Color.FromArgb(153, 153, 153);
            this.lblSignIn.Location = new Point(0, 0);
            this.lblSignIn.Margin = new Padding(0);
            this.lblSignIn.Name = "lblSignIn";
            this.lblSignIn.Padding = new Padding(7, 0, 0, 0);
            this.lblSignIn.Size = new Size(128, 35);
            this.lblSignIn.TabIndex = 4;
            this.lblSignIn.Text = "签到";
            this.lblSignIn.TextAlign = ContentAlignment.MiddleLeft;
            this.lblSignIn.MouseClick += new MouseEventHandler(this.lblSignIn_MouseClick);
            this.lblSignIn.MouseEnter += new EventHandler(this.Label_MouseEnter);
            this.lblSignIn.MouseLeave += new EventHandler(this.Label_MouseLeave);
            // 
            // lblDeskpan
            // 
            this.lblDeskpan.BackColor = Color.Transparent;
            this.lblDeskpan.Dock = DockStyle.Top;
            this.lblDeskpan.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblDeskpan.ForeColor = Color.FromArgb(153, 153, 153);
            this.lblDeskpan.Location = new Point(0, 105);
            this.lblDeskpan.Margin = new Padding(0);
            this.lblDeskpan.Name = "lblDeskpan";
            this.lblDeskpan.Padding = new Padding(7, 0, 0, 0);
            this.lblDeskpan.Size = new Size(128, 35);
            this.lblDeskpan.TabIndex = 5;
            this.lblDeskpan.Text = "个人网盘";
            this.lblDeskpan.TextAlign = ContentAlignment.MiddleLeft;
            this.lblDeskpan.MouseClick += new MouseEventHandler(this.lblDeskpan_MouseClick);
            this.lblDeskpan.MouseEnter += new EventHandler(this.Label_MouseEnter);
            this.lblDeskpan.MouseLeave += new EventHandler(this.Label_MouseLeave);
            // 
            // LeftLayout_List
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(42, 45, 50);
            this.Controls.Add(this.lblexite);
            this.Controls.Add(this.lblSetting);
            this.Controls.Add(this.lblDeskpan);
            this.Controls.Add(this.lblAudioMeeting);
            this.Controls.Add(this.lblVideoMeeting);
            this.Controls.Add(this.lblSignIn);
            this.Name = "LeftLayout_List";
            this.Size = new Size(128, 215);
            this.ResumeLayout(false);
        }
    }
}
