using System;
using System.IO;

namespace WinFrmTalk
{
    /// <summary>
    /// 日志: Log only prints (debug trace); Error, LogSerial and Save also append a dated line to a
    /// daily file in LogFolder (error_, serial_ and log_yyyyMMdd.log). Logging never throws.
    /// </summary>
    public static class LogUtils
    {
        private static readonly object locker = new object();

        public static string LogFolder => Path.Combine(AppDirectory.RootPath, "LogFiles");

        public static void Log(string msg)
        {
            Console.WriteLine(msg);
        }

        public static void Error(string msg)
        {
            Write("error_", msg);
        }

        /// <summary>Trace of the message sequence numbers and the socket.</summary>
        public static void LogSerial(string msg)
        {
            Write("serial_", msg);
        }

        public static void Save(string msg)
        {
            Write("log_", msg);
        }

        private static void Write(string prefix, string msg)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + msg;
            Console.WriteLine(line);
            try
            {
                lock (locker)
                {
                    Directory.CreateDirectory(LogFolder);
                    File.AppendAllText(Path.Combine(LogFolder, prefix + DateTime.Now.ToString("yyyyMMdd") + ".log"), line + Environment.NewLine);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("log not written: " + e.Message);
            }
        }
    }

    /// <summary>Error log in the style of a logging library: LogHelper.log.Error(text[, exception]).</summary>
    public static class LogHelper
    {
        public class Logger
        {
            public void Error(string msg, Exception e = null)
            {
                LogUtils.Error(e == null ? msg : msg + " " + e);
            }
        }

        public static readonly Logger log = new Logger();
    }
}
