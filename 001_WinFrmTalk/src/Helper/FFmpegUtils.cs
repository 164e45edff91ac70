/*
 * Runs the ffmpeg.exe in the application's base directory to transcode a video to H.264, grab one
 * frame as an image, or read a video's size. Every call goes through ExecuteCommand2, which starts
 * ffmpeg hidden and returns its whole standard error text, or an empty string if anything throws.
 * The two file-producing calls hand that text and the output path to Wrote, which judges success
 * from the file on disk. VideoSize parses the text instead.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

namespace WinFrmTalk.Helper
{
    public class FFmpegUtils
    {
        public static bool ConvertToMp4(string inPath, string outPath)
        {
            // Returns true only when ffmpeg ran and a non-empty output file was written during this
            // call; an empty string only comes from the catch block.
            DateTime started = DateTime.Now;
            string result= ExecuteCommand2("-y -i \"" + inPath + "\" -vcodec h264 -b 500000 \"" + outPath + "\"");
            return Wrote(result, outPath, started);
        }

        public static bool VideoFrames(string inPath, string outPath)
        {
            DateTime started = DateTime.Now;
            // With -ss after -i, ffmpeg decodes up to 0.5 seconds in; -frames:v 1 keeps one frame,
            // image2 writes it as a picture, and -y overwrites outPath.
            string result =ExecuteCommand2("-y -i \"" + inPath + "\" -frames:v 1 -ss 00:00:00.500 -f image2 \"" + outPath + "\"");
            return Wrote(result, outPath, started);
        }

        /// <summary>
        /// True when ffmpeg ran (it wrote to stderr) and left a non-empty outPath written since started.
        /// </summary>
        private static bool Wrote(string result, string outPath, DateTime started)
        {
            FileInfo info = new FileInfo(outPath);
            // The LastWriteTime check keeps a file left by an earlier run from counting as
            // success.
            return result != "" && info.Exists && info.Length > 0 && info.LastWriteTime >= started;
        }

        public static void VideoSize(string inPath, ref int width, ref int height)
        {
            string result = ExecuteCommand2("-i \"" + inPath + "\"");
            // Takes the first "digits x digits" run of 2 to 4 digits each, so "1280x720" gives
            // width 1280 and height 720. With no match, both are set to 0.
            Match mc = Regex.Match(result,@"(\d{2,4})x(\d{2,4})");
            if(mc.Success)
            {
                width = int.Parse(mc.Groups[1].Value);
                height = int.Parse(mc.Groups[2].Value);
            }
            else
            {
                width = 0;
                height = 0;
            }
        }

        public static string ExecuteCommand2(string command)
        {
            try
            {
                string filePath = AppDomain.CurrentDomain.BaseDirectory + "ffmpeg.exe";
                using (Process p = new Process())
                {
                    ProcessStartInfo psi = new ProcessStartInfo(filePath);
                    psi.Arguments = command;
                    psi.UseShellExecute = false;
                    psi.CreateNoWindow = true;
                    psi.RedirectStandardError = true;
                    psi.WindowStyle = ProcessWindowStyle.Hidden;
                    p.StartInfo = psi;

                    p.Start();
                    //执行完ffmpeg.exe会自动退出的
                    string errors = p.StandardError.ReadToEnd();
                    p.WaitForExit(3000);
                    p.Close();
                    p.Dispose();//必须释放进程不然删除不了文件
                    Console.WriteLine("data:" + errors);
                    return errors;
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

    }
}
