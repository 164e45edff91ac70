using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BaseControls;

namespace WinFrmTalk.View
{
    /// <summary>
    /// 每日签到 (the left menu's "签到"): the seven days of the user's sign-in round, each signed or
    /// not, with today at TodayIndex; the left menu fills both once sign/sign/query/map answers.
    /// "签到" signs today in (sign/sign/add), and the main window then counts as signed in.
    /// </summary>
    public class FrmSignIn : FrmBase
    {
        private readonly Label[] days = new Label[7];
        private readonly ButtonEx btnSignIn;
        private List<int> signInList;

        public FrmSignIn()
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            Font = Applicate.myFont;
            ClientSize = new Size(460, 200);
            Text = LanguageXmlUtils.GetValue("sign", "签到");
            for (int i = 0; i < days.Length; i++)
            {
                days[i] = new Label { Bounds = new Rectangle(20 + i * 60, 40, 56, 64), TextAlign = ContentAlignment.MiddleCenter, BackColor = Color.FromArgb(245, 245, 245) };
            }
            btnSignIn = new ButtonEx
            {
                Bounds = new Rectangle(170, 136, 120, 34), Raduis = 3, Cursor = Cursors.Hand, Enabled = false, Text = LanguageXmlUtils.GetValue("sign", "签到"),
                FillColor = Color.FromArgb(49, 201, 49), FrameColor = Color.FromArgb(49, 201, 49), EnterColor = Color.FromArgb(26, 173, 25), ForeColor = Color.White
            };
            btnSignIn.Click += (s, e) => SignInToday();
            Controls.AddRange(days);
            Controls.Add(btnSignIn);
        }

        /// <summary>Today's place in SignInList.</summary>
        public int TodayIndex { get; set; }

        /// <summary>The round's days in order, 1 signed and 0 not; setting it shows them.</summary>
        public List<int> SignInList
        {
            get { return signInList; }
            set
            {
                signInList = value;
                ShowDays();
            }
        }

        private void ShowDays()
        {
            for (int i = 0; i < days.Length; i++)
            {
                bool signed = signInList != null && i < signInList.Count && signInList[i] == 1;
                days[i].Text = string.Format(LanguageXmlUtils.GetValue("sign_day", "第{0}天"), i + 1) + "\n" + (signed ? LanguageXmlUtils.GetValue("signed", "已签到") : "");
                days[i].ForeColor = i == TodayIndex ? Color.FromArgb(26, 173, 25) : Color.FromArgb(50, 50, 51);
            }
            bool todaySigned = signInList != null && TodayIndex < signInList.Count && signInList[TodayIndex] == 1;
            btnSignIn.Enabled = signInList != null && !todaySigned;
            btnSignIn.Text = todaySigned ? LanguageXmlUtils.GetValue("signed", "已签到") : LanguageXmlUtils.GetValue("sign", "签到");
        }

        private void SignInToday()
        {
            btnSignIn.Enabled = false;
            HttpUtils.Instance.Post().Url(Applicate.URLDATA.data.apiUrl + "sign/sign/add")
                .AddParams("userId", Applicate.MyAccount.userId)
                .Build(false).Execute((success, result) =>
                {
                    if (!success)
                    {
                        btnSignIn.Enabled = true;
                        return;
                    }
                    signInList[TodayIndex] = 1;
                    ShowDays();
                    FrmMain frmMain = Applicate.GetWindow<FrmMain>();
                    if (frmMain != null)
                    {
                        frmMain.IsSignIn = true;
                    }
                    ShowTip(LanguageXmlUtils.GetValue("sign_succeeded", "签到成功"), true);
                });
        }
    }
}
