using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BaseControls;
using Newtonsoft.Json.Linq;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;

namespace WinFrmTalk.View
{
    /// <summary>
    /// 搜索公司: companies found by name (org/company/search), each with its creator and size; "申请加入"
    /// asks its creator to let the user in (org/company/apply/join), and the company then shows in
    /// the tree as waiting.
    /// </summary>
    public class FrmCompanyQuery : FrmBase
    {
        private readonly FlowLayoutPanel list = CompanyRows.NewList(84);

        public FrmCompanyQuery()
        {
            CompanyRows.Setup(this, LanguageXmlUtils.GetValue("search_company", "搜索公司"));
            var search = new UserSearch
            {
                Bounds = new Rectangle(20, 46, 340, 28),
                FillColor = Color.FromArgb(240, 240, 240),
                BackColor = Color.White,
                tips = LanguageXmlUtils.GetValue("input_company_name", "输入公司名称")
            };
            search.SearchEvent += Search;
            Controls.AddRange(new Control[] { search, list });
        }

        public void Search(string keyword)
        {
            if (UIUtils.IsNull(keyword))
            {
                return;
            }
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "org/company/search")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("keyword", keyword).Build()
                .ExecuteJson<JArray>((success, companies) =>
                {
                    if (!success || IsDisposed)
                    {
                        return;
                    }
                    CompanyRows.Fill(list, companies.Select(c => CompanyRows.NewRow(list, null, (string)c["companyName"],
                        string.Format(LanguageXmlUtils.GetValue("company_creator_size", "创建者 {0}，{1}人"), c["nickname"], c["empNum"]),
                        ApplyButton((string)c["id"], (int)c["state"]))));
                });
        }

        // state 1: a member already; 2: asked already; 0: may ask
        private ButtonEx ApplyButton(string companyId, int state)
        {
            ButtonEx button = CompanyRows.NewButton(state == 1 ? LanguageXmlUtils.GetValue("joined", "已加入") : state == 2 ? LanguageXmlUtils.GetValue("applied", "已申请") : LanguageXmlUtils.GetValue("apply_join", "申请加入"), state == 0);
            button.Click += (s, e) =>
            {
                if (!button.Enabled)
                {
                    return;
                }
                HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "org/company/apply/join")
                    .AddParams("access_token", Applicate.Access_Token)
                    .AddParams("companyId", companyId).Build()
                    .Execute((success, data) =>
                    {
                        if (success)
                        {
                            CompanyRows.Disable(button, LanguageXmlUtils.GetValue("applied", "已申请"));
                            ShowTip(LanguageXmlUtils.GetValue("apply_sent_wait_review", "已发送申请，等待审核"));
                            Messenger.Default.Send(companyId, "join_company");
                        }
                    });
            };
            return button;
        }
    }

    /// <summary>
    /// 新的同事: the requests to join the user's companies (kept in the chat of the company notice
    /// account), newest first; "同意" lets the user in (org/company/apply/agree), "拒绝" refuses
    /// (org/company/apply/refuse). A handled request leaves the list; opening it clears the red dot.
    /// </summary>
    public class FrmCompanyVerfiy : FrmBase
    {
        private readonly FlowLayoutPanel list = CompanyRows.NewList(46);

        public FrmCompanyVerfiy()
        {
            CompanyRows.Setup(this, LanguageXmlUtils.GetValue("new_colleague", "新的同事"));
            Controls.Add(list);
            LoadRequests();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LocalDataUtils.SetIntData("company_notify" + Applicate.MyAccount.userId, 0);
            Messenger.Default.Send(0, "company_verify_notify");
        }

        public void LoadRequests()
        {
            List<MessageObject> requests = MessageObjectDao.Instance.GetCompanyApplyMessage() ?? new List<MessageObject>();
            CompanyRows.Fill(list, requests.Select(msg =>
            {
                var agree = CompanyRows.NewButton(LanguageXmlUtils.GetValue("agree", "同意"), true);
                var refuse = CompanyRows.NewButton(LanguageXmlUtils.GetValue("refuse", "拒绝"), true);
                Panel row = CompanyRows.NewRow(list, msg.fromUserId, msg.fromUserName, string.Format(LanguageXmlUtils.GetValue("apply_join_company", "申请加入 {0}"), msg.content), agree, refuse);
                agree.Click += (s, e) => Answer(msg, row, true);
                refuse.Click += (s, e) => Answer(msg, row, false);
                return row;
            }));
        }

        private void Answer(MessageObject msg, Panel row, bool agree)
        {
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + (agree ? "org/company/apply/agree" : "org/company/apply/refuse"))
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("companyId", msg.objectId)
                .AddParams("userId", msg.fromUserId).Build()
                .Execute((success, data) =>
                {
                    if (success)
                    {
                        MessageObjectDao.Instance.ClearCompanyApplyMessage(msg.fromUserId, msg.objectId);
                        LoadRequests();
                        if (agree)
                        {
                            Messenger.Default.Send(msg.objectId, "join_company");
                        }
                    }
                });
        }
    }

    /// <summary>The look both company windows share: a list of rows with a picture, two lines and buttons.</summary>
    internal static class CompanyRows
    {
        public static void Setup(FrmBase form, string title)
        {
            form.FormBorderStyle = FormBorderStyle.None;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.BackColor = Color.White;
            form.Font = Applicate.myFont;
            form.ClientSize = new Size(380, 520);
            form.Text = title;
        }

        public static FlowLayoutPanel NewList(int top)
        {
            return new FlowLayoutPanel { Bounds = new Rectangle(1, top, 378, 518 - top), FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true, BackColor = Color.White };
        }

        public static void Fill(FlowLayoutPanel list, IEnumerable<Control> rows)
        {
            var old = list.Controls.Cast<Control>().ToList();
            list.Controls.Clear();
            old.ForEach(c => c.Dispose());
            list.Controls.AddRange(rows.ToArray());
            if (list.Controls.Count == 0)
            {
                list.Controls.Add(new Label { AutoSize = false, Size = new Size(360, 60), TextAlign = ContentAlignment.MiddleCenter, ForeColor = Color.Gray, Text = LanguageXmlUtils.GetValue("no_data", "暂无数据") });
            }
        }

        /// <summary>A row: the user's avatar (userId set) or the company picture, name, detail and buttons at the right.</summary>
        public static Panel NewRow(FlowLayoutPanel list, string userId, string name, string detail, params ButtonEx[] buttons)
        {
            var row = new Panel { Size = new Size(list.ClientSize.Width - SystemInformation.VerticalScrollBarWidth, 56), Margin = Padding.Empty };
            var pic = new AvatarViewx { Bounds = new Rectangle(16, 8, 40, 40), SizeMode = PictureBoxSizeMode.StretchImage };
            if (userId == null)
            {
                pic.Image = Properties.Resources.ic_Company;
            }
            else
            {
                AvatarLoader.Instance.DisplayAvatar(userId, name, pic);
            }
            int right = row.Width - 10;
            foreach (ButtonEx button in Enumerable.Reverse(buttons))
            {
                right -= button.Width;
                button.Location = new Point(right, 15);
                right -= 8;
            }
            row.Controls.Add(pic);
            row.Controls.Add(new Label { AutoSize = false, AutoEllipsis = true, Bounds = new Rectangle(66, 8, right - 70, 20), Text = name, ForeColor = Color.FromArgb(51, 51, 51) });
            row.Controls.Add(new Label { AutoSize = false, AutoEllipsis = true, Bounds = new Rectangle(66, 30, right - 70, 20), Text = detail, ForeColor = Color.Gray });
            row.Controls.AddRange(buttons);
            return row;
        }

        public static ButtonEx NewButton(string text, bool enabled)
        {
            var button = new ButtonEx { Text = text, Size = new Size(64, 26), Raduis = 3, Cursor = Cursors.Hand, ForeColor = Color.White };
            if (enabled)
            {
                button.FillColor = Applicate.BackColor;
                button.EnterColor = Applicate.EnterColor;
                button.FrameColor = Applicate.FrameColor;
            }
            else
            {
                Disable(button, text);
            }
            return button;
        }

        public static void Disable(ButtonEx button, string text)
        {
            button.Text = text;
            button.Enabled = false;
            button.FillColor = button.EnterColor = button.FrameColor = Color.Silver;
        }
    }
}
