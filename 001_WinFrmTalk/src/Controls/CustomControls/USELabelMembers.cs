/*
 * A user control that shows group members as UseLaberDel tiles in a flow panel and raises
 * MouseClick_MemberHead or MouseClick_MemberRemove when a tile is clicked. SetGroupMembers fills
 * the panel, optionally putting "add" and "remove" pseudo-members first, and sizes the control to
 * fit. ChangeDeleteMode, ConfirmRemove, SearchLocateMembers and InviteMember then work on the
 * tiles already in the panel. Each of these methods picks out the pseudo-members by their
 * AccessibleName of "add" or "remove" and treats them apart from real members. Height is
 * recalculated at four tiles per row, 68 pixels per row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using System.Text;
using System.Drawing;

using WinFrmTalk.Dictionarys;
using WinFrmTalk.Model;

namespace WinFrmTalk.Controls.CustomControls
{
    /// <summary>
    /// 群标签的自定义控件
    /// </summary>
    public class USELabelMembers : UserControl
    {
        #region 变量

        /// <summary>
        /// Holds the same list object that was passed to SetGroupMembers, including any inserted
        /// pseudo-members.
        /// </summary>
        List<Friend> memberList;

        private IContainer components = null;
        private FlowLayoutPanel flowLayoutPanel1;
        #endregion

        #region 属性
        /// <summary>
        /// 判断控件是否进入删除模式
        /// </summary>
        public bool isDelete { get; private set; }
        #endregion

        #region 事件
        /// <summary>
        /// Raised with the clicked UseLaberDel tile as sender, so handlers can read its
        /// AccessibleName to get the user id.
        /// </summary>
        public event EventHandler MouseClick_MemberHead;
        public event EventHandler MouseClick_MemberRemove;
        #endregion

        #region 构造器
        /// <summary>
        /// 构造一个群标签
        /// </summary>
        public USELabelMembers()
        {
            InitializeComponent();

            this.Load += USEGroupHead_Load;
        }
        #endregion

        #region 事件处理
        /// <summary>
        /// Attached in the constructor but does nothing when the control loads.
        /// </summary>
        private void USEGroupHead_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 成员头像被点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Item_MouseClick(object sender, System.EventArgs e)
        {
            if (MouseClick_MemberHead != null)
                MouseClick_MemberHead(sender, e);
        }

        /// <summary>
        /// 成员移除被点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Item_DeleteClick(object sender, System.EventArgs e)
        {
            if (MouseClick_MemberRemove != null)
                MouseClick_MemberRemove(sender, e);
        }
        #endregion

        #region 公共方法

        /// <param name="members">群成员列表</param>
        /// <param name="btn">默认添加按钮</param>
        /// <returns>返回控件最终高度</returns>
        public int SetGroupMembers(List<Friend> members, bool btn = true)
        {
            // The inserts below change the caller's list, because memberList and members refer to
            // the same list.
            memberList = members;
            this.flowLayoutPanel1.Controls.Clear();
            if (btn)
            {
                // The pseudo-members go at indexes 0 and 1, so the add and remove tiles come
                // before every real member.
                members.Insert(0, new Friend() { UserId = "add", NickName = LanguageXmlUtils.GetValue("btn_add", "添加", false) });
                members.Insert(1, new Friend() { UserId = "remove", NickName = LanguageXmlUtils.GetValue("delete", "删除", false) });
            }
            foreach (Friend friend in members)
            {
                Control control = CreateMemberItem(friend);
                flowLayoutPanel1.Controls.Add(control);
            }
            // One row per four tiles, rounded up, at 64 plus 4 pixels each; for example, 10
            // members plus 2 buttons make 12 tiles, giving 3 rows and 204 pixels, while 13 tiles
            // give 272.
            flowLayoutPanel1.Height = (Convert.ToInt32(Math.Ceiling(flowLayoutPanel1.Controls.Count / 4f)))* (64 + 4);
            this.Height = flowLayoutPanel1.Height;
            return this.Height;
        }

        private Control CreateMemberItem(Friend member)
        {

            // Name is the key that ConfirmRemove passes to RemoveByKey, and AccessibleName carries
            // the raw user id that the other methods read.
            var control = new UseLaberDel
            {
                Name = "item_" + member.UserId,
                Margin = new Padding(0, 0, 11, 12),
                AccessibleName = member.UserId,
                NickName = NicknameDictionary.Instance.GetUserName(member.UserId, "", member.NickName),
                ImageId = member.UserId,
                Remarkname = member.RemarkName
            };
            control.DeleteClick += Item_DeleteClick;
            control.MouseClick += Item_MouseClick;
            return control;
        }

        /// <summary>
        /// 进入删除模式
        /// </summary>
        public void ChangeDeleteMode(bool del)
        {
            isDelete = del;

            for (int i = 0; i < flowLayoutPanel1.Controls.Count; i++)
            {
                UseLaberDel item = (UseLaberDel)(flowLayoutPanel1.Controls[i]);
                // Clears every pending pick, so entering or leaving delete mode discards earlier
                // selections.
                item.PreDelete = false;
                if (item.AccessibleName == "add" || item.AccessibleName == "remove")
                {
                    item.Visible = !del;
                }
                else
                {
                    // Leaving delete mode shows every member again, while entering it keeps the
                    // current visibility, so tiles hidden by a search stay hidden.
                    if (!del)
                        item.Visible = true;
                    item.ChangeMode(isDelete);
                }
            }
        }

        /// <summary>
        /// 确认移除
        /// </summary>
        internal string ConfirmRemove()
        {
            StringBuilder sbuilder = new StringBuilder();

            // Names of flagged tiles are collected first and removed only after the loop over the
            // controls ends.
            List<string> removelist = new List<string>();
            foreach (var item in flowLayoutPanel1.Controls)
            {
                UseLaberDel itemuser = (UseLaberDel)item;
                if (itemuser.AccessibleName == "add" || itemuser.AccessibleName == "remove")
                    itemuser.Visible = true;
                else if (itemuser.PreDelete)
                {
                    removelist.Add(itemuser.Name);
                }
                else
                {
                    // Kept ids are joined with commas; for ids a and b this builds "a,b,", and the
                    // trailing comma is cut below. If no member is kept, the result is an empty
                    // string.
                    sbuilder.Append(itemuser.AccessibleName);
                    sbuilder.Append(",");
                    itemuser.Visible = true;
                }
            }
            foreach (var itemname in removelist)
            {
                flowLayoutPanel1.Controls.RemoveByKey(itemname);
            }
            if (sbuilder.Length > 0)
                sbuilder.Remove(sbuilder.Length - 1, 1);
            return sbuilder.ToString();
        }

        internal void SearchLocateMembers(string keyword)
        {

            // When UIUtils.IsNull reports the keyword as empty, the buttons come back and every
            // member not flagged PreDelete is shown.
            bool bsearch = !UIUtils.IsNull(keyword);
            foreach (UseLaberDel item in flowLayoutPanel1.Controls)
            {
                if (item.AccessibleName == "add" || item.AccessibleName == "remove")
                    item.Visible = !bsearch;
                else if (bsearch)
                {
                    // A tile matches on its nickname or its remark name, but a tile flagged
                    // PreDelete stays hidden even when it matches.
                    if (UIUtils.Contains(item.NickName, keyword) || UIUtils.Contains(item.Remarkname, keyword))
                        item.Visible = !item.PreDelete;
                    else
                        item.Visible = false;
                }
                else
                    item.Visible = !item.PreDelete;
            }
        }

        /// <summary>
        /// Returns the ids of the current members followed by the invited ids, separated by commas,
        /// and adds a tile for each invitee.
        /// </summary>
        internal string InviteMember(Dictionary<string, Friend> invite)
        {
            StringBuilder sbuilder = new StringBuilder();
            foreach (var item in flowLayoutPanel1.Controls)
            {
                UseLaberDel itemuser = (UseLaberDel)item;
                if (itemuser.AccessibleName != "add" && itemuser.AccessibleName != "remove")
                {
                    sbuilder.Append(itemuser.AccessibleName);
                    sbuilder.Append(",");
                }
            }
            foreach (Friend item in invite.Values)
            {
                sbuilder.Append(item.UserId);
                sbuilder.Append(",");
                Control control = CreateMemberItem(item);
                flowLayoutPanel1.Controls.Add(control);
            }
            // Same rule as in SetGroupMembers, four tiles per row at 68 pixels, now counting the
            // new invitee tiles.
            flowLayoutPanel1.Height = (Convert.ToInt32(Math.Ceiling(flowLayoutPanel1.Controls.Count / 4f))) * (64 + 4);
            this.Height = flowLayoutPanel1.Height;
            if (sbuilder.Length > 0)
                sbuilder.Remove(sbuilder.Length - 1, 1);
            return sbuilder.ToString();
        }
        #endregion

        #region 组件
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The 580-pixel height set here is replaced whenever SetGroupMembers or InviteMember
        /// resizes the panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Location = new Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(260, 580);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // USELabelMembers
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "USELabelMembers";
            this.Size = new Size(260, 580);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
