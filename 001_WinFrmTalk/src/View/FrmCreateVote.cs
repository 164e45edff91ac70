/*
 * A vote-creation dialog collects a title, a list of option inputs, a single/multi choice mode and
 * a public/hidden result setting, then posts them to the server's vote endpoint. The constructor
 * localizes text and wires events, and Load builds the ordered item list that later handlers
 * depend on. The confirm click validates input, joins the options into one comma-separated string
 * and posts it. The inner panel pl_view scrolls inside the clipping panel pl_group by taking a
 * negative Y offset. Adding or removing options, the scroll bar and the mouse wheel all move that
 * offset and keep the scroll progress in step with it. BindData has to set GroupId before confirm,
 * because GroupId is what gets sent as groupId.
 */
namespace WinFrmTalk.View
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Text;


    public partial class FrmCreateVote : FrmBase
    {
        /// <summary>
        /// Ordered list of option inputs, kept in the same order as the options panel; it stays
        /// null until Load runs, and AddItem_Click reads its Count, so Load must come first.
        /// </summary>
        private List<VoteInputItem> itemControl;
        public string GroupId { get; private set; }

        /// <summary>
        /// Blocks a second post while a request is in flight; the response callback clears it
        /// whether or not the request succeeded.
        /// </summary>
        private bool Creating = false;
        private void LoadLanguageText()
        {
            if (!Applicate.ENABLE_MULTI_LANGUAGE) return;
            lblName.Text = LanguageXmlUtils.GetValue("voting_topic", lblName.Text);
            tvTitle.HintText = LanguageXmlUtils.GetValue("please_enter_a_title", tvTitle.HintText);
            lblDescrip.Text = LanguageXmlUtils.GetValue("voting_options", lblDescrip.Text);
            label1.Text = LanguageXmlUtils.GetValue("add_options", label1.Text);
            label2.Text = LanguageXmlUtils.GetValue("voting_mode", label2.Text);
            label3.Text = LanguageXmlUtils.GetValue("voting_results", label3.Text);
            btnInviteFrds.Text = LanguageXmlUtils.GetValue("btn_ok", btnInviteFrds.Text);
            buttonEx1.Text = LanguageXmlUtils.GetValue("btn_cancel", buttonEx1.Text);
            rb_mode1.Text1 = LanguageXmlUtils.GetValue("single", rb_mode1.Text1);
            rb_mode2.Text1 = LanguageXmlUtils.GetValue("multi", rb_mode2.Text1);
            rb_result1.Text1 = LanguageXmlUtils.GetValue("public", rb_result1.Text1);
            rb_result2.Text1 = LanguageXmlUtils.GetValue("not_public", rb_result2.Text1);
            // The hint is the localized word plus a 1-based index, so "选项" + 1 gives "选项1".
            text_item1.HintText = LanguageXmlUtils.GetValue("option", "选项")+1;
            text_item2.HintText = LanguageXmlUtils.GetValue("option", "选项")+2;
            text_item3.HintText = LanguageXmlUtils.GetValue("option", "选项")+3;
            if (Applicate.LANGUAGE_TAG == "en")
                this.Width = 520;
        }
        public FrmCreateVote()
        {
            InitializeComponent();
            LoadLanguageText();
            this.Load += new EventHandler(FrmCreateVote_Load);
            scroll_bar.ScrollChangeListener += new TestListView.XScrollBar.EventProgressHandler(Scroll_bar_ScrollChangeListener);
            buttonEx1.Click += (sender, e) => Close();
            // Runs after InitializeComponent so the designer's child controls already exist;
            // options added later hook the wheel themselves in AddItem_Click.
            AddCrlMouseWheel(this);
        }

        /// <summary>
        /// Recursively subscribes every descendant of crl, containers and their children alike, to
        /// the shared wheel handler; crl itself is not subscribed.
        /// </summary>
        private void AddCrlMouseWheel(Control crl)
        {
            foreach (Control view in crl.Controls)
            {
                if (view.Controls.Count > 0)
                {
                    AddCrlMouseWheel(view);
                }
                view.MouseWheel += View_MouseWheel;
            }
        }

        private void FrmCreateVote_Load(object sender, EventArgs e)
        {
            itemControl = new List<VoteInputItem>();
            itemControl.Add(text_item1);
            itemControl.Add(text_item2);
            itemControl.Add(text_item3);

            // Only the third input gets a remove handler, because the first two are not closable
            // and CheckItemNotNull relies on them always being present.
            text_item3.RemoveClick += new EventHandler(RemoveItem_Click);
            this.ChangeText(LanguageXmlUtils.GetValue("create_a_poll", "发起投票"));
        }

        internal void BindData(string userId)
        {
            // The value passed in is what HttpCreateVote sends as groupId.
            this.GroupId = userId;
        }

        private void btnInviteFrds_Click(object sender, EventArgs e)
        {
            // Checks run in order: title empty, title over 30 characters, first two options
            // present, then option length inside GetOptions; the first failure shows a tip and
            // stops.
            string title = tvTitle.Text.Trim();
            if (UIUtils.IsNull(title))
            {
                this.ShowTip(LanguageXmlUtils.GetValue("the_voting_subject_cannot_be_empty", "投票主题不能为空"), true);
                return;
            }
            if(title.Length> 30)
            {
                this.ShowTip(LanguageXmlUtils.GetValue("the_voting_subject_cannot_exceed", "投票主题不能超过30个字符"), true);
                return;
            }
            if(CheckItemNotNull())
                return;
            string option = GetOptions();
            // GetOptions returns an empty string after an over-long option, so in that case
            // nothing is posted.
            if (!UIUtils.IsNull(option)) 
            {
                HttpCreateVote(title, this.GroupId, option);
            }
        }

        private void HttpCreateVote(string title, string groupId, string option)
        {
            if (Creating) return;
            Creating = true;
            HttpUtils.Instance.Post()
               .Url(Applicate.URLDATA.data.apiUrl + "client/vote/add")
               .AddParams("endTime", "-1")
               .AddParams("groupId", groupId)
               .AddParams("publicResult", GetResultMode())
               .AddParams("title", title)
               .AddParams("type", GetModeType())
               .AddParams("voteItemList", option)
               .Build(false)
               .Execute((sccess, data) =>
               {
                   // On failure the form stays open, and resetting Creating lets the user retry.
                   if (sccess)
                   {
                       HttpUtils.Instance.PopView(this);
                       this.Close();
                   }
                   Creating = false;
               });
        }

        private string GetResultMode()
        {
            // "1" when Public is checked, otherwise "0".
            return rb_result1.Checked ? "1" : "0";
        }

        private string GetModeType()
        {
            // "0" for single choice, "1" for multiple choice.
            return rb_mode1.Checked ? "0" : "1";
        }

        private string GetOptions()
        {
            if (!UIUtils.IsNull(itemControl))
            {
                StringBuilder sBuilder = new StringBuilder();
                foreach (VoteInputItem view in itemControl)
                {
                    // Line breaks are stripped, and blank inputs such as an empty optional row are
                    // skipped; every kept option gets a trailing comma, so "A" and "B" give
                    // "A,B,".
                    string text = view.Text.Trim().Replace("\r", "").Replace("\n", "");
                    if (!UIUtils.IsNull(text))
                    {
                        // One option over 20 characters turns that input red and abandons the
                        // whole string.
                        if (text.Length > 20)
                        {
                            view.ForeColor = System.Drawing.Color.Red;
                            this.ShowTip(LanguageXmlUtils.GetValue("the_number_of_voting_options_is_less_than_20_words", "投票选项字数在20个以内"), true);
                            return "";
                        }
                        sBuilder.Append(text);
                        sBuilder.Append(",");
                    }
                }
                return sBuilder.ToString();
            }
            return "";
        }

        private bool CheckItemNotNull()
        {
            // Only the first two inputs are checked because they are the ones that cannot be
            // removed.
            if (UIUtils.IsNull(text_item1.Text.Trim()))
            {
                text_item1.Error();
                this.ShowTip(LanguageXmlUtils.GetValue("please_fill_in_at_least_2_options", "请填写至少2个选项"), true);
                return true;
            }
            if (UIUtils.IsNull(text_item2.Text.Trim()))
            {
                text_item2.Error();
                this.ShowTip(LanguageXmlUtils.GetValue("please_fill_in_at_least_2_options", "请填写至少2个选项"), true);
                return true;
            }
            return false;
        }

        private void AddItem_Click(object sender, EventArgs e)
        {
            // The cap of 12 counts every input, including the three from the designer.
            if (itemControl.Count >= 12)
            {
                this.ShowTip(LanguageXmlUtils.GetValue("up_to_12_options_can_be_added", "最多只能增加12个选项"), true);
                return;
            }
            VoteInputItem item = new VoteInputItem();
            item.BackColor = System.Drawing.Color.White;
            // Hint number and name come from the current count, so after removing row 3 of 3, the
            // next added row is again numbered 3.
            item.HintText = LanguageXmlUtils.GetValue("option", "选项") + (itemControl.Count + 1);
            item.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            item.Name = "text_item" + (itemControl.Count + 1);
            item.Size = new System.Drawing.Size(384, 28);
            item.TabIndex = 111;
            item.MouseWheel += View_MouseWheel;
            item.RemoveClick += new EventHandler(RemoveItem_Click);
            item.AvailableClose = true;
            options.Controls.Add(item);
            itemControl.Add(item);
            // Each row is 28 high plus a 10 bottom margin, so 38 per row; three rows give 114 and
            // 114 + 176 = 290, which is the designer height. Four rows give 328, which exceeds
            // pl_group's 293 and brings up the scroll bar.
            options.Height = options.Controls.Count * 38;
            pl_view.Height = options.Height + 176;
            // Shifts the content up by roughly one row so the new input comes into view.
            UpdateControlLocate(pl_view, pl_view.Location.Y - 40);
            RefreshScrollLocate();
        }

        private void RemoveItem_Click(object sender, EventArgs e)
        {
            VoteInputItem item = sender as VoteInputItem;
            options.Controls.Remove(item);
            itemControl.Remove(item);
            options.Height = options.Controls.Count * 38;
            pl_view.Height = options.Height + 176;
            // Scrolls back down by a row when at least 40 pixels are hidden; a smaller partial
            // offset snaps to 0 so the top never leaves a gap.
            if (pl_view.Location.Y <= -40)
            {
                UpdateControlLocate(pl_view, pl_view.Location.Y + 40);
            }
            else if (pl_view.Location.Y < 0)
            {
                UpdateControlLocate(pl_view, 0);
            }
            RefreshScrollLocate();
        }

        private void RefreshScrollLocate()
        {
            if (pl_view.Height <= pl_group.Height)
            {
                scroll_bar.Visible = false;
                return;
            }
            else
            {
                if (!scroll_bar.Visible)
                    scroll_bar.Visible = true;
            }
            // maxOffset is negative and Y lies between maxOffset and 0, so Y / maxOffset falls
            // from 0 to 1. With four rows, maxOffset is -35, and Y = -35 gives progress 100.
            float maxOffset = pl_group.Height - pl_view.Height;
            int valueProgress = Convert.ToInt32(pl_view.Location.Y / maxOffset * 100);
            this.scroll_bar.SetProgress(valueProgress);
        }

        private void Scroll_bar_ScrollChangeListener()
        {
            if (pl_view.Height <= pl_group.Height)
            {
                scroll_bar.Visible = false;
                return;
            }
            float maxOffset = pl_group.Height - pl_view.Height;
            // This is the inverse of RefreshScrollLocate: progress 50 with maxOffset -35 gives
            // -17.5, which Convert.ToInt32 rounds to even as -18.
            float value = (float)(maxOffset * scroll_bar.Value) / 100;
            UpdateControlLocate(pl_view, Convert.ToInt32(value));
        }

        private void UpdateControlLocate(Control view, int y)
        {
            var frmLocate = view.Location;
            frmLocate.Y = y;
            view.Location = frmLocate;
        }

        private void View_MouseWheel(object sender, MouseEventArgs e)
        {
            if (pl_view.Height <= pl_group.Height)
            {
                return;
            }
            // A quarter of Delta, so a standard 120-unit notch moves 30 pixels; a positive value
            // moves content down toward the top.
            int value = e.Delta >> 2;
            if (value >= 0)
            {
                // Already at the top, so there is nothing to scroll up.
                if (pl_view.Location.Y == 0)
                {
                    return;
                }
                if (pl_view.Location.Y > 0)
                {
                    // Clamps the step so Y lands exactly on 0 and never goes above it.
                    value = -pl_view.Location.Y;
                }
                else if (Math.Abs(pl_view.Location.Y) < value)
                {
                    value = Math.Abs(pl_view.Location.Y);
                }
            }
            else
            {
                int maxOffset = pl_view.Height - pl_group.Height;
                // When Y + value would pass the bottom limit (group height minus view height), the
                // step is cut to land exactly on it. For example, with maxOffset 35, Y -20 and
                // value -30, the step becomes 20 - 35 = -15 and Y ends at -35.
                if (pl_group.Height - pl_view.Height - value > pl_view.Location.Y)
                {
                    value = Math.Abs(pl_view.Location.Y) - maxOffset;
                }
            }
            if (value == 0)
            {
                return;
            }
            UpdateControlLocate(pl_view, pl_view.Location.Y + value);
            RefreshScrollLocate();
        }

        private void RB_Mode_MouseClick(object sender, MouseEventArgs e)
        {
            // The two custom radio buttons are not grouped automatically, so each click sets the
            // pair explicitly to keep exactly one checked.
            rb_mode1.Checked = sender == rb_mode1;
            rb_mode2.Checked = !(sender == rb_mode1);
        }
        private void RsultMode_MouseClick(object sender, MouseEventArgs e)
        {
            // Same pairing rule for the result-visibility buttons.
            rb_result1.Checked = sender == rb_result1;
            rb_result2.Checked = !(sender == rb_result1);
        }
    }
}
