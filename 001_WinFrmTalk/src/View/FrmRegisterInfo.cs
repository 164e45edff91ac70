using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BaseControls;

namespace WinFrmTalk.View
{
    /// <summary>
    /// 编辑资料: one's own profile (nickname, sex, birthday, signature). LoadShow shows it filled
    /// from user/get (the signed-in account's nickname alone when that fails); saving sends
    /// user/update, and on success the new nickname becomes the account's and is told to the
    /// windows that show it ("modify_my_nickname").
    /// </summary>
    public class FrmRegisterInfo : FrmBase
    {
        private readonly TextBox txtNickname, txtDescription;
        private readonly RadioButton rdoMale, rdoFemale;
        private readonly DateTimePicker dtpBirthday;
        private readonly ButtonEx btnSave;
        private bool saving;

        public FrmRegisterInfo()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            Font = Applicate.myFont;
            ClientSize = new Size(360, 300);
            Text = LanguageXmlUtils.GetValue("edit_info", "编辑资料");
            // Nickname length is capped at 20 and the signature at 60.
            txtNickname = new TextBox { Bounds = new Rectangle(100, 56, 230, 28), BorderStyle = BorderStyle.FixedSingle, MaxLength = 20 };
            rdoMale = new RadioButton { Bounds = new Rectangle(100, 98, 80, 24), Text = LanguageXmlUtils.GetValue("male", "男"), Checked = true };
            rdoFemale = new RadioButton { Bounds = new Rectangle(190, 98, 100, 24), Text = LanguageXmlUtils.GetValue("female", "女") };
            // MaxDate keeps a future birthday from being picked.
            dtpBirthday = new DateTimePicker { Bounds = new Rectangle(100, 136, 230, 28), Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd", MaxDate = DateTime.Today };
            txtDescription = new TextBox { Bounds = new Rectangle(100, 178, 230, 56), BorderStyle = BorderStyle.FixedSingle, Multiline = true, MaxLength = 60 };
            btnSave = new ButtonEx
            {
                Bounds = new Rectangle(266, 252, 64, 30), Raduis = 3, Cursor = Cursors.Hand, Text = LanguageXmlUtils.GetValue("btn_save", "保存"),
                FillColor = Color.FromArgb(49, 201, 49), FrameColor = Color.FromArgb(49, 201, 49), EnterColor = Color.FromArgb(26, 173, 25), ForeColor = Color.White
            };
            btnSave.Click += (s, e) => Save();
            Controls.AddRange(new Control[]
            {
                Caption(LanguageXmlUtils.GetValue("nickname", "昵称"), 60), txtNickname,
                Caption(LanguageXmlUtils.GetValue("sex", "性别"), 100), rdoMale, rdoFemale,
                Caption(LanguageXmlUtils.GetValue("birthday", "出生日期"), 140), dtpBirthday,
                Caption(LanguageXmlUtils.GetValue("signature", "个性签名"), 182), txtDescription, btnSave
            });
        }

        private static Label Caption(string text, int top)
        {
            return new Label { Bounds = new Rectangle(20, top, 78, 22), Text = text, ForeColor = Color.FromArgb(50, 50, 51) };
        }

        /// <summary>Shows the window with the account's profile.</summary>
        public void LoadShow()
        {
            // The window shows at once with the account's cached nickname. user/get fills in the
            // rest when it answers.
            txtNickname.Text = Applicate.MyAccount.nickname;
            Show();
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "user/get")
                .AddParams("access_token", Applicate.Access_Token)
                .NoErrorTip()
                .Build(false)
                .Execute((success, data) =>
                {
                    // On failure no error tip appears and the other fields keep their defaults.
                    if (!success || IsDisposed)
                    {
                        return;
                    }
                    txtNickname.Text = UIUtils.DecodeString(data, "nickname") ?? txtNickname.Text;
                    // Female only when "sex" is present and 0. A missing key counts as male,
                    // matching the "1"/"0" that Save sends.
                    rdoFemale.Checked = UIUtils.DecodeInt(data, "sex") == 0 && data.ContainsKey("sex");
                    rdoMale.Checked = !rdoFemale.Checked;
                    long birthday = UIUtils.DecodeLong(data, "birthday");
                    // A birthday of 0 or less leaves the picker at its default date.
                    if (birthday > 0)
                    {
                        DateTime date = Helpers.StampToDatetime(birthday).Date;
                        // The date is clamped because the picker throws when Value is set outside
                        // MinDate..MaxDate.
                        dtpBirthday.Value = date > dtpBirthday.MaxDate ? dtpBirthday.MaxDate : date < dtpBirthday.MinDate ? dtpBirthday.MinDate : date;
                    }
                    txtDescription.Text = UIUtils.DecodeString(data, "description") ?? "";
                });
        }

        private void Save()
        {
            string nickname = txtNickname.Text.Trim();
            if (UIUtils.IsNull(nickname))
            {
                ShowTip(LanguageXmlUtils.GetValue("nickname_cannot_be_empty", "昵称不能为空"), true);
                return;
            }
            // The guard runs after validation. It blocks a second request until the reply, and the
            // callback resets it whether the request succeeded or failed.
            if (saving)
            {
                return;
            }
            saving = true;
            // Local midnight of the chosen day, in seconds since 1970 UTC. For 2000-01-01 at UTC+8
            // that is 946684800 − 28800 = 946656000.
            long birthday = (long)(dtpBirthday.Value.Date.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "user/update")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams(new Dictionary<string, string>
                {
                    { "nickname", nickname },
                    { "sex", rdoMale.Checked ? "1" : "0" },
                    { "birthday", birthday.ToString() },
                    { "description", txtDescription.Text.Trim() }
                })
                .Build(false)
                .Execute((success, data) =>
                {
                    saving = false;
                    if (!success)
                    {
                        return;
                    }
                    // Only a successful save changes the account's nickname and tells the other
                    // windows.
                    Applicate.MyAccount.nickname = nickname;
                    Messenger.Default.Send(nickname, "modify_my_nickname");
                    HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("modification_succeeded", "修改成功"));
                    // The window may close while the request runs. The account is updated anyway,
                    // and only Close is skipped.
                    if (!IsDisposed)
                    {
                        Close();
                    }
                });
        }
    }
}
