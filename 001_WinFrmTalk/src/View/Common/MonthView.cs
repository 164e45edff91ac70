/*
 * Draws one month as a seven-column grid of day numbers and lets the user pick a day by clicking.
 * SetMonthData records the date, works out the weekday of the first of the month and the day
 * count, sizes the cells and repaints. OnPaint walks the days from that weekday column row by row,
 * and DrawBoxText asks MonthStyle for each day's colour and underline, putting a filled circle
 * behind the selected day. A click maps back to a day number, updates Day and raises DayClick.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WinFrmTalk.View.Common
{
    public class MonthView : Control, IMonthStyle
    {
        /// <summary>
        /// Diameter in pixels of the circle drawn behind the selected day.
        /// </summary>
        const int RADIUS = 30;
        private int box_width;
        private int box_height;
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x2000000; // 添加双缓冲
                return cp;
            }
        }

        public IMonthStyle MonthStyle { get; set; }


        public int Year { get; private set; }
        public int Month { get; private set; }
        public int Day { get; private set; }

        /// <summary>
        /// Column of the first of the month (0 for Sunday, as DayOfWeek counts) and the number of
        /// days; -1 means no month has been set, and OnPaint then draws nothing.
        /// </summary>
        int one_week = -1;
        int day_count = -1;

        public MonthView()
        {
            // The control is its own default style; assigning another IMonthStyle changes the
            // colour and underline chosen for each day.
            MonthStyle = this;//设置默认样式
            // The initial selection is today's local date.
            DateTime date = DateTime.Now;
            SetMonthData(date.Year, date.Month, date.Day);
        }

        protected override void OnResize(EventArgs e)
        {
            // Six rows are used when the leading blank cells plus the days exceed five weeks;
            // otherwise five. Sizes are rounded, so a
            // width of 300 gives boxes 43 wide.
            if (one_week + day_count > 35)
            {
                box_width = Convert.ToInt32(this.Width / 7f);
                box_height = Convert.ToInt32(this.Height / 6f);
            }
            else
            {
                box_width = Convert.ToInt32(this.Width / 7f);
                box_height = Convert.ToInt32(this.Height / 5f);
            }
            base.OnResize(e);
        }
        /// <summary>
        /// 设置日历详细
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        public void SetMonthData(int year, int month, int day)
        {
            this.Day = day;
            this.Year = year;
            this.Month = month;
            //一号的星期
            one_week = GetWeekInt(year, month, 1);
            day_count = TimeUtils.GetMonthDayCount(year, month);
            // Repeats the sizing done in OnResize so the row count matches the new month before
            // the repaint below.
            if (one_week + day_count > 35)
            {
                box_width = Convert.ToInt32(this.Width / 7f);
                box_height = Convert.ToInt32(this.Height / 6f);
            }
            else
            {
                box_width = Convert.ToInt32(this.Width / 7f);
                box_height = Convert.ToInt32(this.Height / 5f);
            }

            Refresh();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Console.WriteLine("this" + Width);
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            if (day_count < 0 || one_week == -1)
                return;
            // Example: a month starting on Wednesday (one_week 3) puts day 1 in column 3 of row 0,
            // and day 5 wraps to column 0 of row 1.
            int x = one_week;
            int y = 0;
            for (int i = 0; i < day_count; i++)
            {
                DrawBoxText(e.Graphics, Convert.ToString(i + 1), x, y, i + 1);
                x++;
                if (x >= 7)
                {
                    x = 0;
                    y++;
                }
            }
        }

        private void DrawBoxText(Graphics graphics, string str, int x, int y, int day)
        {
            MonthDayStyle style = MonthStyle.GetTodayStyle(day, x);
            // The selected day gets white text over a circle centred in its cell; with cells 43
            // wide, column 2 puts the circle's left edge at 86 + (43 - 30) / 2 = 92.
            if (Day == day)
            {
                style.font_color = Color.White;
                SolidBrush circle_brush = new SolidBrush(Color.FromArgb(49, 201, 49));
                RectangleF circle_rect = new RectangleF(x * box_width + (box_width - RADIUS) / 2, y * box_height + (box_height - RADIUS) / 2, RADIUS, RADIUS);
                graphics.FillEllipse(circle_brush, circle_rect);
            }
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            RectangleF rect = new RectangleF(x * box_width, y * box_height, box_width, box_height);

            SolidBrush brush = new SolidBrush(style.font_color);
            graphics.DrawString(str, Font, brush, rect, format);
            if (style.line)
            {
                using (Pen penline = new Pen(style.font_color))
                {
                    // The underline is inset 13 pixels on each side for one-digit days and 10 for
                    // two-digit days, and sits 8 pixels below the cell's vertical centre.
                    int dw = str.Length == 1 ? 13 : 10;
                    int h = box_height >> 1;
                    graphics.DrawLine(penline, rect.X + dw, rect.Y + h + 8, rect.X + rect.Width - dw, rect.Y + h + 8);
                }
            }
        }

        private int GetWeekInt(int year, int month, int day)
        {
            DateTime date = new DateTime(year, month, day, 8, 0, 0, 0);
            return (int)date.DayOfWeek;
        }

        public delegate void MonthDayHandler(int day);
        public event MonthDayHandler DayClick;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            int x = e.X / box_width;
            int y = e.Y / box_height;
            // Converts the clicked cell back to a day index: with one_week 3, row 1 column 1 gives
            // 7 + 1 - 3 = 5, which is day 6; blank cells before the first or after the last day
            // fall outside the range and leave Day unchanged.
            int dayclick = y * 7 + x - one_week;
            Console.WriteLine("e: {0} - {1}  - {2}", x, y, dayclick);
            if (dayclick >= 0 && dayclick < day_count)
            {
                Day = dayclick + 1;
                DayClick?.Invoke(dayclick + 1);
            }
            Refresh();
            base.OnMouseDown(e);
        }

        public MonthDayStyle GetTodayStyle(int day, int week)
        {
            // Columns 0 and 6 are grey and the rest dark grey; the day number is not used and no
            // day is underlined.
            Color color = (week == 0 || week == 6) ? Color.FromArgb(150, 151, 153) : Color.FromArgb(50, 50, 51);
            return new MonthDayStyle
            {
                font_color = color,
                line = false
            };
        }
    }

    /// <summary>
    /// Per-day drawing style: the text colour and whether the number is underlined.
    /// </summary>
    public class MonthDayStyle
    {
        public Color font_color;
        public bool line;
    }
}
