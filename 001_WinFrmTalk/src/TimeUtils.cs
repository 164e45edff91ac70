using System;

namespace WinFrmTalk
{
    /// <summary>
    /// 时间工具: Unix time, in seconds unless the name says otherwise; formatting in local time.
    /// </summary>
    public static class TimeUtils
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static long CurrentTimeMillis()
        {
            return (long)(DateTime.UtcNow - Epoch).TotalMilliseconds;
        }

        public static long CurrentTime()
        {
            return CurrentTimeMillis() / 1000;
        }

        public static int CurrentIntTime()
        {
            return (int)CurrentTime();
        }

        /// <summary>Seconds with the milliseconds as fraction (message send times).</summary>
        public static double CurrentTimeDouble()
        {
            return CurrentTimeMillis() / 1000.0;
        }

        /// <summary>Now, rounded up to the next whole minute.</summary>
        public static long GetIntegerTime()
        {
            long now = CurrentTime();
            return now % 60 == 0 ? now : now - now % 60 + 60;
        }

        private static DateTime ToLocal(double seconds)
        {
            return Epoch.AddSeconds(seconds).ToLocalTime();
        }

        public static string FromatTime(long seconds, string format)
        {
            return ToLocal(seconds).ToString(format);
        }

        public static bool TheSameDay(long seconds1, long seconds2)
        {
            return ToLocal(seconds1).Date == ToLocal(seconds2).Date;
        }

        /// <summary>How long ago: 刚刚, N分钟前, N小时前, N天前 (under 30 days), else the date.</summary>
        public static string UserLastLoginTime(long seconds)
        {
            long diff = CurrentTime() - seconds;
            if (diff < 60)
            {
                return LanguageXmlUtils.GetValue("just_now", "刚刚");
            }
            if (diff < 3600)
            {
                return diff / 60 + LanguageXmlUtils.GetValue("minutes_ago", "分钟前");
            }
            if (diff < 86400)
            {
                return diff / 3600 + LanguageXmlUtils.GetValue("hours_ago", "小时前");
            }
            if (diff < 30 * 86400)
            {
                return diff / 86400 + LanguageXmlUtils.GetValue("days_ago", "天前");
            }
            return FromatTime(seconds, "yyyy-MM-dd");
        }

        /// <summary>A duration as mm:ss, or H:mm:ss from one hour up.</summary>
        public static string FromatCountdown(int seconds)
        {
            var span = TimeSpan.FromSeconds(Math.Max(0, seconds));
            return span.TotalHours >= 1 ? string.Format("{0}:{1:mm\\:ss}", (int)span.TotalHours, span) : span.ToString("mm\\:ss");
        }

        /// <summary>Time shown on a chat message: HH:mm today, 昨天 HH:mm, MM-dd HH:mm this year, else with the year.</summary>
        public static string ChatMessageTime(double timeSend)
        {
            DateTime time = ToLocal(timeSend);
            DateTime today = DateTime.Now.Date;
            if (time.Date == today)
            {
                return time.ToString("HH:mm");
            }
            if (time.Date == today.AddDays(-1))
            {
                return LanguageXmlUtils.GetValue("yesterday", "昨天") + " " + time.ToString("HH:mm");
            }
            return time.ToString(time.Year == today.Year ? "MM-dd HH:mm" : "yyyy-MM-dd HH:mm");
        }

        public static int GetMonthDayCount(int year, int month)
        {
            return DateTime.DaysInMonth(year, month);
        }
    }
}
