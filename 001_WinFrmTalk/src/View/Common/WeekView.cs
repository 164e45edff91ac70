/*
 * Draws a one-row header of seven labels, one per equal-width column, with the first and last
 * columns in grey and the others dark grey, the same colours MonthView gives its columns 0 and 6.
 * Clicks are mapped to a column and row but are only written to the console.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WinFrmTalk.View.Common
{
    public class WeekView : Control
    {
        private string[] text = new string[] { "日", "一", "二", "三", "四", "五", "六" };
        private int box_width;
        private int box_height;

        protected override void OnResize(EventArgs e)
        {
            // Rounded the same way as MonthView's cells, so at equal widths the header columns
            // line up with the month grid.
            this.box_width = Convert.ToInt32(this.Width / 7f);
            this.box_height = this.Height;
            base.OnResize(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            for (int i = 0; i < text.Length; i++)
            {
                DrawBoxText(e.Graphics, text[i], i, 0, i == 0 || i == 6);
            }
        }

        private void DrawBoxText(Graphics graphics, string str, int x, int y, bool circle)
        {
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            RectangleF rect = new RectangleF(x * box_width, y * box_height, box_width, box_height);
            // The flag only picks the grey colour; nothing circular is drawn.
            SolidBrush brush = new SolidBrush(circle ? Color.FromArgb(150, 151, 153) : Color.FromArgb(50, 50, 51));
            graphics.DrawString(str, Font, brush, rect, format);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            int x = e.X / box_width;
            int y = e.Y / box_height;
            Console.WriteLine("e: {0} - {1}", x, y);
            base.OnMouseDown(e);
        }
    }
}
