/*
 * Lays out a row of equal-width IndicatorLabel tabs from a string array and keeps at most one of
 * them selected. Setting TitleText rebuilds every label. Each label gets a one-based Name and Tag,
 * and it starts selected when that number equals mIndex, so mIndex must be set before the titles
 * for an initial selection to show. Label_Click moves the selection through the shared last field,
 * updates mIndex and raises OnItemClick with the one-based number. ChangeSelection moves the
 * selection the same way but does not raise the event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.Controls.CustomControls
{
    public class TabTitleLayout : UserControl
    {
        public delegate void EventItemClickHandler(int index);
        public event EventItemClickHandler OnItemClick;
        List<IndicatorLabel> Labels = new List<IndicatorLabel>();
        string[] title = new string[] { "测试1,测试2，测试3" };
        Color SelectColor = Color.FromArgb(49, 201, 49);
        /// <summary>
        /// The label that is selected right now. Both selection paths clear it before they mark the
        /// new one.
        /// </summary>
        IndicatorLabel last;
        private IContainer components;
        /// <summary>
        /// One-based number of the selected tab. A value of 0, or any value with no matching label,
        /// leaves every label unselected after a rebuild.
        /// </summary>
        public int mIndex { get; set; }
        public string[] TitleText
        {
            get { return title; }
            set
            {
                title = value;
                InitTitle();
            }
        }
        void InitTitle()
        {
            if(TitleText == null)
            {
                return;
            }
            this.Controls.Clear();
            Labels.Clear();
            // The width is split by integer division, so any spare pixels stay empty on the right:
            // 200 pixels with 3 titles gives 66-pixel labels and 2 spare pixels. An empty array
            // divides by zero here.
            int w = this.Width / TitleText.Length;
            Size size = new Size(w, this.Height);
            for (int i = 0; i < TitleText.Length; i++)
            {
                var it = GetLabelIndex(i + 1);
                it.Size = size;
                it.Location = new Point(i * w, 0);
                it.Text = TitleText[i];
                it.Visible = true;
                // Tag and Name both carry i + 1. Label_Click reads the Tag, and ChangeSelection
                // looks labels up by Name.
                it.Tag = (i + 1);
                this.Controls.Add(it);
                Labels.Add(it);
            }
        }
        IndicatorLabel GetLabelIndex(int index)
        {
            IndicatorLabel it = new IndicatorLabel();
            it.Name = Convert.ToString(index);
            it.SelectedColor = SelectColor;
            it.ForeColor = SystemColors.ControlDark;
            it.SelectTextColor = Color.FromArgb(51, 51, 51);
            it.Padding = new System.Windows.Forms.Padding(12, 0, 12, 1);
            it.Cursor = Cursors.Hand;
            it.Click += Label_Click;
            if (mIndex == index)
            {
                it.Selected = true;
                last = it;
            }
            return it;
        }
        void Label_Click(object sender, EventArgs e)
        {
            IndicatorLabel label = sender as IndicatorLabel;
            if (last != null)
            {
                // A click on the tab that is already selected returns early, so OnItemClick fires
                // only when the selection changes.
                if (last == sender) return;
                last.Selected = false;
            }
            last = label;
            last.Selected = true;
            int index = Convert.ToInt32(label.Tag);
            mIndex = index;
            OnItemClick?.Invoke(index);
        }
        public void HideText(int num)
        {
            // Takes a zero-based position in Labels, unlike the one-based numbers used elsewhere.
            // A position out of range throws.
            Labels[num].Visible = false;
        }
        public TabTitleLayout()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 外部调用
        /// </summary>
        /// <param name="status"></param>
        internal void ChangeSelection(int status)
        {
            // The label is found by its one-based Name. If no label matches, the array is empty
            // and indexing it throws. mIndex is not updated here.
            var findControls = this.Controls.Find(Convert.ToString(status), false);
            IndicatorLabel label = findControls[0] as IndicatorLabel;
            if (last != null)
            {
                if (last == label) return;
                last.Selected = false;
            }
            last = label;
            last.Selected = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "TabTitleLayout";
            this.Size = new System.Drawing.Size(200, 45);
            this.ResumeLayout(false);
        }
    }
}
