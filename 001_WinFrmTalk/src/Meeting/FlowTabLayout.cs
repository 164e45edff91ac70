/*
 * Builds a horizontal strip of clickable text labels from a string array and keeps track of which
 * one is selected. Setting TitleText rebuilds all labels and places them left to right, each as
 * wide as its measured text, with item_margin gaps between them. Each label carries a 1-based
 * number as both its Name and its Tag. The label whose number equals mIndex at build time starts
 * selected. A click moves the selection and raises OnItemClick with that number, while
 * ChangeSelection moves it without raising anything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Helper;

namespace WinFrmTalk.Meeting
{
    public class FlowTabLayout : UserControl
    {
        public delegate void EventItemClickHandler(int index);
        public event EventItemClickHandler OnItemClick;
        public int mIndex { get; set; }
        private IContainer components;
        List<IndicatorLabel> Labels = new List<IndicatorLabel>();
        private IndicatorLabel last;
        private string[] title= { "测试1", "测试2", "测试3" };
        public string[] TitleText
        {
            get
            { return title; }
            set
            {
                title = value;
                // Assigning rebuilds every label, so mIndex must already hold the wanted 1-based
                // number for that label to start selected.
                InitTitle();
            }
        }
        Color SelectColor =Color.FromArgb(49, 201, 49);
        public int item_margin = 16;
        public FlowTabLayout()
        {
            InitializeComponent();
          
        }
        void InitTitle()
        {
            if (TitleText == null)
                return;
            Controls.Clear();
            Labels.Clear();
            // x advances across the strip: with a margin of 16 and text widths of 40 and 60, the
            // labels sit at 16 and 72, and x ends at 148.
            int x = item_margin;
            for (int i = 0; i < TitleText.Length; i++)
            {
                IndicatorLabel label = GetLabelIndex(i + 1);
                Size size = MeasureUtils.MeasureString(TitleText[i], Font, 400, null, true);
                // Stopping two pixels short keeps the label clear of the separator line that
                // OnPaint draws at Height - 2.
                label.Size = new Size(size.Width, Height - 2);
                label.Location = new Point(x, 0);
                label.Text = TitleText[i];
                label.Visible = true;
                label.Tag = i + 1;
                Controls.Add(label);
                Labels.Add(label);
                x += size.Width + item_margin;
            }
        }
        IndicatorLabel GetLabelIndex(int index)
        {
            IndicatorLabel label = new IndicatorLabel();
            label.Name = Convert.ToString(index);
            label.SelectedColor = SelectColor;
            label.ForeColor = SystemColors.ControlDark;
            label.SelectTextColor = Color.FromArgb(51, 112, 255);
            label.SelectedColor = Color.FromArgb(51, 112, 255);
            label.IndicatorHeight = 3;
            label.Padding = new Padding(5, 0, 5, 0);
            label.Cursor = Cursors.Hand;
            label.Click += Label_Click;
            // index is 1-based here, so mIndex uses the same numbering as Tag and OnItemClick.
            if (mIndex == index)
            {
                label.Selected = true;
                last = label;
            }
            return label;
        }
        private void Label_Click(object sender, EventArgs e)
        {
            IndicatorLabel label = sender as IndicatorLabel;
            if (last != null)
            {
                // Clicking the label that is already selected changes nothing and raises no event.
                if (last == sender) return;
                last.Selected = false;
            }
            last = label;
            last.Selected = true;
            int index = Convert.ToInt32(label.Tag);
            mIndex = index;
            OnItemClick?.Invoke(index);
           
        }
        public void  HideText(int num)
        {
            // num is a zero-based position in Labels, unlike the 1-based numbers used by clicks
            // and ChangeSelection.
            Labels[num].Visible = false;

        }

        internal void ChangeSelection(int status)
        {
            // status is matched against a label's Name, so it takes the same 1-based number;
            // unlike a click, this does not update mIndex or raise OnItemClick.
            IndicatorLabel label = Controls.Find(Convert.ToString(status), false)[0] as IndicatorLabel;
            if (last != null)
            {
                if (last == label) return;
                last.Selected = false;
            }
            last = label;
            last.Selected = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(Color.FromArgb(240, 240, 240)))
            {
                e.Graphics.DrawLine(pen, 0, Height - 2, Width, Height - 2);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
