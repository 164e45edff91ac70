/*
 * Shows one vote from a chat, lets the user cast it and lets its creator manage it. BindData sets
 * the ids, the Load handler fetches the vote, and UpdateFormContent rebuilds one VoteResultItem
 * per option, with itemControl and itemDatas kept in the same order. Voting takes two clicks on
 * btnConfirm: the first makes every option pickable, and the second posts the picks and reloads on
 * success. The creator's menu resends the vote, toggles public results, or deletes or stops it;
 * the last two record a local state and close the form. pl_view slides inside pl_group under the
 * wheel and the scroll bar, which are kept in step as a 0 to 100 percentage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using WinFrmTalk.Controls;
using WinFrmTalk.Customer.Vote;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.Properties;

namespace WinFrmTalk.View
{
    /// <summary>
    /// 投票详情
    /// </summary>
    public partial class FrmVoteDetails : FrmBase
    {
        /// <summary>
        /// Option controls in the order the server lists them; they are cleared and refilled on
        /// each load, and GetOptions reads the picks from them.
        /// </summary>
        private List<VoteResultItem> itemControl;
        /// <summary>
        /// Option data in the same order as itemControl, searched by id when an item is clicked to
        /// open its voter list.
        /// </summary>
        private List<VoteItemData> itemDatas;
        /// <summary>
        /// The last option picked in selection mode; in single-select it is set back to state 0
        /// when another option is picked.
        /// </summary>
        private VoteResultItem lastSelected;

        public string VoteId { get; private set; }
        public string ChatId { get; private set; }

        public MessageObject messageObject { get; private set; }

        /// <summary>
        /// Set by the first click on btnConfirm and cleared only after a vote succeeds.
        /// </summary>
        public bool Selection { get; private set; } //是否处于选择状态
        public bool SingleSelect { get; private set; }
        public bool HaveVote { get; private set; } //是否投票过 投票过就不能在投了
        public bool PublicResult { get; private set; } //是否公开结果
        /// <summary>
        /// True when the vote's creator is the logged-in account; it shows btnMore and, like
        /// PublicResult, lets voter counts and voter lists be seen.
        /// </summary>
        public bool MyCreate { get; private set; } //我创建的投票

        /// <summary>
        /// Wheel handlers go onto every control that exists now; option items built later get
        /// theirs in CreateItemView.
        /// </summary>
        public FrmVoteDetails()
        {
            InitializeComponent();
            LoadLanguageText();
            Icon = Icon.FromHandle(Resources.Icon.Handle);
            Load += FrmCreateVote_Load;
            scroll_bar.ScrollChangeListener += Scroll_bar_ScrollChangeListener;
            itemControl = new List<VoteResultItem>();
            itemDatas = new List<VoteItemData>();
            AddCrlMouseWheel(this);
        }

        private void LoadLanguageText()
        {
            if (!Applicate.ENABLE_MULTI_LANGUAGE) return;

            this.btnConfirm.Text = LanguageXmlUtils.GetValue("vote_now", this.btnConfirm.Text);  // "立即投票";
        }


        /// <summary>
        /// 添加所有子控件滚动事件
        /// </summary>
        /// <param name="crl"></param>
        private void AddCrlMouseWheel(Control crl)
        {
            // Recurses before subscribing, so children nested at any depth get the handler; crl
            // itself is not subscribed, only its descendants.
            foreach (Control item in crl.Controls)
            {
                if (item.Controls.Count > 0)
                {
                    AddCrlMouseWheel(item);
                }

                item.MouseWheel += View_MouseWheel;
            }
        }

        /// <summary>
        /// 界面点击过来的消息
        /// </summary>
        /// <param name="message"></param>
        /// <param name="voteId"></param>
        internal void BindData(MessageObject message, string voteId)
        {
            // Must run before the form is shown, because FrmCreateVote_Load queries the server
            // with VoteId and records state changes under ChatId.
            messageObject = message;
            ChatId = message.ChatJid;
            VoteId = voteId;
        }

        /// <summary>
        /// Also called after a successful vote, and each successful answer replaces the shown
        /// options.
        /// </summary>
        private void FrmCreateVote_Load(object sender, EventArgs e)
        {
            HttpUtils.Instance.Get()
                .Url($"{Applicate.URLDATA.data.apiUrl}client/vote/select")
                .AddParams("id", VoteId)
                .NoErrorTip()//没有找到数据,有几率是删除了语音
                .Build(false)
                .AddErrorListener((code, msg) =>
                {
                    // Only the server's refusal (no such vote) marks it deleted locally, as
                    // deleting it does; a network error (code -1) leaves its state as it is.
                    if (code == -1)
                    {
                        this.ShowTip(msg, true);
                        return;
                    }
                    UpdateEmpty();
                    MessageObjectDao.Instance.UpdateVoteState(ChatId, VoteId, -1);
                })
                .ExecuteJson<VoteInfo>((sccess, result) =>
                {
                    if (sccess)
                    {
                        UpdateFormContent(result);
                    }
                });
            this.ChangeText(LanguageXmlUtils.GetValue("voting_details", this.Text));
        }

        private void UpdateEmpty()
        {
            pl_group.Visible = false;
            // Hides the whole vote panel so only the empty-state picture and text remain.
            UseEmptyText.ShowEmpty(this, Resources.ic_vote_empty, "投票已删除", 0);
        }

        /// <summary>
        /// 更新界面数据
        /// </summary>
        /// <param name="result"></param>
        private void UpdateFormContent(VoteInfo result)
        {
            // Everything from a previous load is dropped first, since a successful vote runs the
            // Load handler again and the options would otherwise appear twice.
            options.Controls.Clear();
            itemControl.Clear();
            itemDatas.Clear();

            HaveVote = result.IsHaveVote();
            // A type of 0 means single choice; any other value is treated as multiple choice.
            SingleSelect = result.type == 0;
            // Only a publicResult of 1 counts as public, and the total vote count is shown only
            // then.
            PublicResult = result.publicResult == 1;
            MyCreate = result.userId == Applicate.MyAccount.userId;

            lab_name.Text = result.nickName;
            AvatarLoader.Instance.DisplayAvatar(result.userId, result.nickName, pic_head);
            tvTime.Text = TimeUtils.FromatTime(result.createTime, "yyyy/MM/dd HH:mm:ss");
            tvTitle.Text = result.title;
            tvOptionMode.Text = SingleSelect ? LanguageXmlUtils.GetValue("single", "单选") : LanguageXmlUtils.GetValue("multi", "多选");
            tvOptionMode.Text += PublicResult ? "" : LanguageXmlUtils.GetValue("not_open_result", "(投票结果不对参与者公开)");  // "(投票结果不对参与者公开)";
            if (PublicResult)
            {
                tvTotal.Text = string.Format(LanguageXmlUtils.GetValue("votes_cast", "已投{0}票"), result.totalCount);  // $"已投{result.totalCount}票";
            }
            else
            {
                tvTotal.Text = "";
            }
            if (result.IsHaveVote())
            {
                btnConfirm.Visible = false;
            }
            else
            {
                btnConfirm.Visible = true;
            }

            if (MyCreate)
            {
                btnMore.Visible = true;
            }
            else
            {
                btnMore.Visible = false;
            }

            //已经结束投票了
            if (result.endTime > 0)
            {
                //隐藏按钮
                btnResendVote.Enabled = false;
                btnStopVote.Enabled = false;
                // A non-zero endTime marks the vote as ended: the ended badge shows and btnConfirm
                // stays hidden even if the user has not voted, while the delete and public-result
                // items stay usable.
                buttonEx1.Visible = true;
                btnConfirm.Visible = false;
            }

            btnVotePublic.Checked = PublicResult;

            // state stays -1 for every option unless the user has voted; then the options they
            // chose get 2 and the rest get -1.
            int state = -1;
            int height = 0;
            foreach (VoteItemData item in result.voteItemList)
            {
                if (result.IsHaveVote()) //如果投过就判断是否选中
                {
                    state = item.IsHaveVote() ? 2 : -1;
                }
                itemDatas.Add(item);
                VoteResultItem control = CreateItemView(item, state, result.totalCount);
                // Each item adds its height plus the 25 px bottom margin from CreateItemView; for
                // example, four items 60 px high give 4 × 85 = 340, so pl_view becomes 490, taller
                // than pl_group's 355, and the scroll bar appears.
                height += control.Height + control.Margin.Bottom;
                options.Controls.Add(control);
                itemControl.Add(control);
            }
            options.Height = height;
            // The extra 150 px covers the header above the options, which start 143 px into
            // pl_view.
            pl_view.Height = height + 150;
            RefreshScrollLocate();
        }

        /// <summary>
        /// 创建单个选项
        /// </summary>
        /// <param name="data"></param>
        private VoteResultItem CreateItemView(VoteItemData data, int state, int totle)
        {
            VoteResultItem view = new VoteResultItem();
            view.Margin = new Padding(0, 0, 0, 25);
            // Names run item_pro0, item_pro1 and so on, because the count is read before the item
            // is added to itemControl.
            view.Name = "item_pro" + itemControl.Count;
            // Voter counts and totals are passed only if results are public or the viewer created
            // the vote; otherwise zeros and false are passed.
            if (PublicResult || MyCreate)
            {
                int size = data.GetUsersCount();
                view.SetItemData(data, state, size, totle, true);
            }
            else
            {
                view.SetItemData(data, state, 0, 0, false);
            }
            // AddCrlMouseWheel covers only the item's children, so the item itself is subscribed
            // on the next line.
            AddCrlMouseWheel(view);
            view.MouseWheel += View_MouseWheel;
            view.MouseClick += Item_MouseClick;
            return view;
        }

        /// <summary>
        /// A two-step button: the first click puts every option into state 0 and relabels the
        /// button, and the second sends the ids picked since then.
        /// </summary>
        private void btnInviteFrds_Click(object sender, EventArgs e)
        {
            if (HaveVote)
            {
                return;
            }
            if (!Selection)
            {
                foreach (VoteResultItem item in itemControl)
                {
                    item.ChangeState(0);
                }
                Selection = true;
                btnConfirm.Text = "确定选择";
            }
            else if (Selection)
            {
                string result = GetOptions();
                if (!UIUtils.IsNull(result))
                {
                    HttpConfirmVote(result);
                }
                else
                {
                    this.ShowTip("请最少选择一项提交", true);
                }
            }
        }

        private void Item_MouseClick(object sender, MouseEventArgs e)
        {
            VoteResultItem view = sender as VoteResultItem;
            if (Selection)
            {
                // State 0 is unpicked and 1 is picked, and a click toggles between them; in
                // single-select, picking an option first resets the previous pick.
                if (view.state == 0)
                {
                    if (SingleSelect && this.lastSelected != null)
                    {
                        //取消上一个选项
                        this.lastSelected.ChangeState(0);
                    }
                    view.ChangeState(1);
                    this.lastSelected = view;
                }
                else
                {
                    view.ChangeState(0);
                    // Clearing lastSelected on any unpick keeps single-select from resetting an
                    // option that is no longer picked.
                    this.lastSelected = null;
                }
            }
            else
            {
                // Outside selection mode a click opens the voter list, reusing the window
                // GetWindow returns if there is one, but only for options with at least one voter.
                VoteItemData itemData = GetVoteItemDataById(view.ItemId);
                if (PublicResult /*公开结果*/|| MyCreate /*我创建的*/)
                {
                    if (itemData.GetUsersCount() > 0)
                    {
                        FrmVoteUserList frm = Applicate.GetWindow<FrmVoteUserList>();
                        if (frm == null)
                        {
                            frm = new FrmVoteUserList();
                        }
                        frm.BindListData(itemData.name, itemData.userList);
                        frm.Show();
                    }
                }
            }
        }

        /// <summary>
        /// 确定已选中的项目,投票
        /// </summary>
        /// <param name="option"></param>
        private void HttpConfirmVote(string option)
        {
            // The button is off while the request is pending; the user has voted only once it
            // succeeds, so a failed vote can be sent again with the same picks.
            btnConfirm.Enabled = false;
            HttpUtils.Instance.Post()
                .Url($"{Applicate.URLDATA.data.apiUrl}client/vote/push")
                .AddParams("voteId", VoteId)
                .AddParams("voteItemIdList", option)
                .Build(false)
                .Execute((sccess, data) =>
                {
                    btnConfirm.Enabled = true;
                    if (sccess)
                    {
                        // Selection is cleared and HaveVote set before reloading, so a click on
                        // btnConfirm during the reload is ignored.
                        Selection = false;
                        HaveVote = true;
                        this.ShowTip(LanguageXmlUtils.GetValue("voting_succeeded", "投票成功"), true);
                        FrmCreateVote_Load(this, null);
                    }
                });
        }

        /// <summary>
        /// 获取已选中的选项
        /// </summary>
        /// <returns></returns>
        private string GetOptions()
        {
            if (!UIUtils.IsNull(itemControl))
            {
                // Each picked id is followed by a comma, so picks a and b give "a,b," with a
                // trailing comma; no picks give an empty string.
                StringBuilder builder = new StringBuilder();
                foreach (VoteResultItem item in itemControl)
                {
                    if (item.state == 1)
                    {
                        builder.Append(item.ItemId);
                        builder.Append(",");
                    }
                }
                return builder.ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 根据指定投票选项id获取数据
        /// </summary>
        /// <param name="voteItemId"></param>
        private VoteItemData GetVoteItemDataById(string voteItemId)
        {
            foreach (VoteItemData itemData in itemDatas)
            {
                if (itemData._id == voteItemId)
                {
                    return itemData;
                }
            }
            // Returns null when no option has that id.
            return null;
        }

        /// <summary>
        /// 刷新滚动条或者隐藏
        /// </summary>
        private void RefreshScrollLocate()
        {
            if (pl_view.Height <= pl_group.Height)
            {
                scroll_bar.Visible = false;
                return;
            }
            if (!scroll_bar.Visible)
            {
                scroll_bar.Visible = true;
            }
            // Scrolling moves pl_view up, so its Y runs from 0 down to pl_group.Height -
            // pl_view.Height, and both values are negative; for example, with 355 and 490 the
            // limit is -135, and Y = -54 gives 54 / 135 × 100 = 40 per cent.
            float overTotal = pl_group.Height - pl_view.Height;
            int value = Convert.ToInt32(((float)pl_view.Location.Y / overTotal) * 100);
            scroll_bar.SetProgress(value);
        }

        /// <summary>
        /// 滚动条滚动监听
        /// </summary>
        private void Scroll_bar_ScrollChangeListener()
        {
            if (pl_view.Height <= pl_group.Height)
            {
                scroll_bar.Visible = false;
                return;
            }
            // The inverse of RefreshScrollLocate: 40 per cent of the -135 limit puts pl_view at Y
            // = -54.
            float oveerTotal = (pl_group.Height - pl_view.Height) * (float)scroll_bar.Value / 100;
            UpdateControlLocate(pl_view, Convert.ToInt32(oveerTotal));
        }

        /// <summary>
        /// 更新控件y坐标
        /// </summary>
        /// <param name="view"></param>
        /// <param name="y"></param>
        private void UpdateControlLocate(Control view, int y)
        {
            // Point is a struct and Location returns a copy, so the new Y takes effect only when
            // the point is assigned back.
            Point point = view.Location;
            point.Y = y;
            view.Location = point;
        }

        /// <summary>
        /// 滚动控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void View_MouseWheel(object sender, MouseEventArgs e)
        {
            if (pl_view.Height <= pl_group.Height)
            {
                return;
            }
            // Shifting right by 2 divides Delta by 4, so one standard notch of 120 becomes a 30 px
            // step; a downward -120 gives -30, since the shift keeps the sign.
            int value = e.Delta >> 2;
            if (value >= 0)//向上滚动
            {
                if (pl_view.Location.Y == 0) //滚动条上滚到顶点,外部容器上滚到顶点
                {
                    return;
                }
                // A positive Y is pulled back to 0; otherwise the step is cut to the distance
                // left, so at Y = -20 a 30 px step moves only 20.
                if (pl_view.Location.Y > 0) //滚动条超出上边界
                {
                    value = -pl_view.Location.Y;
                }
                else if (Math.Abs(pl_view.Location.Y) < value)
                {
                    value = Math.Abs(pl_view.Location.Y); //剩余滚动值
                }
            }
            else//向下滚动
            {
                // A step that would pass the bottom limit is cut to land on it: with limit -135, Y
                // -120 and step -30, -105 is above -120, so the step becomes 120 - 135 = -15 and
                // pl_view ends at -135. At the limit the step comes out 0 and nothing moves.
                if (pl_group.Height - pl_view.Height - value > pl_view.Location.Y) //完全滚动
                {
                    int s = pl_view.Height - pl_group.Height;
                    value = Math.Abs(pl_view.Location.Y) - s;
                }
            }
            if (value == 0)
            {
                return;
            }
            UpdateControlLocate(pl_view, pl_view.Location.Y + value);
            // Keeps the scroll bar position in step with the new Y of pl_view.
            RefreshScrollLocate();
        }

        private void btnMore_Click(object sender, EventArgs e)
        {
            // Opens the creator's menu just below the button.
            contextMenuStrip1.Show(btnMore, 0, btnMore.Height);
        }

        private void btnResendVote_Click(object sender, EventArgs e)
        {
            // Forwards the original vote message to the chat found by ChatId, then sends the new
            // message through Messenger under the update_normal_message token.
            MessageObject msgObj = ChatMessageManager.SendForwardMessage(FriendDao.Instance.GetByUserId(ChatId), this.messageObject);
            Messenger.Default.Send(msgObj, "update_normal_message");
            ShowTipBox("已重发此投票到群组中!", false);
        }

        private void btnDeleteVote_Click(object sender, EventArgs e)
        {
            HttpUtils.Instance.Get().Url($"{Applicate.URLDATA.data.apiUrl}client/vote/delete")
                .AddParams("id", this.VoteId)
                .Build(false).Execute((sccess, result) =>
                {
                    if (sccess)
                    {
                        this.ShowTipBox("已删除此投票", false);
                        // Records state -1 locally, the same value a load records when the server
                        // has no such vote, and then closes the form.
                        MessageObjectDao.Instance.UpdateVoteState(this.ChatId, this.VoteId, -1);
                        HttpUtils.Instance.PopView(this);
                        this.Close();
                    }
                });
        }

        private void btnStopVote_Click(object sender, EventArgs e)
        {
            HttpUtils.Instance.Get().Url($"{Applicate.URLDATA.data.apiUrl}client/vote/stop_vote")
                .AddParams("id", this.VoteId)
                .Build(false).Execute((sccess, result) =>
                {
                    if (sccess)
                    {
                        this.ShowTipBox("已停止此投票", false);
                        // Stopping records state -2 instead, so stopped votes are told apart from
                        // deleted ones (-1).
                        MessageObjectDao.Instance.UpdateVoteState(this.ChatId, this.VoteId, -2);

                        HttpUtils.Instance.PopView(this);
                        this.Close();
                    }
                });
        }

        private void btnVotePublic_Click(object sender, EventArgs e)
        {
            // The check mark flips before the request, and the request sends the new value: 1 to
            // make results public, 0 to hide them.
            btnVotePublic.Checked = !btnVotePublic.Checked;
            string publicResult = btnVotePublic.Checked ? "1" : "0";
            HttpUtils.Instance.Get().Url($"{Applicate.URLDATA.data.apiUrl}client/vote/public_setting")
                .AddParams("id", this.VoteId)
                .AddParams("publicResult", publicResult)
                .Build(false).Execute((sccess, result) =>
                {
                    if (sccess)
                    {
                        // The tip follows the check mark, which already holds the value just sent.
                        if (btnVotePublic.Checked)
                        {
                            this.ShowTipBox("已公开此投票结果", false);
                        }
                        else
                        {
                            this.ShowTipBox("已隐藏此投票结果", false);
                        }
                    }
                });
        }
    }
}
