/*
 * Builds the form panel for creating or editing a scheduled meeting, then hands the entered values
 * to a caller through the internal Get* methods. Times are kept as whole seconds in StartTimer and
 * EndTimer; each setter also rewrites its label, and the start/end pickers feed back through
 * Dialog_DateSelected, which keeps start before end. Reminder choices live as checked items in
 * contextMenuStrip1, and attachments and participants as child controls of flowLayoutPanel1 and
 * flowLayoutPanel2. After any child is added or removed, UpdateLayoutFile or UpdateLayoutUser
 * resizes the panels and the control's own Height. For an edit, SetModifyData must be called
 * before the Load event, because only FrmCreateMeet_Load copies the stored meeting into the
 * controls.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WinFrmTalk.Controls;
using WinFrmTalk.Controls.SystemControls;

namespace WinFrmTalk.Meeting
{
    public partial class UseAdvanceMeet : UserControl
    {
        /// <summary>
        /// Start time in whole seconds; GetMeetStart multiplies by 1000 and the load path divides
        /// the stored value by 1000.
        /// </summary>
        private long _starttime;
        private long _endtime;

        readonly long MAX_TIME = 9996656000;
        /// <summary>
        /// Counts attachment tiles only; the fixed add tile roundPanel4 in flowLayoutPanel1 is
        /// excluded by the "Count - 1" checks.
        /// </summary>
        readonly int MAX_FILE_COUNT = 5;//最大文件上传个数
        /// <summary>
        /// Holds the AccessibleName of the checked type radio: "1" video, "2" voice, "3" rb_tell,
        /// "4" class, matching the default rb_video.
        /// </summary>
        string MeetType = "1";

        public long StartTimer
        {
            get { return _starttime; }
            // Setting the value also redraws LblStart, so assign through the property rather than
            // the field.
            private set
            {
                _starttime = value;
                LblStart.Text = TimeUtils.FromatTime(_starttime, "yyyy-MM-dd HH:mm");
            }
        }

        public long EndTimer
        {
            get { return _endtime; }
            private set
            {
                _endtime = value;
                LblEnd.Text = TimeUtils.FromatTime(_endtime, "yyyy-MM-dd HH:mm");
            }
        }

        public UseAdvanceMeet()
        {
            InitializeComponent();
            tb_title.GotFocus += Tb_title_GotFocus;
            tb_title.LostFocus += Tb_title_LostFocus;
            tb_title.KeyPress += Tb_title_KeyPress;
            textBox2.LostFocus += TextBox2_LostFocus;
            LoadLanguageText();
            // The load logic is wired only when Program.IsRuning is true, so without it the panel
            // keeps its placeholder texts and no default times.
            if (Program.IsRuning)
                Load += FrmCreateMeet_Load;
        }

        /// <summary>
        /// Null while creating a new meeting; ModifyId and Modified both derive from it.
        /// </summary>
        private MeetInfoAdvance modifyData { set; get; }

        public string ModifyId
        {
            get
            {
                if (modifyData != null) return modifyData.meetId;
                return "";
            }
        }

        public bool Modified
        { get { return modifyData != null; } }

        internal void SetModifyData(MeetInfoAdvance data)
        {
            modifyData = data;
        }

        private void FrmCreateMeet_Load(object sender, EventArgs e)
        {
            if (modifyData != null)//修改会议
            {
                // The stored meeting keeps milliseconds, while the panel works in seconds.
                StartTimer = modifyData.startTime / 1000;
                EndTimer = modifyData.endTime2 / 1000;
                tv_hint.Visible = false;
                tb_title.Text = modifyData.title;
                tb_title.Visible = true;

                RadioButtonx rb = rb_video;
                switch (modifyData.type)
                {
                    case 2: rb = rb_voice; break;
                    case 3: rb = rb_tell; break;
                    case 4: rb = rb_class; break;
                    default: rb = rb_video; break;
                }
                // Reuses the click handler to check exactly one radio and set MeetType; it never
                // reads the event args, so passing null is accepted.
                Radio_MouseClick(rb, null);
                //提醒
                SetMinutesFront(modifyData.minutesFront);
                label11.Visible = false;
                textBox2.Text = modifyData.detail;
                textBox2.Visible = true;
                SetFilexList(modifyData.files);
                //参与人
                SetInviteList(modifyData);
            }
            else//新建会议默认开始结束时间
            {
                // New meetings default to 15 minutes after GetIntegerTime() and last 45 minutes:
                // for a base of T seconds, start is T+900 and end is T+3600.
                StartTimer = TimeUtils.GetIntegerTime() + (15 * 60);
                EndTimer = StartTimer + (45 * 60);
            }
        }

        /// <summary>
        /// Parses a comma list of minute values and checks the menu items whose AccessibleName
        /// matches. For "5,60" it checks menu_item2 and menu_item4 and shows their texts joined by
        /// a comma. A null or empty string leaves the defaults unchanged.
        /// </summary>
        private void SetMinutesFront(string minutesFront)
        {
            if (!UIUtils.IsNull(minutesFront))
            {
                var arryTimes = minutesFront.Split(',');
                StringBuilder sb = new StringBuilder();
                // Cleared before the loop so stored reminders replace the default "no reminder"
                // check.
                menu_item0.Checked = false;
                // Walks the menu in its own order, so the label lists reminders in menu order
                // whatever the order of the stored string.
                foreach (ToolStripMenuItem item in contextMenuStrip1.Items)
                {
                    foreach (var minute in arryTimes)
                    {
                        if (!UIUtils.IsNull(minute))
                        {
                            if (item.AccessibleName == minute)
                            {
                                item.Checked = true;
                                sb.Append(item.Text);
                                sb.Append(",");
                                break;
                            }
                        }
                    }
                }
                if (sb.Length > 0)
                {
                    sb.Remove(sb.Length - 1, 1);
                }
                else
                {
                    // If no stored value matched any item, falls back to the "no reminder" entry
                    // so at least one item stays checked.
                    menu_item0.Checked = true;
                    sb.Append(menu_item0.Text);
                }
                tvRemind.Text = sb.ToString();
            }
        }

        //设置参与人
        private void SetInviteList(MeetInfoAdvance modifyData)
        {
            // userIds and userNameList are read by the same index, so the name list must be at
            // least as long as the id list.
            if (!UIUtils.IsNull(modifyData.userIds) &&
                !UIUtils.IsNull(modifyData.userNameList))
            {
                for (int i = 0; i < modifyData.userIds.Count; i++)
                {
                    var userId = modifyData.userIds[i];
                    // The current account is skipped because GetInviteIds always prepends it;
                    // showing it as a tile would send it twice.
                    if (userId != Applicate.MyAccount.userId)
                    {
                        var user = new Model.Friend
                        {
                            UserId = userId,
                            NickName = modifyData.userNameList[i]
                        };
                        var control = CreateItemUser(user);
                        flowLayoutPanel2.Controls.Add(control);
                    }
                }
                UpdateLayoutUser();
            }
        }

        //设置附件
        private void SetFilexList(List<Appendix> fileList)
        {
            if (!UIUtils.IsNull(fileList))
            {
                foreach (var file in fileList)
                {
                    Control control = CreateItemFile(file);
                    flowLayoutPanel1.Controls.Add(control);
                    // Moving each attachment to index 0 keeps the add tile last in the flow panel.
                    flowLayoutPanel1.Controls.SetChildIndex(control, 0);
                }
                UpdateLayoutFile();
            }
        }

        /// <summary>
        /// 获取会议类型
        /// </summary>
        /// <returns></returns>
        internal string GetMeetType()
        {
            return MeetType;
        }

        /// <summary>
        /// 获取选择的附件json
        /// </summary>
        /// <returns></returns>
        internal string GetFileJson()
        {
            // Returns "-1" while any attachment tile reports isUpload, "" when there are no
            // attachments, and otherwise a JSON array of {url, name} objects in panel order;
            // callers must check for the "-1" case.
            JArray arr = new JArray();
            foreach (Control item in flowLayoutPanel1.Controls)
            {
                if (item is UseFileAdvance control)
                {
                    if (control.isUpload) //上传附件没有上传完成
                    {
                        return "-1";
                    }
                    JObject json = new JObject
                    {
                        { "url", control.ItemData.url },
                        { "name", control.ItemData.name }
                    };
                    arr.Add(json);
                }
            }
            if (arr.Count > 0)
            {
                return arr.ToString();
            }
            return "";
        }

        /// <summary>
        /// 获取参与人id字符串
        /// </summary>
        internal string GetInviteIds()
        {
            // The result always starts with the own user id and ends in a comma, for example
            // "me,a,b,"; it also serves as the exclusion list for the friend selector.
            StringBuilder sb = new StringBuilder();
            sb.Append(Applicate.MyAccount.userId);
            sb.Append(",");
            foreach (Control item in flowLayoutPanel2.Controls)
            {
                if (item is UseAdvanceUser control)
                {
                    sb.Append(control.UserId);
                    sb.Append(",");
                }
            }
            if (sb.Length > 0)
            {
                return sb.ToString();
            }
            return "";
        }

        /// <summary>
        /// 获取备注
        /// </summary>
        /// <returns></returns>
        internal string GetRemarkText()
        {
            return textBox2.Text.Trim();
        }

        /// <summary>
        /// 获取标题
        /// </summary>
        /// <returns></returns>
        internal string GetTitleText()
        {
            return tb_title.Text.Trim();
        }

        internal string GetMeetEnd()
        {
            return Convert.ToString(EndTimer * 1000);
        }

        internal string GetMeetStart()
        {
            return Convert.ToString(StartTimer * 1000);
        }

        /// <summary>
        /// Both focus handlers rerun the text-change logic only to recolor the underline for the
        /// new focus state.
        /// </summary>
        private void Tb_title_LostFocus(object sender, EventArgs e)
        {
            tb_title_TextChanged(sender, e);
        }

        private void Tb_title_GotFocus(object sender, EventArgs e)
        {
            tb_title_TextChanged(sender, e);
        }

        private void Tb_title_KeyPress(object sender, KeyPressEventArgs e)
        {
            Console.WriteLine(e.KeyChar);
            // Spaces and Enter are swallowed, so the title can never contain them when typed.
            if (e.KeyChar == ' ' || e.KeyChar == '\r')
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// 会议标题-编辑
        /// </summary>
        private void tv_hint_Click(object sender, EventArgs e)
        {
            // The text box sits over tv_hint at the same location, so it is brought to the front
            // before taking focus.
            tb_title.Visible = true;
            tb_title.BringToFront();
            tb_title.Focus();
        }

        /// <summary>
        /// 会议标题-编辑文本改变
        /// </summary>
        private void tb_title_TextChanged(object sender, EventArgs e)
        {
            // 25 equals tb_title.MaxLength, so a red underline means the length limit is reached;
            // otherwise it is green while focused and grey when not.
            if (tb_title.TextLength >= 25)
            {
                tv_line.BackColor = Color.Red;
                return;
            }
            else if (tb_title.Focused)
            {
                tv_line.BackColor = Color.FromArgb(49, 201, 49);
            }
            else
            {
                tv_line.BackColor = Color.LightGray;
            }
        }

        /// <summary>
        /// 选项框点击
        /// </summary>
        private void Radio_MouseClick(object sender, MouseEventArgs e)
        {
            // Each radio is set from a comparison with the sender, so exactly one stays checked
            // even when called from code.
            rb_video.Checked = sender == rb_video;
            rb_voice.Checked = sender == rb_voice;
            rb_class.Checked = sender == rb_class;
            rb_tell.Checked = sender == rb_tell;
            Control control = sender as Control;
            MeetType = control.AccessibleName;
        }

        /// <summary>
        /// 开始时间-选择时间
        /// </summary>
        private void StartTime_MouseClick(object sender, MouseEventArgs e)
        {
            ShowTimePicker("starttime", roundPanel1);
        }

        /// <summary>
        /// 结束时间-选择时间
        /// </summary>
        private void EndTime_MouseClick(object sender, MouseEventArgs e)
        {
            ShowTimePicker("endtime", roundPanel2);
        }

        /// <summary>
        /// 显示时间选择对话框
        /// </summary>
        /// <param name="tag">starttime or endtime</param>
        private void ShowTimePicker(string tag, Control control)
        {
            // The popup is placed from the panel's Location with fixed offsets of -16 horizontally
            // and +180 vertically.
            var point = PointToScreen(control.Location);
            point.X += -16;
            point.Y += 180;

            // Only one time picker may exist; a second click reactivates the open one instead of
            // creating another.
            var window = Applicate.GetWindow<FrmTimeSelect>();
            if (window != null)
            {
                window.Activate();
                return;
            }

            FrmTimeSelect dialog = new FrmTimeSelect();
            if (string.Equals("starttime", tag))
                dialog.SelectionTime = StartTimer;
            else if (string.Equals("endtime", tag))
                dialog.SelectionTime = EndTimer;
            // The tag travels as the dialog's Name and comes back as the name argument of
            // DateSelected, which tells the handler which time to change.
            dialog.Name = tag;
            dialog.Location = point;
            dialog.TopMost = true;
            dialog.Show(Parent);
            dialog.DateSelected += Dialog_DateSelected;
        }

        /// <summary>
        /// 时间选择器返回的时间戳
        /// </summary>
        /// <param name="name"></param>
        /// <param name="timer">时间戳</param>
        private void Dialog_DateSelected(string name, long timer)
        {
            // A start earlier than now is replaced by GetIntegerTime() and a tip is shown. If the
            // start reaches or passes the end, the end is pushed 2700 seconds past it: with end
            // 10:00 and a picked start of 10:30, the end becomes 11:15.
            if (string.Equals(name, "starttime"))
            {
                if (timer < TimeUtils.CurrentIntTime())
                {
                    timer = TimeUtils.GetIntegerTime();
                    ShowTip(LanguageXmlUtils.GetValue("start_time__less_current_time", "预约会议开始时间不能小于当前时间", false));
                }
                if (timer >= EndTimer)
                {
                    EndTimer = timer + (45 * 60);//间隔45分钟
                }
                StartTimer = timer;
            }
            else if (string.Equals("endtime", name))
            {
                // A chosen end at or before the start pulls the start back 2700 seconds: start
                // 10:00 and end picked at 9:30 gives start 8:45. This branch does not compare the
                // new start against the current time.
                if (timer <= StartTimer)
                {
                    StartTimer = timer - (45 * 60);//间隔45分钟
                }
                EndTimer = timer;
            }
        }

        /// <summary>
        /// 备注-编辑
        /// </summary>
        private void label11_Click(object sender, EventArgs e)
        {
            label11.Visible = false;
            textBox2.Visible = true;
            textBox2.Focus();
        }

        /// <summary>
        /// 备注-失去焦点
        /// </summary>
        private void TextBox2_LostFocus(object sender, EventArgs e)
        {
            // Restores the placeholder only when the remark is empty, so typed text stays visible
            // after leaving the box.
            if (textBox2.TextLength < 1)
            {
                label11.Visible = true;
                textBox2.Visible = false;
            }
        }

        /// <summary>
        /// 会议提醒-选项
        /// </summary>
        private void label10_Click(object sender, EventArgs e)
        {
            // The reminder menu opens at the mouse pointer rather than under the panel.
            contextMenuStrip1.Show(Cursor.Position);
        }

        /// <summary>
        /// 会议提醒-选项-点击
        /// </summary>
        private void menu_item5_Click(object sender, EventArgs e)
        {
            // Shared handler for all six reminder items. "No reminder" clears every other item,
            // while the others toggle and uncheck "no reminder" when turned on.
            if (sender == menu_item0)
            {
                menu_item0.Checked = true;
                menu_item1.Checked = false;
                menu_item2.Checked = false;
                menu_item3.Checked = false;
                menu_item4.Checked = false;
                menu_item5.Checked = false;
                tvRemind.Text = menu_item0.Text;
            }
            else
            {
                (sender as ToolStripMenuItem).Checked = !(sender as ToolStripMenuItem).Checked;
                if ((sender as ToolStripMenuItem).Checked)
                {
                    menu_item0.Checked = false;
                }
                // Rebuilds the label; if the toggle left nothing checked, GeTipTimeText rechecks
                // "no reminder".
                GeTipTimeText();
            }
        }

        /// <summary>
        /// 获取选中的提醒
        /// </summary>
        public void GeTipTimeText()
        {
            // When "no reminder" is checked the label was already set by the caller, so nothing is
            // rebuilt.
            if (!menu_item0.Checked)
            {
                StringBuilder sb = new StringBuilder();
                foreach (ToolStripMenuItem item in contextMenuStrip1.Items)
                {
                    if (item.Checked)
                    {
                        sb.Append(item.Text);
                        sb.Append(",");
                    }
                }
                // An empty selection falls back to "no reminder", keeping the label and the
                // checked state consistent.
                if (sb.Length == 0)
                {
                    menu_item0.Checked = true;
                    sb.Append(menu_item0.Text);
                }
                else
                {
                    sb.Remove(sb.Length - 1, 1);
                }
                tvRemind.Text = sb.ToString();
            }
        }

        /// <summary>
        /// 获取选中的提醒
        /// </summary>
        public string GeTipTime()
        {
            // Returns "-1" for no reminder, otherwise the checked minute values in menu order, for
            // example "5,1440".
            if (menu_item0.Checked)
            {
                return "-1";
            }
            StringBuilder sb = new StringBuilder();
            foreach (ToolStripMenuItem item in contextMenuStrip1.Items)
            {
                if (item.Checked)
                {
                    sb.Append(item.AccessibleName);
                    sb.Append(",");
                }
            }
            if (sb.Length > 0)
            {
                sb = sb.Remove(sb.Length - 1, 1);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 附件-上传
        /// </summary>
        private void label8_Click(object sender, EventArgs e)
        {
            // Count includes the add tile, so with 5 attachments the count is 6 and 6-1 >= 5
            // blocks another pick.
            if (flowLayoutPanel1.Controls.Count - 1 >= MAX_FILE_COUNT)
            {
                string msg = string.Format(LanguageXmlUtils.GetValue("you_can_only_max_attachments", "最多只能添加{0}个附件", false), MAX_FILE_COUNT);
                ShowTip(msg);
                return;
            }
            OpenFileDialog dialog = new OpenFileDialog
            {
                Multiselect = true,
                Title = "请选择文件",
                Filter = "所有文件 (*.*)|*.*|图像 (*.jpg;*.jpeg;*.png)|*.jpg;*.jpeg;*.png|视频 (*.avi;*.mp4;*.rmvb;*.flv)|*.avi;*.mp4;*.rmvb;*.flv"
            };
            DialogResult dr = dialog.ShowDialog();
            if (dr == DialogResult.OK)
            {
                string[] files = dialog.FileNames;
                if (files != null && files.Length > 0)
                {
                    foreach (var item in files)
                    {
                        Control control = CreateItemFile(item);
                        flowLayoutPanel1.Controls.Add(control);
                        flowLayoutPanel1.Controls.SetChildIndex(control, 0);
                        // Rechecked after each insert, so a multi-file pick stops adding files
                        // once the limit is hit and silently drops the rest.
                        if (flowLayoutPanel1.Controls.Count - 1 >= MAX_FILE_COUNT)
                        {
                            string msg = string.Format(LanguageXmlUtils.GetValue("you_can_only_max_attachments", "最多只能添加{0}个附件", false), MAX_FILE_COUNT);
                            ShowTip(msg);
                            break;
                        }
                    }
                    UpdateLayoutFile();
                }
            }
        }

        /// <summary>
        /// Overload for a newly picked local file path; the Appendix overload below binds an
        /// attachment already stored on the meeting.
        /// </summary>
        public Control CreateItemFile(string path)
        {
            UseFileAdvance item = new UseFileAdvance();
            item.BindItemData(path);
            item.Margin = new Padding(0, 0, 6, 6);
            item.RemoveClick += Item_RemoveClick;
            return item;
        }

        public Control CreateItemFile(Appendix path)
        {
            UseFileAdvance item = new UseFileAdvance();
            item.BindItemData(path);
            item.Margin = new Padding(0, 0, 6, 6);
            item.RemoveClick += Item_RemoveClick;
            return item;
        }

        /// <summary>
        /// Removing a tile frees a slot below MAX_FILE_COUNT and the layout shrinks to match.
        /// </summary>
        private void Item_RemoveClick(object sender, EventArgs e)
        {
            var item = sender as UseFileAdvance;
            flowLayoutPanel1.Controls.Remove(item);
            UpdateLayoutFile();
        }

        public void UpdateLayoutFile()
        {
            // Two tiles per row at 56 pixels each, counting the add tile: 1 control gives
            // ceil(0.5)=1 row (56), 4 gives 2 rows (112), 6 gives 3 rows (168).
            int rows = Convert.ToInt32(Math.Ceiling(flowLayoutPanel1.Controls.Count / 2.0) * 56);
            flowLayoutPanel1.Height = rows;
            // 430 is the height of panel1 without the attachment rows, and 143 the space above
            // panel1 when flowLayoutPanel2 is empty.
            panel1.Height = flowLayoutPanel1.Height + 430;
            Height = flowLayoutPanel2.Height + panel1.Height + 143;
        }

        /// <summary>
        /// 参与人-邀请点击
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            // Only one friend selector is allowed; an open one is raised and a tip asks the user
            // to close it first.
            var window = Applicate.GetWindow<FrmFriendSelect>();
            if (window != null)
            {
                window.Show();
                window.BringToFront();
                Applicate.GetWindow<FrmMain>().ShowTipBox("当前已有好友选择器正在使用，请关闭后再尝试", false);
                return;
            }
            var users = GetInviteIds();
            FrmFriendSelect page = new FrmFriendSelect();
            page.max_number = 99;
            // The current id list is passed so users already invited, and the own account, are
            // left out of the selection.
            page.LoadFriendsDataByRemoves(users);
            page.Show();
            page.Activate();
            page.BringToFront();
            page.TopMost = true;
            page.AddConfrmListener((list) =>
            {
                if (list != null && list.Count > 0)
                {
                    // Invoke runs the tile creation on this control's UI thread, as control
                    // changes require.
                    Invoke(new Action(() =>
                    {
                        AppenUserRange(list);
                    }));
                }
            });
        }

        /// <summary>
        /// 添加参与人
        /// </summary>
        /// <param name="list"></param>
        private void AppenUserRange(Dictionary<string, Model.Friend> list)
        {
            // Each selected friend becomes a tile; duplicates are avoided only through the
            // exclusion list given to the selector.
            foreach (var item in list.Values)
            {
                var control = CreateItemUser(item);
                flowLayoutPanel2.Controls.Add(control);
            }
            UpdateLayoutUser();
        }

        private Control CreateItemUser(Model.Friend data)
        {
            UseAdvanceUser item = new UseAdvanceUser();
            item.BindItemData(data);
            // The right margin of 41 and bottom margin of 16 set the tile spacing that
            // UpdateLayoutUser assumes with six per row at 76 pixels.
            item.Margin = new Padding(0, 0, 41, 16);
            item.RemoveClick += Item_RemoveUserClick;
            return item;
        }

        private void Item_RemoveUserClick(object sender, EventArgs e)
        {
            var item = sender as UseAdvanceUser;
            flowLayoutPanel2.Controls.Remove(item);
            UpdateLayoutUser();
        }

        public void UpdateLayoutUser()
        {
            // Adding 0.49 before rounding acts as a ceiling, because fractions of n/6 are
            // multiples of 1/6: 1 user gives 0.66 and 1 row, 6 gives 1.49 and 1 row, 7 gives 1.66
            // and 2 rows, and 0 gives 0 height.
            int rows = Convert.ToInt32((flowLayoutPanel2.Controls.Count / 6.0) + 0.49) * 76;
            flowLayoutPanel2.Height = rows;
            // 141 is panel1's top when the participant area is empty, so panel1 moves down by the
            // participant rows.
            panel1.Location = new Point(panel1.Location.X, flowLayoutPanel2.Height + 141);
            Height = flowLayoutPanel2.Height + panel1.Height + 143;
        }

        private void ShowTip(string v)
        {
            (FindForm() as FrmBase).ShowTip(v, true);
        }

        #region 多语言适配
        private void LoadLanguageText()
        {
            // With multi-language off, the Chinese texts set in the designer stay in place.
            if (!Applicate.ENABLE_MULTI_LANGUAGE)
            {
                return;
            }
            // Each control's current text is passed as the fallback when the key is missing.
            tv_hint.Text = LanguageXmlUtils.GetValue("meeting_theme", tv_hint.Text, false);
            label2.Text = LanguageXmlUtils.GetValue("participants", label2.Text, false);
            label3.Text = LanguageXmlUtils.GetValue("meeting_type", label3.Text, false);
            rb_video.Text1 = LanguageXmlUtils.GetValue("video_meet", rb_video.Text1, false);
            rb_voice.Text1 = LanguageXmlUtils.GetValue("audio_meet", rb_voice.Text1, false);
            rb_class.Text1 = LanguageXmlUtils.GetValue("class_meet", rb_class.Text1, false);
            rb_tell.Text1 = LanguageXmlUtils.GetValue("tip_speank_chat", rb_tell.Text1, false);
            label4.Text = LanguageXmlUtils.GetValue("start_time_end_time", label4.Text, false);
            label5.Text = LanguageXmlUtils.GetValue("remind", label5.Text, false);
            menu_item0.Text = LanguageXmlUtils.GetValue("no_reminder", menu_item0.Text, false);
            menu_item1.Text = LanguageXmlUtils.GetValue("at_the_beginning", menu_item1.Text, false);
            menu_item2.Text = LanguageXmlUtils.GetValue("5_minutes_ago", menu_item2.Text, false);
            menu_item3.Text = LanguageXmlUtils.GetValue("15_minutes_ago", menu_item3.Text, false);
            menu_item4.Text = LanguageXmlUtils.GetValue("1_hour_ago", menu_item4.Text, false);
            menu_item5.Text = LanguageXmlUtils.GetValue("1_day_ago", menu_item5.Text, false);
            label6.Text = LanguageXmlUtils.GetValue("File", label6.Text, false);
            label7.Text = LanguageXmlUtils.GetValue("remark_name", label7.Text, false);
            label11.Text = LanguageXmlUtils.GetValue("please_enter_remark", label11.Text, false);
            // Resets the reminder label to the translated "no reminder" text; a later
            // SetMinutesFront from Load can replace it.
            tvRemind.Text = menu_item0.Text;
        }
        #endregion
    }
}
