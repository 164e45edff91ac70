/*
 * Drives a settings window that filters recent messages by a date range and by friend labels, and
 * reports every change to an ILabelFilter listener. A master toggle shows or hides the panel
 * holding a time toggle and a label toggle. Dates come from a FrmDateTimePicker, and labels come
 * from a FrmRecentLabelSelect window that calls back into CreateOrRemoveLabel. The SelectionLabels
 * list and the buttons in the flow panel are kept in step. SetFilterData is meant to run before
 * the window is used, because it loads the switches, the range and the label buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using BaseControls;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Model;
using WinFrmTalk.Properties;

namespace WinFrmTalk.View
{
    public class FrmRecentLabelFilter : FrmBase
    {
        /// <summary>
        /// Backing values for StartTimer and EndTimer. They are read when the range is sent and
        /// when the picker's bounds are set.
        /// </summary>
        private long _starttime;
        private long _endtime;

        private IContainer components;
        private USEToggle MainControlCheck;
        private Label lblpublic;
        private Label label1;
        private Label label2;
        private Label label4;
        private USEToggle TimeScopeCheck;
        private Label LabelTitledesc;
        private Label LabelTitle;
        private Panel MainPanel;
        private ButtonEx LblStart;
        private Label label8;
        private Label label9;
        private ButtonEx LblEnd;
        public PictureBox BtnAddLabel;
        private ToolTip toolTip1;
        private FlowLayoutPanel flowLayoutPanel1;
        public USEToggle LabelCheck;

        /// <summary>
        /// Setting the value also rewrites LblStart as yyyy-MM-dd, so the button always shows the
        /// stored start.
        /// </summary>
        public long StartTimer
        {
            get
            {
                return _starttime;
            }
            private set
            {
                _starttime = value;
                LblStart.Text = TimeUtils.FromatTime(_starttime, "yyyy-MM-dd");
            }
        }

        public long EndTimer
        {
            get
            {
                return _endtime;
            }
            private set
            {
                _endtime = value;
                LblEnd.Text = TimeUtils.FromatTime(_endtime, "yyyy-MM-dd");
            }
        }

        /// <summary>
        /// One ButtonLabel per shown label, in the same order as flowLayoutPanel1's children. Every
        /// add and remove touches both, so they stay matched.
        /// </summary>
        public List<ButtonLabel> SelectionLabels { get; private set; }

        public Action<FriendLabel, bool> ChangeAlabelction { get; internal set; }
        /// <summary>
        /// Listener told of switch states, the date range and each label added or removed. It is
        /// cleared on closing so that late child-window events reach no one.
        /// </summary>
        public ILabelFilter ChangeAction { get; internal set; }

        private void LoadLanguageText()
        {
            if (!Applicate.ENABLE_MULTI_LANGUAGE) return;
        }

        /// <summary>
        /// Lowest date the start picker allows.
        /// </summary>
        readonly long MIN_TIME = 946656000L; //2000年
        public FrmRecentLabelFilter()
        {
            InitializeComponent();
            this.LoadLanguageText();
            Icon = Icon.FromHandle (Resources.Icon.Handle);
            SelectionLabels = new List<ButtonLabel>();
        }

        private void FrmRecentLabelFilter_Load(object sender, EventArgs e)
        {
            // Zeroing the horizontal range before AutoScroll is turned on leaves only vertical
            // scrolling. CalcTextSize caps a button at 265 wide, so each one fits the panel's
            // width.
            flowLayoutPanel1.HorizontalScroll.Maximum = 0;
            flowLayoutPanel1.AutoScroll = true;
        }


        /// <summary>
        /// Rebuilds the whole UI from saved state. The panel and list are cleared first, so a
        /// second call does not duplicate buttons. Each button's colour comes from its label's own
        /// Select flag, not from labelEnabel.
        /// </summary>
        internal void SetFilterData(bool timeEnabel, bool labelEnabel, long startTime, long endTime, List<ButtonLabel> allLabels, bool isOpen)
        {
            MainControlCheck.Checked = isOpen;
            MainPanel.Visible = MainControlCheck.Checked;
            TimeScopeCheck.Checked = timeEnabel;
            LabelCheck.Checked = labelEnabel;
            UpdateButtonLabelStyle(LblEnd, TimeScopeCheck.Checked);
            UpdateButtonLabelStyle(LblStart, TimeScopeCheck.Checked);
            StartTimer = startTime;
            EndTimer = endTime;
            flowLayoutPanel1.Controls.Clear();
            SelectionLabels.Clear();
            if (!UIUtils.IsNull(allLabels))
            {
                foreach (var item in allLabels)
                {
                    CreateShowLabel(item.data);
                }
            }
        }

        /// <summary>
        /// Turning the master switch off also turns both sub-switches off, so CallBackSwitch then
        /// reports (false, false) and sends no range.
        /// </summary>
        private void MainControlCheck_MouseClick(object sender, MouseEventArgs e)
        {
            MainPanel.Visible = MainControlCheck.Checked;
            if (!MainControlCheck.Checked)
            {
                TimeScopeCheck.Checked = false;
                LabelCheck.Checked = false;
            }
            else
            {
                UpdateButtonLabelStyle(LblEnd, TimeScopeCheck.Checked);
                UpdateButtonLabelStyle(LblStart, TimeScopeCheck.Checked);
            }
            this.CallBackSwitch();
        }

        /// <summary>
        /// Point is a struct, so it is copied, changed and assigned back; only Y moves and X is
        /// kept.
        /// </summary>
        public void ModifyLocation(Control control, int locaY )
        {
            var p = control.Location;
            p.Y = locaY;
            control.Location = p;
        }

        private void TimeScopeCheck_MouseClick(object sender, MouseEventArgs e)
        {
            UpdateButtonLabelStyle(LblEnd, TimeScopeCheck.Checked);
            UpdateButtonLabelStyle(LblStart, TimeScopeCheck.Checked);
            this.CallBackSwitch();
        }

        private void LabelCheck_MouseClick(object sender, MouseEventArgs e)
        {
            UpdateAllLabelStyle(LabelCheck.Checked);
            this.CallBackSwitch();
            if (LabelCheck.Checked)
            {
                open();
            }
        }

        /// <summary>
        /// Both switch states are always reported. The range goes out only while the time switch is
        /// on, so a listener never receives dates for a disabled filter.
        /// </summary>
        private void CallBackSwitch()
        {
            ChangeAction?.OnChangeFilterSwitch(TimeScopeCheck.Checked, LabelCheck.Checked);
            if (TimeScopeCheck.Checked)
            {
                ChangeAction?.OnChangeFilterData(StartTimer, EndTimer);
            }
        }

        private void LblEnd_MouseClick(object sender, MouseEventArgs e)
        {
            ShowTimePicker("endtime", LblEnd);
        }

        private void LblStart_MouseClick(object sender, MouseEventArgs e)
        {
            ShowTimePicker("starttime", LblStart);
        }

        /// <summary>
        /// Only one picker exists at a time. If one is already open it is just brought forward, and
        /// the new name and bounds are not applied. The dialog sits at a fixed offset from the
        /// control's screen point.
        /// </summary>
        private void ShowTimePicker(string name,Control control)
        {
            var bPos = PointToScreen(control.Location);
            bPos.X += 44;
            bPos.Y += 164;
            FrmDateTimePicker dialog = Applicate.GetWindow<FrmDateTimePicker>();
            if (dialog != null)
            {
                dialog.Activate();
                return;
            }
            dialog = new FrmDateTimePicker();
            // The start may range from MIN_TIME to the current end. The end may range from the
            // current start to now, which keeps start ≤ end.
            if (string.Equals("starttime", name))
            {
                dialog.SelectionStart = StartTimer;
                dialog.Maxtime = EndTimer;
                dialog.Mintime = MIN_TIME;
            }
            else if (string.Equals("endtime", name))
            {
                dialog.SelectionStart = EndTimer;
                dialog.Mintime = StartTimer;
                dialog.Maxtime = TimeUtils.CurrentTime();
            }
            dialog.Name = name;
            dialog.Location = bPos;
            dialog.TopMost = true;
            dialog.Show();
            dialog.DateSelected += Dialog_DateSelected;
        }

        /// <summary>
        /// Choosing either date turns the time switch on and recolours both date buttons. A
        /// negative start is clamped to 0 before it is stored.
        /// </summary>
        private void Dialog_DateSelected(string name, long timer)
        {
            if (string.Equals(name, "starttime"))
            {
                if (timer < 0) timer = 0;
                this.StartTimer = timer;
                TimeScopeCheck.Checked = true;
                this.UpdateButtonLabelStyle(LblEnd, TimeScopeCheck.Checked);
                this.UpdateButtonLabelStyle(LblStart, TimeScopeCheck.Checked);
                // CallBackSwitch sends the range too, the time filter being on
                this.CallBackSwitch();
            }
            else if (string.Equals("endtime", name))
            {
                this.EndTimer = timer;
                TimeScopeCheck.Checked = true;
                this.UpdateButtonLabelStyle(LblEnd, TimeScopeCheck.Checked);
                this.UpdateButtonLabelStyle(LblStart, TimeScopeCheck.Checked);
                this.CallBackSwitch();
            }
        }

        public void UpdateTimeStyle()
        {
            UpdateButtonLabelStyle(LblEnd, TimeScopeCheck.Checked);
            UpdateButtonLabelStyle(LblStart, TimeScopeCheck.Checked);
        }

        private void UpdateAllLabelStyle(bool @checked)
        {
            foreach (var item in SelectionLabels)
            {
                UpdateButtonLabelStyle(item, @checked);
            }
        }

        /// <summary>
        /// Opens or reuses the label selector, passing the shown group ids so it can mark them. On
        /// first creation it is placed 368 px right of this window. Callbacks are wired both ways:
        /// the selector's picks come back through CreateOrRemoveLabel, and ChangeAlabelction
        /// forwards changes from here to the selector.
        /// </summary>
        public void open()
        {
            var selectLabelFrom = Applicate.GetWindow<FrmRecentLabelSelect>();
            if (selectLabelFrom == null)
            {
                selectLabelFrom = new FrmRecentLabelSelect();
                selectLabelFrom.Location = new Point(this.Location.X + 368, this.Location.Y);
                selectLabelFrom.ShowFriend(GetGroupIds());
                selectLabelFrom.Show();
                selectLabelFrom.ChangeAction = CreateOrRemoveLabel;
                ChangeAlabelction = selectLabelFrom.SelectLabel;
            }
            else
            {
                selectLabelFrom.ShowFriend(GetGroupIds());
                selectLabelFrom.Activate();
                selectLabelFrom.Show();
            }
        }

        /// <summary>
        /// Joins group ids with a trailing comma; ids "a" and "b" give "a,b,". If UIUtils.IsNull
        /// reports the list, the result is "".
        /// </summary>
        private string GetGroupIds()
        {
            if (!UIUtils.IsNull(SelectionLabels))
            {
                StringBuilder sb = new StringBuilder();
                foreach (var item in SelectionLabels)
                {
                    sb.Append(item.data.groupId);
                    sb.Append(",");
                }
                return sb.ToString();
            }
            return "";
        }

        private void BtnAddLabel_MouseClick(object sender, MouseEventArgs e)
        {
            open();
        }

        /// <summary>
        /// A null label sets the time switch instead. Selecting a label forces the label switch on
        /// and reports it. Then any button with the same group id is recoloured as selected, or
        /// else a new button is made, and the listener is told. Deselecting tells the listener
        /// first, then removes the first matching button.
        /// </summary>
        public void CreateOrRemoveLabel(FriendLabel data, bool select)
        {
            if (data == null)
            {
                TimeScopeCheck.Checked = select;
                return;
            }
            //如果用户点击了标签按钮选择了一个标签，那么开关1应该打开。没有打开就加打开
            if ((data != null) && select)
            {
                LabelCheck.Checked = true;
                ChangeAction?.OnChangeFilterSwitch(TimeScopeCheck.Checked, LabelCheck.Checked);
            }
            if (select)
            {
                var hasLabel = false;
                foreach (var item in SelectionLabels)
                {
                    if (data.groupId == item.data.groupId)
                    {
                        hasLabel = true;
                        UpdateButtonLabelStyle(item, true);
                    }
                }
                //标签不存在，标签设置到滚动面板
                if (!hasLabel)
                {
                    CreateShowLabel(data);
                }
                ChangeAction?.OnChangeLabelFilter(data, select);
            }
            else
            {
                ChangeAction?.OnChangeLabelFilter(data, select);
                foreach (var item in SelectionLabels)
                {
                    if (data.groupId == item.data.groupId)
                    {
                        flowLayoutPanel1.Controls.Remove(item);
                        SelectionLabels.Remove(item);
                        // The break matters: the loop removes from the list it is enumerating, and
                        // continuing would throw.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a label button, sizes it to its text and adds it to both the panel and
        /// SelectionLabels. No duplicate check is done here; CreateOrRemoveLabel does that before
        /// calling.
        /// </summary>
        private ButtonLabel CreateShowLabel(FriendLabel data)
        {
            var button = new ButtonLabel();
            button.Text = data.groupName;
            button.Raduis = 3;
            button.Name = data.groupId;
            button.data = data;
            button.Font = new Font("微软雅黑", 14, GraphicsUnit.Pixel);
            button.Size = CalcTextSize(button);
            UpdateButtonLabelStyle(button, data.Select);
            button.BackColor = Color.White;
            button.Margin = new Padding(0, 8, 8, 0);

            flowLayoutPanel1.Controls.Add(button);
            SelectionLabels.Add(button);
            return button;
        }

        /// <summary>
        /// Selected buttons get a green fill and frame with white text. Unselected ones get a pale
        /// fill and frame with green text.
        /// </summary>
        private void UpdateButtonLabelStyle(ButtonEx button, bool select)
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

        /// <summary>
        /// 测量控件文字和字体在给定宽度内需要的大小 size
        /// </summary>
        /// <param name="control">控件</param>
        /// <returns></returns>
        private Size CalcTextSize(ButtonEx control)
        {
            // Text wraps at this width. Padding is then added, and the width is capped again, so a
            // measured 263 becomes 268 and is clamped to 265, while 100×19 becomes 105×21.
            int width = 265;// 控件的宽度还有边距
            using (Graphics g = control.CreateGraphics())
            {
                string s = control.Text;
                SizeF sizef = g.MeasureString(s, control.Font, width);
                sizef.Width += 5;
                sizef.Height += 2;
                var sWidth = (int)(sizef.Width > width ? width : sizef.Width);
                var sHight = (int)sizef.Height;
                return new Size(sWidth, sHight);
            }
        }

        /// <summary>
        /// Applies the change here, then mirrors it to the selector window if one is linked.
        /// </summary>
        public void OnFilterChange(FriendLabel data, bool select)
        {
            this.CreateOrRemoveLabel(data, select);
            this.ChangeAlabelction?.Invoke(data, select);
        }

        /// <summary>
        /// The callbacks are dropped before the child windows close, so any events they raise while
        /// closing are not passed on.
        /// </summary>
        private void FrmRecentLabelFilter_FormClosing(object sender, FormClosingEventArgs e)
        {
            ChangeAction = null;
            ChangeAlabelction = null;
            var selectlabelfrom = Applicate.GetWindow<FrmRecentLabelSelect>();
            var dialog = Applicate.GetWindow<FrmDateTimePicker>();
            selectlabelfrom?.Close();
            dialog?.Close();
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
        /// MainPanel contains the time and label sections, so hiding it hides both at once. The
        /// master toggle and its captions sit directly on the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmRecentLabelFilter));
            this.MainControlCheck = new USEToggle();
            this.lblpublic = new Label();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label4 = new Label();
            this.label9 = new Label();
            this.LblEnd = new ButtonEx();
            this.label8 = new Label();
            this.LblStart = new ButtonEx();
            this.TimeScopeCheck = new USEToggle();
            this.LabelCheck = new USEToggle();
            this.LabelTitledesc = new Label();
            this.LabelTitle = new Label();
            this.MainPanel = new Panel();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.BtnAddLabel = new PictureBox();
            this.toolTip1 = new ToolTip(this.components);
            this.MainPanel.SuspendLayout();
            ((ISupportInitialize)(this.BtnAddLabel)).BeginInit();
            this.SuspendLayout();
            // 
            // MainControlCheck
            // 
            this.MainControlCheck.BackColor = Color.Transparent;
            this.MainControlCheck.BackgroundImageLayout = ImageLayout.Stretch;
            this.MainControlCheck.Checked = false;
            this.MainControlCheck.checkStyle = CheckStyle.style1;
            this.MainControlCheck.Cursor = Cursors.Hand;
            this.MainControlCheck.Location = new Point(271, 76);
            this.MainControlCheck.Name = "MainControlCheck";
            this.MainControlCheck.Size = new Size(34, 16);
            this.MainControlCheck.TabIndex = 144;
            this.MainControlCheck.Tag = "8";
            this.MainControlCheck.MouseClick += new MouseEventHandler(this.MainControlCheck_MouseClick);
            // 
            // lblpublic
            // 
            this.lblpublic.Font = new Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblpublic.ForeColor = Color.Black;
            this.lblpublic.Location = new Point(29, 72);
            this.lblpublic.Name = "lblpublic";
            this.lblpublic.Size = new Size(106, 24);
            this.lblpublic.TabIndex = 143;
            this.lblpublic.Text = "消息筛选";
            this.lblpublic.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.label1.ForeColor = Color.Silver;
            this.label1.Location = new Point(30, 95);
            this.label1.Name = "label1";
            this.label1.Size = new Size(253, 24);
            this.label1.TabIndex = 145;
            this.label1.Text = "开启后，你可以在首页快速过滤好友消息\r\n\r\n";
            // 
            // label2
            // 
            this.label2.Font = new Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.label2.ForeColor = Color.Black;
            this.label2.Location = new Point(3, 3);
            this.label2.Name = "label2";
            this.label2.Size = new Size(106, 24);
            this.label2.TabIndex = 146;
            this.label2.Text = "时间筛选";
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.label4.ForeColor = Color.Silver;
            this.label4.Location = new Point(4, 27);
            this.label4.Name = "label4";
            this.label4.Size = new Size(159, 24);
            this.label4.TabIndex = 149;
            this.label4.Text = "开启后，你将只能看到";
            this.label4.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.label9.ForeColor = Color.Silver;
            this.label9.Location = new Point(199, 54);
            this.label9.Name = "label9";
            this.label9.Size = new Size(68, 24);
            this.label9.TabIndex = 165;
            this.label9.Text = "区间的消息";
            this.label9.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LblEnd
            // 
            this.LblEnd.Cursor = Cursors.Hand;
            this.LblEnd.EnterColor = Color.Empty;
            this.LblEnd.FillColor = Color.FromArgb(228, 239, 253);
            this.LblEnd.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.LblEnd.ForeColor = Color.FromArgb(52, 120, 246);
            this.LblEnd.FrameColor = Color.FromArgb(228, 239, 253);
            this.LblEnd.Location = new Point(109, 54);
            this.LblEnd.Name = "LblEnd";
            this.LblEnd.Raduis = 6;
            this.LblEnd.Size = new Size(84, 24);
            this.LblEnd.TabIndex = 164;
            this.LblEnd.Text = "2020-09-28";
            this.LblEnd.MouseClick += new MouseEventHandler(this.LblEnd_MouseClick);
            // 
            // label8
            // 
            this.label8.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.label8.ForeColor = Color.Silver;
            this.label8.Location = new Point(86, 54);
            this.label8.Name = "label8";
            this.label8.Size = new Size(20, 24);
            this.label8.TabIndex = 163;
            this.label8.Text = "至";
            this.label8.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LblStart
            // 
            this.LblStart.Cursor = Cursors.Hand;
            this.LblStart.EnterColor = Color.Empty;
            this.LblStart.FillColor = Color.FromArgb(228, 239, 253);
            this.LblStart.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.LblStart.ForeColor = Color.FromArgb(52, 120, 246);
            this.LblStart.FrameColor = Color.FromArgb(228, 239, 253);
            this.LblStart.Location = new Point(7, 54);
            this.LblStart.Name = "LblStart";
            this.LblStart.Raduis = 6;
            this.LblStart.Size = new Size(76, 24);
            this.LblStart.TabIndex = 162;
            this.LblStart.Text = "2020-09-28";
            this.LblStart.MouseClick += new MouseEventHandler(this.LblStart_MouseClick);
            // 
            // TimeScopeCheck
            // 
            this.TimeScopeCheck.BackColor = Color.Transparent;
            this.TimeScopeCheck.BackgroundImageLayout = ImageLayout.Stretch;
            this.TimeScopeCheck.Checked = false;
            this.TimeScopeCheck.checkStyle = CheckStyle.style1;
            this.TimeScopeCheck.Cursor = Cursors.Hand;
            this.TimeScopeCheck.Location = new Point(235, 7);
            this.TimeScopeCheck.Name = "TimeScopeCheck";
            this.TimeScopeCheck.Size = new Size(34, 16);
            this.TimeScopeCheck.TabIndex = 153;
            this.TimeScopeCheck.Tag = "8";
            this.TimeScopeCheck.MouseClick += new MouseEventHandler(this.TimeScopeCheck_MouseClick);
            // 
            // LabelCheck
            // 
            this.LabelCheck.BackColor = Color.Transparent;
            this.LabelCheck.BackgroundImageLayout = ImageLayout.Stretch;
            this.LabelCheck.Checked = false;
            this.LabelCheck.checkStyle = CheckStyle.style1;
            this.LabelCheck.Cursor = Cursors.Hand;
            this.LabelCheck.Location = new Point(235, 105);
            this.LabelCheck.Name = "LabelCheck";
            this.LabelCheck.Size = new Size(34, 16);
            this.LabelCheck.TabIndex = 158;
            this.LabelCheck.Tag = "8";
            this.LabelCheck.MouseClick += new MouseEventHandler(this.LabelCheck_MouseClick);
            // 
            // LabelTitledesc
            // 
            this.LabelTitledesc.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.LabelTitledesc.ForeColor = Color.Silver;
            this.LabelTitledesc.Location = new Point(4, 126);
            this.LabelTitledesc.Name = "LabelTitledesc";
            this.LabelTitledesc.Size = new Size(270, 24);
            this.LabelTitledesc.TabIndex = 157;
            this.LabelTitledesc.Text = "开启后，将根据你所选择的标签来显示好友消息";
            // 
            // LabelTitle
            // 
            this.LabelTitle.Font = new Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.LabelTitle.ForeColor = Color.Black;
            this.LabelTitle.Location = new Point(3, 101);
            this.LabelTitle.Name = "LabelTitle";
            this.LabelTitle.Size = new Size(106, 24);
            this.LabelTitle.TabIndex = 156;
            this.LabelTitle.Text = "标签筛选";
            this.LabelTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // MainPanel
            // 
            this.MainPanel.Controls.Add(this.flowLayoutPanel1);
            this.MainPanel.Controls.Add(this.label9);
            this.MainPanel.Controls.Add(this.LblEnd);
            this.MainPanel.Controls.Add(this.BtnAddLabel);
            this.MainPanel.Controls.Add(this.label8);
            this.MainPanel.Controls.Add(this.LabelCheck);
            this.MainPanel.Controls.Add(this.LblStart);
            this.MainPanel.Controls.Add(this.LabelTitledesc);
            this.MainPanel.Controls.Add(this.TimeScopeCheck);
            this.MainPanel.Controls.Add(this.label4);
            this.MainPanel.Controls.Add(this.LabelTitle);
            this.MainPanel.Controls.Add(this.label2);
            this.MainPanel.Location = new Point(35, 122);
            this.MainPanel.Name = "MainPanel";
            this.MainPanel.Size = new Size(291, 361);
            this.MainPanel.TabIndex = 159;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Location = new Point(7, 151);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(281, 207);
            this.flowLayoutPanel1.TabIndex = 160;
            // 
            // BtnAddLabel
            // 
            this.BtnAddLabel.BackColor = Color.WhiteSmoke;
            this.BtnAddLabel.Cursor = Cursors.Hand;
            this.BtnAddLabel.Image = Resources.ic_phone_mun0;
            this.BtnAddLabel.Location = new Point(78, 105);
            this.BtnAddLabel.Name = "BtnAddLabel";
            this.BtnAddLabel.Size = new Size(16, 17);
            this.BtnAddLabel.SizeMode = PictureBoxSizeMode.Zoom;
            this.BtnAddLabel.TabIndex = 159;
            this.BtnAddLabel.TabStop = false;
            this.toolTip1.SetToolTip(this.BtnAddLabel, "添加标签");
            this.BtnAddLabel.MouseClick += new MouseEventHandler(this.BtnAddLabel_MouseClick);
            // 
            // FrmRecentLabelFilter
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.WhiteSmoke;
            this.ClientSize = new Size(365, 490);
            this.Controls.Add(this.MainPanel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.MainControlCheck);
            this.Controls.Add(this.lblpublic);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FrmRecentLabelFilter";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "标签筛选";
            this.TitleNeed = false;
            this.FormClosing += new FormClosingEventHandler(this.FrmRecentLabelFilter_FormClosing);
            this.Load += new EventHandler(this.FrmRecentLabelFilter_Load);
            this.MainPanel.ResumeLayout(false);
            ((ISupportInitialize)(this.BtnAddLabel)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
