/*
 * Draws parts of a label's text in their own colours and makes them clickable. Each Range marks a
 * span of the text with a normal and a pressed colour and a Region. SubLabel paints its whole text
 * once per range, clipped to that range's Region. It follows a press from mouse down to mouse up
 * and reports a click through RangeEvents, which passes the parent Label and the range to Click
 * subscribers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MultiColorLabel
{
    /// <summary>
    /// 分色区段
    /// </summary>
    public class Range
    {
        public Range(int index, int length, string parentText)
        {
            CRange = new CharacterRange(index, length);
            ParentText = parentText;
        }

        public CharacterRange CRange { get; private set; }

        public string ParentText { get; set; }

        public string Text
        {
            get
            {
                if (ParentText == null || CRange.First >= ParentText.Length) return string.Empty;
                // The length is clipped to the text's end: for "hello" with First 3 and Length 10,
                // Math.Min(10, 5 - 3) gives 2 and the result is "lo"; a start at or past the end
                // gives an empty string.
                return ParentText.Substring(CRange.First, Math.Min(CRange.Length, ParentText.Length - CRange.First));
            }
        }

        public Color ForeColor { get; set; }

        public Color PressedColor { get; set; }

        /// <summary>
        /// 区段在父组件上的显示区域
        /// </summary>
        public Region Region { get; set; }

        /// <summary>
        /// Set while the mouse button is down over this range; painting then uses PressedColor.
        /// </summary>
        internal bool Pressed { get; set; }
    }

    /// <summary>
    /// 分色区段事件处理
    /// </summary>
    public class RangeEvents
    {
        private readonly Label m_parent;

        public RangeEvents(Label parent)
        {
            m_parent = parent;
        }

        /// <summary>
        /// 点击区段
        /// </summary>
        public event Action<Label, Range> Click;

        internal void OnClick(Range range)
        {
            Click?.Invoke(m_parent, range);
        }
    }

    /// <summary>
    /// 覆盖在父组件上、只在区段区域内显示的分色标签
    /// </summary>
    public class SubLabel : Label
    {
        private readonly List<Range> m_ranges;
        private readonly RangeEvents m_events;

        public SubLabel(List<Range> ranges, RangeEvents events)
        {
            m_ranges = ranges;
            m_events = events;
            BackColor = Color.Transparent;
            Location = new Point(0, 0);
        }

        private Range RangeAt(Point p)
        {
            // Returns the first range whose Region holds the point; ranges without a Region are
            // never hit.
            return m_ranges.Find(r => r.Region != null && r.Region.IsVisible(p));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Range r = RangeAt(e.Location);
            if (r != null)
            {
                r.Pressed = true;
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Range pressed = m_ranges.Find(r => r.Pressed);
            if (pressed == null) return;
            pressed.Pressed = false;
            Invalidate();
            // A click counts only if the button is released over the range it went down on; a
            // release elsewhere only clears the pressed look.
            if (pressed == RangeAt(e.Location))
            {
                m_events.OnClick(pressed);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rect = ClientRectangle;
            foreach (Range r in m_ranges)
            {
                if (r.Region == null) continue;
                // Replace drops the previous range's clip, so each pass draws only inside its own
                // Region.
                e.Graphics.SetClip(r.Region, System.Drawing.Drawing2D.CombineMode.Replace);
                using (var brush = new SolidBrush(r.Pressed ? r.PressedColor : r.ForeColor))
                {
                    e.Graphics.DrawString(Text, Font, brush, rect, StringFormat.GenericDefault);
                }
            }
            e.Graphics.ResetClip();
        }
    }
}
