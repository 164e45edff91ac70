using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.View
{
    /// <summary>
    /// A small calendar that picks a day between Mintime and Maxtime (seconds), starting on
    /// SelectionStart. Choosing a day tells DateSelected (the picker's Name, the day's first second,
    /// or its last one for a picker named "endtime") and closes; it also closes when it loses focus.
    /// </summary>
    public class FrmDateTimePicker : FrmBase
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private readonly MonthCalendar calendar = new MonthCalendar { MaxSelectionCount = 1, Location = new Point(0, 0) };

        public event Action<string, long> DateSelected;

        public long SelectionStart { get; set; }
        public long Mintime { get; set; }
        public long Maxtime { get; set; }

        public FrmDateTimePicker()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            TitleNeed = false;
            PushStack = false;
            Controls.Add(calendar);
            ClientSize = calendar.Size;
            calendar.DateSelected += (s, e) =>
            {
                long day = ToSeconds(e.Start.Date);
                DateSelected?.Invoke(Name, Name == "endtime" ? day + 86399 : day);
                Close();
            };
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Mintime > 0)
            {
                calendar.MinDate = ToDay(Mintime);
            }
            if (Maxtime > 0)
            {
                calendar.MaxDate = ToDay(Maxtime);
            }
            if (SelectionStart > 0)
            {
                DateTime start = ToDay(SelectionStart);
                calendar.SetDate(start < calendar.MinDate ? calendar.MinDate : start > calendar.MaxDate ? calendar.MaxDate : start);
            }
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            Close();
        }

        private static DateTime ToDay(long seconds)
        {
            return Epoch.AddSeconds(seconds).ToLocalTime().Date;
        }

        private static long ToSeconds(DateTime localDay)
        {
            return (long)(localDay.ToUniversalTime() - Epoch).TotalSeconds;
        }
    }
}
