/*
 * Style lookup by day and week number, plus a callback carrying a day number.
 */
using System.Windows.Forms;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;

namespace WinFrmTalk.View.Common
{
    public interface IMonthStyle
    {
        MonthDayStyle GetTodayStyle(int day, int week);
    }
    public delegate void MonthDayHandler(int day);
}
