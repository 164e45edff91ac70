/*
 * Two label pickers built from the locally stored friend labels, each shown as a rounded
 * ButtonLabel tag in a wrapping panel. FrmRecentLabelSelect takes a comma-separated list of label
 * ids, pre-selects the matching tags and caps the selection at 10. It reports every user toggle
 * through ChangeAction. FrmLabelSelection edits one friend's labels: selected tags are cloned into
 * an upper strip that grows with them, new labels are created over HTTP, and the chosen ids are
 * sent to the server on confirm or when a close with unsaved changes is confirmed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WinFrmTalk.View.Common;
using BaseControls;
using WinFrmTalk.Model.dao;
using WinFrmTalk.Model;

namespace WinFrmTalk.View
{
    /// <summary>
    /// 设置好友标签界面
    /// </summary>
    public class FrmRecentLabelSelect : FrmBase
    {
        int count;
        /// <summary>
        /// Setting the count also refreshes label2 as "n/10", so every selection change must go
        /// through this setter to keep the counter text in step.
        /// </summary>
        public int CurrtCount
        {
            get
            {
                return count;
            }
            private set
            {
                count = value;
                label2.Text = string.Format("{0}/10", count);
            }
        }
        /// <summary>
        /// Raised only for clicks made in this form, with the label and its new state; it is
        /// cleared on closing.
        /// </summary>
        public Action<FriendLabel, bool> ChangeAction { get; internal set; }

        public FrmRecentLabelSelect()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The horizontal scroll range is zeroed before AutoScroll is enabled; tags are at most 265
        /// wide in a 280-wide panel, so they wrap and the overflow scrolls vertically. Focus goes
        /// to the hidden textBox4.
        /// </summary>
        private void FrmLabelSelection_Load(object sender, EventArgs e)
        {
            textBox4.Focus();
            this.flowLayoutPanel1.HorizontalScroll.Maximum = 0;
            this.flowLayoutPanel1.AutoScroll = true;
        }

        private List<FriendLabel> SelectLabels = new List<FriendLabel>();
        private List<ButtonLabel> AllLabels = new List<ButtonLabel>();

        /// <summary>
        /// Resets the lists, the panel and the count, then rebuilds from labelids. The count is the
        /// number of split pieces minus one, so "a,b," gives 2 and "a,b" gives 1. It is not
        /// recounted from the labels that actually match.
        /// </summary>
        public void ShowFriend(string labelids)
        {
            SelectLabels.Clear();
            AllLabels.Clear();
            flowLayoutPanel1.Controls.Clear();
            CurrtCount = 0;
            if (!UIUtils.IsNull(labelids))
            {
               var ids= labelids.Split(',');
                if (ids != null)
                {
                    CurrtCount = ids.Length - 1;
                }
                else
                {
                    CurrtCount = 0;
                }
            }
            else
            {
                CurrtCount = 0;
            }
            LoadUserLabelData(labelids);
        }
        /// <summary>
        /// Every stored label gets a tag; a label is selected when its groupId equals one of the
        /// split ids exactly. A null result from the DAO leaves the panel empty.
        /// </summary>
        private void LoadUserLabelData(string labelids)
        {
            var labels = FriendLabelDao.Instance.GetAllFriendLabel();
            if (labels != null)
            {
                foreach (FriendLabel item in labels)
                {
                    bool select = !UIUtils.IsNull(labelids) && labelids.Split(',').Contains(item.groupId);
                    CreateShowLabel(item, select);
                    if (select)
                    {
                        CopyLabelBySelect(item, true);
                    }
                }
            }
        }
        /// <summary>
        /// Only changes SelectLabels; the count, styles and ChangeAction are left to the callers.
        /// </summary>
        public void CopyLabelBySelect(FriendLabel item, bool added = true)
        {
            if (added)
            {
                SelectLabels.Add(item);
            }
            else
            {
                SelectLabels.Remove(item);
            }  
        }
        /// <summary>
        /// Lets outside code apply a selection. It neither checks the limit of 10 nor raises
        /// ChangeAction. A null item, an unknown groupId or a label already in the requested state
        /// returns early, so repeated calls cannot count twice.
        /// </summary>
        public void SelectLabel(FriendLabel item, bool added)
        {
            var button = item == null ? null : GetButton(item);
            // CopyLabelBySelect below adds or removes the label once
            if (button == null || button.data.Select == added)
            {
                return;
            }
            UpdateButtonLabelStyle(button, added);
            button.data.Select = added;
            CopyLabelBySelect(button.data, button.data.Select);
            if (button.data.Select)
                CurrtCount++;
            else
                CurrtCount--;
        }

        /// <summary>
        /// Matches by groupId rather than by reference, so a FriendLabel instance from elsewhere
        /// still finds its tag.
        /// </summary>
        private ButtonLabel GetButton(FriendLabel friendLabel)
        {
            for (int i = 0; i < AllLabels.Count; i++)
            {
                if (AllLabels[i].data.groupId == friendLabel.groupId)
                {
                    return AllLabels[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Adding is refused once 10 are selected, but removing always works. For example, at 10 a
        /// click on a selected tag gives add = false, deselects it and drops the count to 9.
        /// </summary>
        private void Button_MouseClick(object sender, MouseEventArgs e)
        {
            ButtonLabel button = sender as ButtonLabel;
            bool add = !button.data.Select;
            if (CurrtCount >= 10 && add)
            {
                ShowTip(LanguageXmlUtils.GetValue("exceeds_the_selected_number", "超出选择个数"), true);
                return;
            }
            button.data.Select = !button.data.Select;
            UpdateButtonLabelStyle(button, button.data.Select);
            CopyLabelBySelect(button.data, button.data.Select);
            if (button.data.Select)
                CurrtCount++;
            else
                CurrtCount--;
            ChangeAction?.Invoke(button.data, button.data.Select);
        }
        
        /// <summary>
        /// Writes the selection into data.Select on the shared FriendLabel object. The font is set
        /// before CalcTextSize, because the size is measured with the control's font.
        /// </summary>
        private ButtonLabel CreateShowLabel(FriendLabel data, bool select)
        {
            data.Select = select;
            ButtonLabel tag = new ButtonLabel();
            tag.Text = data.groupName;
            tag.Raduis = 3;
            tag.Name = data.groupId;
            tag.data = data;
            tag.Font = new Font("微软雅黑", 14, GraphicsUnit.Pixel);
            tag.Size = CalcTextSize(tag);
            UpdateButtonLabelStyle(tag, select);
            tag.BackColor = Color.White;
            tag.Margin = new Padding(0, 8, 8, 0);
            tag.MouseClick += Button_MouseClick;
            flowLayoutPanel1.Controls.Add(tag);
            AllLabels.Add(tag);
            return tag;
        }
        
        /// <summary>
        /// Moves only the Y coordinate and keeps X.
        /// </summary>
        private void UpdateLocation(Control control, int y)
        {
            var point = control.Location;
            point.Y = y;
            control.Location = point;
        }

        public void UpdateButtonLabelStyle(ButtonLabel button, bool select)
        {
            if (select)
            {
                button.FillColor = Color.FromArgb(101, 196, 102);
                button.FrameColor = Color.FromArgb(101, 196, 102);
                button.ForeColor = Color.White;
            }
            else
            {
                button.FillColor = Color.FromArgb(231, 231, 231);
                button.FrameColor = Color.FromArgb(217, 231, 223);
                button.ForeColor = Color.FromArgb(78, 171, 95);
            }
        }
        public void CreateOrRemoveLabel(FriendLabel data, bool select)
        {
        }

        /// <summary>
        /// MeasureString wraps at maxWidth, then 5 px width and 2 px height are added as padding.
        /// The width is clamped back to maxWidth, and the float is truncated. For example, 100.4 x
        /// 19 becomes 105 x 21.
        /// </summary>
        private Size CalcTextSize(ButtonEx control)
        {
            const int maxWidth = 265;
            var g = control.CreateGraphics();
            string s = control.Text;
            var size = g.MeasureString(s, control.Font, maxWidth);
            size.Width = size.Width + 5;
            size.Height = size.Height + 2;
            var width = (int)(size.Width > maxWidth ? maxWidth : size.Width);
            var height = (int)size.Height;
            return new Size(width, height);
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Drops the callback so the caller's handler is no longer referenced after closing.
        /// </summary>
        private void FrmRecentLabelSelect_FormClosing(object sender, FormClosingEventArgs e)
        {
            ChangeAction = null;
        }

        #region Designer

        private IContainer components = null;
        /// <summary>
        /// Sits at x -15 with width 10, entirely left of the client area; Load focuses it so no
        /// visible control starts focused.
        /// </summary>
        private TextBox textBox4;
        private Label label1;
        private FlowLayoutPanel flowLayoutPanel1;
        private Label label2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmRecentLabelSelect));
            this.textBox4 = new TextBox();
            this.label1 = new Label();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.label2 = new Label();
            this.SuspendLayout();
            // 
            // textBox4
            // 
            this.textBox4.BackColor = Color.White;
            this.textBox4.Location = new Point(-15, 20);
            this.textBox4.Multiline = true;
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new Size(10, 10);
            this.textBox4.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.label1.ForeColor = Color.FromArgb(153, 153, 153);
            this.label1.Location = new Point(19, 34);
            this.label1.Name = "label1";
            this.label1.Size = new Size(177, 20);
            this.label1.TabIndex = 30;
            this.label1.Text = "请选择你想筛选的好友标签";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Location = new Point(20, 61);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(280, 414);
            this.flowLayoutPanel1.TabIndex = 31;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.label2.ForeColor = Color.FromArgb(153, 153, 153);
            this.label2.Location = new Point(265, 34);
            this.label2.Name = "label2";
            this.label2.Size = new Size(39, 20);
            this.label2.TabIndex = 36;
            this.label2.Text = "0/10";
            // 
            // FrmRecentLabelSelect
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.ClientSize = new Size(320, 490);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox4);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmRecentLabelSelect";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "设置备注和描述";
            this.TitleNeed = false;
            this.FormClosing += new FormClosingEventHandler(this.FrmRecentLabelSelect_FormClosing);
            this.Load += new EventHandler(this.FrmLabelSelection_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }

    public class FrmLabelSelection : FrmBase
    {
        /// <summary>
        /// The friend being edited; set by ShowFriend and read by the label matching, the delete
        /// check and the save request.
        /// </summary>
        private Friend mFriend;
        public FrmLabelSelection()
        {
            InitializeComponent();
            // Registered for the form's lifetime so the editor can close itself when its friend is
            // deleted elsewhere.
            Messenger.Default.Register<Friend>(this, "delete_friend", OnDeleteFriend);
        }
        /// <summary>
        /// The message may arrive off the UI thread, so the close is marshalled through Invoke.
        /// That needs a window handle, and the form closes only when the deleted friend's UserId
        /// matches mFriend.
        /// </summary>
        void OnDeleteFriend(Friend obj)
        {
            Messenger.Default.Unregister(this);
            Console.WriteLine("OnDeleteFriend");
            if (IsHandleCreated)
            {
                Invoke(new Action(() =>
                {
                    if (IsDisposed == false && Disposing == false && obj.UserId == mFriend.UserId)
                    {
                        Close();
                    }
                }));
            }
        }
        private void FrmLabelSelection_Load(object sender, EventArgs e)
        {
            textBox4.Focus();
            this.flowLayoutPanel1.HorizontalScroll.Maximum = 0;
            this.flowLayoutPanel1.AutoScroll = true;
        }

        /// <summary>
        /// mFriend must be set before LoadUserLabelData, which reads its UserId. Calling
        /// textBox2_Leave restores the placeholder if the box is empty. UpdateFlowSize on the empty
        /// selection collapses the upper panel and moves the full list back up.
        /// </summary>
        public void ShowFriend(Friend friend)
        {
            updateSave = true;
            mFriend = friend;
            textBox2_Leave(null, null);
            SelectLabels.Clear();
            AllLabels.Clear();
            flowLayoutPanel1.Controls.Clear();
            flowLayoutPanel2.Controls.Clear();
            UpdateFlowSize();
            LoadUserLabelData();
        }

        /// <summary>
        /// userIdList is stored with brackets. For example, "[u1,u2]" is trimmed to "u1,u2" and
        /// split, and a label is selected when one piece equals the friend's UserId exactly.
        /// </summary>
        private void LoadUserLabelData()
        {
            var labels = FriendLabelDao.Instance.GetAllFriendLabel();
            foreach (FriendLabel item in labels)
            {
                bool select = !UIUtils.IsNull(item.userIdList) && item.userIdList.Trim('[', ']').Split(',').Contains(mFriend.UserId);
                var tag = CreateShowLabel(item, select);
                if (select)
                {
                    CopyLabelBySelect(tag, true);
                }
            }
            // CopyLabelBySelect clears updateSave for every pre-selected label, so it is restored
            // here: the initial state matches the server and is not an unsaved change.
            updateSave = true;
        }
        public Action<string> ChangeLabelName { get; internal set; }


        #region private
        /// <summary>
        /// True while the selection matches what was loaded or last saved. Any toggle, removal or
        /// creation clears it, and InterceptClose then asks whether to save.
        /// </summary>
        private bool updateSave = true;
        /// <summary>
        /// Clears the box only when it shows the grey placeholder, so real text typed earlier is
        /// kept.
        /// </summary>
        private void textBox2_Enter(object sender, EventArgs e)
        {
            if (!box2HasText)
            {
                textBox2.Text = "";
            }
            textBox2.ForeColor = Color.Black;
        }
        /// <summary>
        /// An empty box gets the grey placeholder, and box2HasText records whether the current text
        /// is real input.
        /// </summary>
        private void textBox2_Leave(object sender, EventArgs e)
        {
            if (textBox2.Text == "")
            {
                textBox2.Text = "请输入标签,回车确认";
                textBox2.ForeColor = Color.FromArgb(153, 153, 153);
                box2HasText = false;
            }
            else
            {
                box2HasText = true;
            }
        }
        private bool box2HasText;
        /// <summary>
        /// KeyDown runs before KeyPress, so the name is taken and the box cleared here. Blank or
        /// whitespace-only input creates nothing.
        /// </summary>
        private void textBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                string name = textBox2.Text.Trim();
                textBox2.Text = "";
                if (!UIUtils.IsNull(name))
                {
                    RequestCreateLabel(name);
                }
            }
        }
        /// <summary>
        /// Marking Enter handled stops the multiline box from inserting a line break. Moving focus
        /// to textBox4 fires Leave, which puts the placeholder back into the now empty box.
        /// </summary>
        private void textBox2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
                this.textBox4.Focus();
            }
        }

        /// <summary>
        /// Holds the clones shown in flowLayoutPanel2, not the tags in AllLabels; the two are
        /// paired by Name, which is the groupId.
        /// </summary>
        private List<ButtonLabel> SelectLabels = new List<ButtonLabel>();

        private List<ButtonLabel> AllLabels = new List<ButtonLabel>();

        /// <summary>
        /// Toggles a tag in the full list; CopyLabelBySelect adds or removes its clone and marks
        /// the change unsaved.
        /// </summary>
        private void Button_MouseClick(object sender, MouseEventArgs e)
        {
            ButtonLabel button = sender as ButtonLabel;
            button.data.Select = !button.data.Select;
            UpdateButtonLabelStyle(button, button.data.Select);
            CopyLabelBySelect(button, button.data.Select);
        }
        /// <summary>
        /// Handler for clones in the upper strip: clicking one removes it and deselects the
        /// full-list tag with the same Name.
        /// </summary>
        private void Button_MouseClick1(object sender, MouseEventArgs e)
        {
            ButtonLabel button = sender as ButtonLabel;
            updateSave = false;
            SelectLabels.Remove(button);
            flowLayoutPanel2.Controls.Remove(button);
            UpdateFlowSize();
            foreach (ButtonLabel item in AllLabels)
            {
                if (button.Name == item.Name)
                {
                    item.data.Select = false;
                    UpdateButtonLabelStyle(item, false);
                    break;
                }
            }
        }

        /// <summary>
        /// Unlike the other form, data.Select is not written here; for selected labels it becomes
        /// true through the clone, which shares the same FriendLabel object.
        /// </summary>
        private ButtonLabel CreateShowLabel(FriendLabel data, bool select)
        {
            ButtonLabel tag = new ButtonLabel();
            tag.Text = data.groupName;
            tag.Raduis = 3;
            tag.Name = data.groupId;
            tag.data = data;
            tag.Font = new Font("微软雅黑", 14, GraphicsUnit.Pixel);
            tag.Size = CalcTextSize(tag);
            UpdateButtonLabelStyle(tag, select);
            tag.BackColor = Color.White;
            tag.Margin = new Padding(0, 8, 8, 0);
            tag.MouseClick += Button_MouseClick;
            flowLayoutPanel1.Controls.Add(tag);
            AllLabels.Add(tag);
            return tag;
        }
        /// <summary>
        /// On select, the clone gets the grey strip's fill as its background so its rounded corners
        /// blend with the strip. It is added to SelectLabels before UpdateFlowSize, which sizes
        /// from that list rather than from the panel's controls. On deselect, the clone is found by
        /// Name because the list never holds the original button.
        /// </summary>
        private void CopyLabelBySelect(ButtonLabel button, bool select)
        {
            updateSave = false;
            if (select)
            {
                var clone = button.Clone();
                SelectLabels.Add(clone);
                UpdateFlowSize();
                clone.BackColor = buttonEx3.FillColor;
                clone.data.Select = true;
                UpdateButtonLabelStyle(clone, true);
                clone.MouseClick += Button_MouseClick1;
                flowLayoutPanel2.Controls.Add(clone);
            }
            else
            {
                ButtonLabel remove = null;
                foreach (ButtonLabel item in SelectLabels)
                {
                    if (button.Name == item.Name)
                    {
                        remove = item;
                        break;
                    }
                }
                if (remove != null)
                {
                    SelectLabels.Remove(remove);
                    flowLayoutPanel2.Controls.Remove(remove);
                    UpdateFlowSize();
                }
            }
        }
        /// <summary>
        /// Simulates the panel's wrapping: each tag takes its width plus 8, and each row takes a
        /// tag height plus 10. For example, with width 270 and 60x21 tags, three tags fit (204),
        /// the fourth would reach 272 and starts a second row, giving height 62. The height is
        /// capped at 128, where scrolling is enabled. The grey strip is then sized as 32 plus this
        /// height, and label1 and the full list are moved below it. An empty selection gives height
        /// 0.
        /// </summary>
        private void UpdateFlowSize()
        {
            int lineWidth = 0;
            int lineHeight = 0;
            foreach (ButtonLabel item in SelectLabels)
            {
                if (lineWidth + item.Width + 8 < flowLayoutPanel2.Width)
                {
                    if (lineWidth == 0)
                    {
                        lineHeight += item.Height + 10;
                    }
                    lineWidth += item.Width + 8;
                }
                else
                {
                    lineWidth = item.Width + 8;
                    lineHeight += item.Height + 10;
                }
            }
            if (lineHeight > 128)
            {
                lineHeight = 128;
            }
            flowLayoutPanel2.Height = lineHeight;
            if (lineHeight == 128)
            {
                this.flowLayoutPanel2.HorizontalScroll.Maximum = 0;
                this.flowLayoutPanel2.AutoScroll = true;
            }
            buttonEx3.Height = 32 + flowLayoutPanel2.Height;
            flowLayoutPanel2.BackColor = buttonEx3.FillColor;
            var y = flowLayoutPanel2.Location.Y + flowLayoutPanel2.Height;
            UpdateLocation(label1, y + 10);
            UpdateLocation(flowLayoutPanel1, y + 30);
        }

        private void UpdateLocation(Control control, int y)
        {
            var point = control.Location;
            point.Y = y;
            control.Location = point;
        }

        private void UpdateButtonLabelStyle(ButtonLabel button, bool select)
        {
            if (select)
            {
                button.FillColor = Color.FromArgb(101, 196, 102);
                button.FrameColor = Color.FromArgb(101, 196, 102);
                button.ForeColor = Color.White;
            }
            else
            {
                button.FillColor = Color.FromArgb(217, 231, 223);
                button.FrameColor = Color.FromArgb(217, 231, 223);
                button.ForeColor = Color.FromArgb(78, 171, 95);
            }
        }

        private Size CalcTextSize(ButtonEx control)
        {
            // 255 plus the 8 px margin is 263, which stays below the strip width of 270, so even
            // the widest tag fits on a row in UpdateFlowSize.
            const int maxWidth = 255;
            var g = control.CreateGraphics();
            string s = control.Text;
            var size = g.MeasureString(s, control.Font, maxWidth);
            size.Width = size.Width + 5;
            size.Height = size.Height + 2;
            var width = (int)(size.Width > maxWidth ? maxWidth : size.Width);
            var height = (int)size.Height;
            return new Size(width, height);
        }

        /// <summary>
        /// On success the label is stored locally, the label list is told "create", and the new tag
        /// is added already selected. That selection clears updateSave, so the friend's assignment
        /// still has to be saved. On failure nothing is shown.
        /// </summary>
        private void RequestCreateLabel(string labelName)
        {
            Applicate.UpdateUserId = "user_label";
            HttpUtils.Instance
           .Get()
           .Url(Applicate.URLDATA.data.apiUrl + "friendGroup/add")
           .AddParams("access_token", Applicate.Access_Token)
           .AddParams("groupName", labelName)
           .Build()
           .ExecuteJson<FriendLabel>((status, data) =>
           {
               if (status)
               {
                   FriendLabelDao.Instance.AddFriendLabel(data);
                   Messenger.Default.Send("create", "update_lable_list");
                   var button = CreateShowLabel(data, true);
                   CopyLabelBySelect(button, true);
               }
           });
        }

        /// <summary>
        /// 批量更新标签
        /// </summary>
        private void RequestBatchUpdateLabel(bool close)
        {
            // Joins ids and names with commas and drops the trailing comma. For example, ids g1
            // and g2 named A and B give groupIdStr "g1,g2" and names "A,B"; no selection sends "".
            StringBuilder bulid = new StringBuilder();
            StringBuilder bulid2 = new StringBuilder();
            foreach (ButtonLabel item in SelectLabels)
            {
                bulid.Append(item.data.groupId);
                bulid.Append(",");
                bulid2.Append(item.data.groupName);
                bulid2.Append(",");
            }
            string group = string.Empty;
            if (bulid.Length > 0)
            {
                group = bulid.Remove(bulid.Length - 1,1).ToString();
                // ChangeLabelName is raised here, before the request is sent, whatever its
                // outcome.
                ChangeLabelName?.Invoke(bulid2.Remove(bulid2.Length - 1, 1).ToString());
            }
            else
            {
                group = "";
                ChangeLabelName?.Invoke("");
            }
            Applicate.UpdateUserId = "user_label";
            HttpUtils.Instance
            .Get()
            .Url(Applicate.URLDATA.data.apiUrl + "friendGroup/updateFriend")
            .AddParams("access_token", Applicate.Access_Token)
            .AddParams("groupIdStr", group)
            .AddParams("toUserId", mFriend.UserId)
            .Build()
            .Execute((susee, datalist) =>
            {
                // Success marks the state saved and refreshes the local labels from the server
                // before "update" is broadcast. With close set, the form pops its view and closes
                // instead of showing the tip.
                if (susee)
                {
                    updateSave = true;
                    FriendLabelDao.Instance.UpdateLableByHttp(new Action(() =>
                    {
                        Messenger.Default.Send("update", "update_lable_list");
                    }));
                    if (close && !IsDisposed)
                    {
                        HttpUtils.Instance.PopView(this);
                        isClosed = true;
                        Close();
                        return;
                    }
                    ShowTip(LanguageXmlUtils.GetValue("modification_succeeded", "修改成功"), true);
                }
            });
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            RequestBatchUpdateLabel(false);
        }

        /// <summary>
        /// With unsaved changes and the user agreeing, the save is started with close = true and
        /// the form is then closed by its success callback. Otherwise, including when the user
        /// declines, the view is popped and false is returned.
        /// </summary>
        protected override bool InterceptClose()
        {
            if (!updateSave)
            {
                var result = ShowPromptBox(LanguageXmlUtils.GetValue("this_modification_has_not", "本次修改还没有生效，是否保存"), 10);
                if (result)
                {
                    this.RequestBatchUpdateLabel(true);
                    return true;
                }
            }
            HttpUtils.Instance.PopView(this);
            return false;
        }

        /// <summary>
        /// Clicking the icon creates a label the same way Enter does. While the box has focus its
        /// text is real input, since Enter has already cleared the placeholder.
        /// </summary>
        private void image_Click(object sender, EventArgs e)
        {
            // the grey placeholder is no name
            string name = box2HasText || textBox2.Focused ? textBox2.Text.Trim() : "";
            textBox2.Text = "";
            if (!UIUtils.IsNull(name))
            {
                RequestCreateLabel(name);
            }
        }
      #endregion

        #region Designer

        private IContainer components = null;
        /// <summary>
        /// MaxLength 20 limits the length of a new label name typed here.
        /// </summary>
        private NoPraseTextBox textBox2;
        private TextBox textBox4;
        private Label label4;
        /// <summary>
        /// Grey rounded strip behind the input box, the icon and the selected-tag panel;
        /// UpdateFlowSize grows its height to cover flowLayoutPanel2.
        /// </summary>
        private ButtonEx buttonEx3;
        public PictureBox image;
        private Label label1;
        private FlowLayoutPanel flowLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel2;
        private ButtonEx btnCreate;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmLabelSelection));
            this.textBox2 = new NoPraseTextBox();
            this.textBox4 = new TextBox();
            this.label4 = new Label();
            this.buttonEx3 = new ButtonEx();
            this.image = new PictureBox();
            this.label1 = new Label();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.flowLayoutPanel2 = new FlowLayoutPanel();
            this.btnCreate = new ButtonEx();
            ((ISupportInitialize)(this.image)).BeginInit();
            this.SuspendLayout();
            // 
            // textBox2
            // 
            this.textBox2.BackColor = Color.FromArgb(223, 223, 223);
            this.textBox2.BorderStyle = BorderStyle.None;
            this.textBox2.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.textBox2.Location = new Point(50, 53);
            this.textBox2.MaxLength = 20;
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Size(245, 20);
            this.textBox2.TabIndex = 15;
            this.textBox2.Enter += new EventHandler(this.textBox2_Enter);
            this.textBox2.KeyDown += new KeyEventHandler(this.textBox2_KeyDown);
            this.textBox2.KeyPress += new KeyPressEventHandler(this.textBox2_KeyPress);
            this.textBox2.Leave += new EventHandler(this.textBox2_Leave);
            // 
            // textBox4
            // 
            this.textBox4.BackColor = Color.White;
            this.textBox4.Location = new Point(-15, 20);
            this.textBox4.Multiline = true;
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new Size(10, 10);
            this.textBox4.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.label4.ForeColor = Color.FromArgb(153, 153, 153);
            this.label4.Location = new Point(6, 6);
            this.label4.Name = "label4";
            this.label4.Size = new Size(93, 20);
            this.label4.TabIndex = 18;
            this.label4.Text = "设置好友标签";
            // 
            // buttonEx3
            // 
            this.buttonEx3.EnterColor = Color.FromArgb(223, 223, 223);
            this.buttonEx3.FillColor = Color.FromArgb(223, 223, 223);
            this.buttonEx3.FrameColor = Color.FromArgb(223, 223, 223);
            this.buttonEx3.Location = new Point(20, 44);
            this.buttonEx3.Name = "buttonEx3";
            this.buttonEx3.Raduis = 3;
            this.buttonEx3.Size = new Size(280, 32);
            this.buttonEx3.TabIndex = 22;
            // 
            // image
            // 
            this.image.BackColor = Color.FromArgb(223, 223, 223);
            this.image.Image = global::WinFrmTalk.Properties.Resources.ic_phone_mun0;
            this.image.Location = new Point(28, 53);
            this.image.Name = "image";
            this.image.Size = new Size(16, 17);
            this.image.SizeMode = PictureBoxSizeMode.Zoom;
            this.image.TabIndex = 28;
            this.image.TabStop = false;
            this.image.Click += new EventHandler(this.image_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.label1.ForeColor = Color.FromArgb(153, 153, 153);
            this.label1.Location = new Point(20, 105);
            this.label1.Name = "label1";
            this.label1.Size = new Size(65, 20);
            this.label1.TabIndex = 30;
            this.label1.Text = "全部标签";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Location = new Point(20, 128);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(280, 242);
            this.flowLayoutPanel1.TabIndex = 31;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Location = new Point(30, 73);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new Size(270, 24);
            this.flowLayoutPanel2.TabIndex = 32;
            // 
            // btnCreate
            // 
            this.btnCreate.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnCreate.BackColor = Color.FromArgb(230, 229, 229);
            this.btnCreate.EnterColor = Color.FromArgb(26, 173, 25);
            this.btnCreate.FillColor = Color.FromArgb(49, 201, 49);
            this.btnCreate.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.btnCreate.ForeColor = Color.White;
            this.btnCreate.FrameColor = Color.FromArgb(49, 201, 49);
            this.btnCreate.Location = new Point(113, 491);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Raduis = 3;
            this.btnCreate.Size = new Size(95, 26);
            this.btnCreate.TabIndex = 34;
            this.btnCreate.Text = "确认修改";
            this.btnCreate.Click += new EventHandler(this.btnCreate_Click);
            // 
            // FrmLabelSelection
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.ClientSize = new Size(320, 525);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.image);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBox4);
            this.Controls.Add(this.buttonEx3);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmLabelSelection";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "设置备注和描述";
            this.TitleNeed = false;
            this.Load += new EventHandler(this.FrmLabelSelection_Load);
            ((ISupportInitialize)(this.image)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }

    /// <summary>
    /// A tag control that carries the FriendLabel it shows.
    /// </summary>
    public class ButtonLabel : ButtonEx
    {
        public FriendLabel data;
        /// <summary>
        /// Copies text, shape, font, size, margin and the same FriendLabel reference, so a change
        /// to Select on a clone also shows on the original. Colours and click handlers are not
        /// copied, so callers restyle the clone and attach their own handler.
        /// </summary>
        public ButtonLabel Clone()
        {
            ButtonLabel tag = new ButtonLabel();
            tag.Text = Text;
            tag.Raduis = Raduis;
            tag.Name = Name;
            tag.data = data;
            tag.Font = Font;
            tag.Size = Size;
            tag.Margin = Margin;
            return tag;
        }
    }
}
